/*
 * Flip-book animation that shows the sprites on targetImage in order, one every animationSpeed
 * seconds, starting from the first sprite on each enable.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SpriteAnimation : MonoBehaviour
{
	public Image targetImage;
	public Sprite[] sprites;
	public bool loop;
	public float animationSpeed;

	private int currIdx;
	private bool playing;

	void OnEnable()
	{
		playing = true;
		currIdx = 0;
		StartCoroutine(Animate());
	}

	void OnDisable()
	{
		playing = false;
		StopAllCoroutines();
	}

	public IEnumerator Animate()
	{
		while (playing)
		{
			targetImage.sprite = sprites[currIdx];
			currIdx++;
			// After the last sprite, looping wraps to index 0; otherwise the loop exits after the
			// final wait and leaves the last sprite shown.
			if (currIdx == sprites.Length)
			{
				if (loop)
				{
					currIdx = 0;
				}
				else
				{
					playing = false;
				}
			}
			yield return new WaitForSeconds(animationSpeed);
		}
	}
}
