/*
 * Plays the main-menu intro. Three title pieces slide to their resting anchored positions from
 * above, from the left and from the right. Two character images then grow from zero scale, with
 * the second one starting 0.2 s after the first. StartAnimation sets the start positions and
 * scales, launches the move coroutines in parallel, and waits 1.5 s before launching the scale
 * coroutines. TranslateObj and ScaleObj ease toward their target by lerping from the current value
 * each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainMenuAnimation : MonoBehaviour
{
	public GameObject tik;
	public GameObject tak;
	public GameObject tail;

	public GameObject tik_Char;
	public GameObject tak_Char;
	public GameObject tail_Char;

	public GameObject takWhiteBg;
	//movement
	private Vector3 tik_InitPos = new Vector3(-27, 980, 0);
	private Vector3 tik_FinalPos = new Vector3(-27, 80, 0);

	private Vector3 tak_InitPos = new Vector3(-1500, -53, 0);
	private Vector3 tak_FinalPos = new Vector3(-27, -53, 0);

	private Vector3 tail_InitPos = new Vector3(+1500, -161, 0);
	private Vector3 tail_FinalPos = new Vector3(-27, -161, 0);

	//scaling
	private Vector3 takChar_InitScale = Vector3.zero;
	private Vector3 takChar_FinalScale = new Vector3(1.5f, 1.5f, 1.5f);

	private Vector3 tailChar_InitScale = Vector3.zero;
	private Vector3 tailChar_FinalScale = new Vector3(1.7f, 1.7f, 1.7f);

	//rotating
	private Vector3 tikCharInitRotationEular = new Vector3(0, 0, 12);
	private Vector3 tikCharFinalRotationEular = new Vector3(0, 0, 9);

	private Vector3 takCharInitRotationEular = new Vector3(0, 0, -6);
	private Vector3 takCharFinalRotationEular = new Vector3(0, 0, 15);

	private Vector3 tailCharInitRotationEular = new Vector3(0, 0, -0.3f);
	private Vector3 tailCharFinalRotationEular = new Vector3(0, 0, -4);

	// Use this for initialization
	void Start()
	{
		StartCoroutine(StartAnimation());
	}

	IEnumerator StartAnimation()
	{
		//set init position
		tik.GetComponent<RectTransform>().anchoredPosition = tik_InitPos;
		tak.GetComponent<RectTransform>().anchoredPosition = tak_InitPos;
		// The white background shares tak's start and end positions, so the two slide together.
		takWhiteBg.GetComponent<RectTransform>().anchoredPosition = tak_InitPos;
		tail.GetComponent<RectTransform>().anchoredPosition = tail_InitPos;

		tak_Char.GetComponent<RectTransform>().localScale = takChar_InitScale;
		tail_Char.GetComponent<RectTransform>().localScale = tailChar_InitScale;

		//start movement
		StartCoroutine(TranslateObj(tik, tik_FinalPos, 2f, false));
		StartCoroutine(TranslateObj(tak, tak_FinalPos, 2f, false));
		StartCoroutine(TranslateObj(takWhiteBg, tak_FinalPos, 2f, false));
		StartCoroutine(TranslateObj(tail, tail_FinalPos, 2f, false));

		//wait
		yield return new WaitForSeconds(1.5f);

		//scaling
		StartCoroutine(ScaleObj(tak_Char, takChar_FinalScale, 1f));
		//wait for bounce of tak_char

		yield return new WaitForSeconds(0.2f);
		StartCoroutine(ScaleObj(tail_Char, tailChar_FinalScale, 0.5f));

		yield return 0;
	}

	//move
	IEnumerator TranslateObj(GameObject obj, Vector3 targetPos, float time, bool destroyOnFinish = true)
	{
		RectTransform rectTransform = obj.GetComponent<RectTransform>();
		float lerpTime = 0;

		// Each frame lerps from the current position with the fraction lerpTime/time, which gives
		// an ease-out motion. With time 2 the fraction is 0.5 after one second. Once the fraction
		// reaches 1, Lerp clamps it and lands on the target, so the loop ends within about `time`
		// seconds, usually sooner because of the 1-unit tolerance.
		while (Vector3.Distance(rectTransform.anchoredPosition, targetPos) > 1)
		{
			rectTransform.anchoredPosition = Vector3.Lerp(rectTransform.anchoredPosition, targetPos, lerpTime / time);
			lerpTime += Time.deltaTime;
			yield return null;
		}

		// StartAnimation passes false here, so the title pieces remain after arriving.
		if (destroyOnFinish)
			Destroy(obj);

		yield return null;
	}

	//scale
	IEnumerator ScaleObj(GameObject obj, Vector3 targetScale, float time)
	{
		RectTransform rectTransform = obj.GetComponent<RectTransform>();
		float lerpTime = 0;

		// The loop runs until the scale equals the target exactly, which the clamped fraction
		// lerpTime/time drives toward as it reaches 1 after `time` seconds.
		while (Vector3.Distance(rectTransform.localScale, targetScale) != 0)
		{
			rectTransform.localScale = Vector3.Lerp(rectTransform.localScale, targetScale, lerpTime / time);
			lerpTime += Time.deltaTime;
			yield return null;
		}
		yield return null;
	}

	IEnumerator RotateObj(GameObject obj, Vector3 from, Vector3 to, float time)
	{
		RectTransform rectTransform = obj.GetComponent<RectTransform>();
		float lerpTime = 0;

		// Quaternion inequality in Unity compares approximately, using the dot product. When the
		// rotation arrives, a fresh coroutine is started with from and to swapped, so the object
		// keeps swinging back and forth. `from` is only used as the next target and is never set
		// directly.
		while (rectTransform.rotation != Quaternion.Euler(to))
		{
			rectTransform.rotation = Quaternion.Lerp(rectTransform.rotation, Quaternion.Euler(to), lerpTime / time);
			lerpTime += Time.deltaTime;
			yield return null;
		}
		StartCoroutine(RotateObj(obj, to, from, time));
		yield return 0;
	}
}
