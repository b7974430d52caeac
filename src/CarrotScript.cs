using UnityEngine;

#region AndroidNative
#endregion

public class CarrotScript : MonoBehaviour {
	/// <summary>
	/// Shared leftward speed for every carrot, in local units per second.
	/// </summary>
	public static float carrotfactor = 0f;
	// Use this for initialization
	void Start() {
		
	}
	
	// Update is called once per frame
	private void Update() {
		if(gameObject != null) {
			// A pause freezes the carrot; only one that has left the screen is destroyed.
			if(gameObject.transform.localPosition.x >= -200 && !LevelHandler.IsGamePaused) {
				gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x-Time.deltaTime*carrotfactor, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
			} else if(!LevelHandler.IsGamePaused) {
				Destroy(gameObject);
			}
		}
	}
}
