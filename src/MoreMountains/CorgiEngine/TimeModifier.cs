using UnityEngine;
using System.Collections;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{	
	/// <summary>
	/// Changes the game's timescale for a few seconds.
	/// </summary>
	[AddComponentMenu("Corgi Engine/Items/Time Modifier")]	
	public class TimeModifier : MonoBehaviour
	{
		public GameObject Effect;
		public float TimeSpeed=0.5f;
		public float Duration=1f;

		protected WaitForSeconds _changeTimeWFS;

		/// <summary>
		/// When our object enters a collider, if it is a playable character, we start our time modification coroutine
		/// </summary>
		/// <param name="collider">Collider.</param>
		protected virtual void OnTriggerEnter2D(Collider2D collider)
		{
			if(collider.GetComponent<Character>()==null)
			{ 
				return; 
			}
			// The wait is in scaled time, so multiplying by TimeSpeed keeps the real length near
			// Duration. For example, with Duration 1 and TimeSpeed 0.5 the wait is 0.5 scaled
			// seconds, which is 1 real second.
			_changeTimeWFS = new WaitForSeconds(Duration*TimeSpeed);
			StartCoroutine(ChangeTime());
			Instantiate (Effect, transform.position, transform.rotation);
			// The pickup is hidden and made untouchable instead of deactivated, because
			// deactivating would stop the running coroutine.
			gameObject.GetComponent<SpriteRenderer>().enabled=false;
			gameObject.GetComponent<CircleCollider2D>().enabled=false;
		}

		protected virtual IEnumerator ChangeTime()
		{
			MMEventManager.TriggerEvent(new CorgiEngineTimeScaleEvent(TimeScaleMethods.Set, TimeSpeed, 0f));
			GUIManager.Instance.SetTimeSplash(true);
			yield return _changeTimeWFS;
			MMEventManager.TriggerEvent(new CorgiEngineTimeScaleEvent(TimeScaleMethods.Reset, 0f, 0f));
               GUIManager.Instance.SetTimeSplash(false);
               gameObject.GetComponent<SpriteRenderer>().enabled=true;
               gameObject.GetComponent<CircleCollider2D>().enabled=true;
               // The renderer and collider are restored before deactivation, so the object is
               // intact if it is enabled again.
               gameObject.SetActive(false);
		} 
	}
}
