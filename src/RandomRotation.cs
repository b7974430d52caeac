/*
 * Keeps three character images slowly swinging between two z angles while the object is enabled.
 * OnEnable starts one RotateObj per character, and each one reverses direction on arrival by
 * starting a new coroutine with from and to swapped. OnDisable stops them all, and re-enabling
 * starts again from the current rotations.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandomRotation : MonoBehaviour
{

	public GameObject tik_Char;
	public GameObject tak_Char;
	public GameObject tail_Char;

	private Vector3 tikCharInitRotationEular = new Vector3(0, 0, 15);
	/// <summary>
	/// tik heads to -6 first while tak and tail head to 15, so tik swings opposite to the other
	/// two.
	/// </summary>
	private Vector3 tikCharFinalRotationEular = new Vector3(0, 0, -6);

	private Vector3 takCharInitRotationEular = new Vector3(0, 0, -6);
	private Vector3 takCharFinalRotationEular = new Vector3(0, 0, 15);

	private Vector3 tailCharInitRotationEular = new Vector3(0, 0, -6);
	private Vector3 tailCharFinalRotationEular = new Vector3(0, 0, 15);

	void OnEnable()
	{
		StartCoroutine(RotateObj(tik_Char, tikCharInitRotationEular, tikCharFinalRotationEular, 17f));
		StartCoroutine(RotateObj(tak_Char, takCharInitRotationEular, takCharFinalRotationEular, 17f));
		StartCoroutine(RotateObj(tail_Char, tailCharInitRotationEular, tailCharFinalRotationEular, 17f));
	}

	void OnDisable()
	{
		StopAllCoroutines();
	}

	IEnumerator RotateObj(GameObject obj, Vector3 from, Vector3 to, float time)
    {
        RectTransform rectTransform = obj.GetComponent<RectTransform>();
        float lerpTime = 0;

        // The fraction lerpTime/time grows over the 17 s passed from OnEnable. Equality is Unity's
        // approximate quaternion comparison.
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
