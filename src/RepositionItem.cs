/*
 * Only when Globals.bIsIphoneX is set, and after DelayReposition seconds, it nudges the listed
 * RectTransforms inward. Left-aligned items move right by LEFT_OFFSET and right-aligned items move
 * left by RIGHT_OFFSET, in anchored-position units.
 */
using UnityEngine;
using UnityEngine.UI;
using Utilities;

public class RepositionItem : MonoBehaviour {

	public RectTransform[] LeftAlignedRT;
	public RectTransform[] RightAlignedRT;

	public int LEFT_OFFSET = 48;
	public int RIGHT_OFFSET = 48;
	public float DelayReposition = 0.1f;


	// Use this for initialization
	void Start () {
		if (!Globals.bIsIphoneX) {
			return;
		}
		// Repositioning all components to be in x region 
		Invoke ("PositionObjects", DelayReposition);
	}

	void PositionObjects(){
		for (int i = 0; i < LeftAlignedRT.Length; i++) {
			// The offset is added to the current value rather than set, so running PositionObjects
			// twice doubles the shift; with an offset of 48, an anchored x of 20 becomes 68.
			LeftAlignedRT [i].anchoredPosition = new Vector2(LeftAlignedRT[i].anchoredPosition.x + LEFT_OFFSET, LeftAlignedRT[i].anchoredPosition.y);
		}

		for (int i = 0; i < RightAlignedRT.Length; i++) {
			RightAlignedRT [i].anchoredPosition = new Vector3(RightAlignedRT[i].anchoredPosition.x - RIGHT_OFFSET, RightAlignedRT[i].anchoredPosition.y);;
		}
	}
}
