/*
 * Stretches a scroll content rect 0.1 s after start by setting its bottom offset to minus the text
 * height less 375. For example, text 500 tall gives offsetMin (0, -125).
 */
using UnityEngine;
using UnityEngine.UI;
public class ScrollContentHight : MonoBehaviour {
	
	public RectTransform contentRect;
	public RectTransform textRect;

	// Use this for initialization
	void Start ()
	{
		Invoke ("SetHeight", 0.1f);
	}
	
	void SetHeight () 
	{
		float resolutionHight = textRect.rect.height - 375;
		contentRect.offsetMin = new Vector2(0, -resolutionHight);


	}
}
