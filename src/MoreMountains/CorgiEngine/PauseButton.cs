using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{	
	/// <summary>
	/// A class usable on mobile pause buttons
	/// </summary>
	public class PauseButton : MonoBehaviour 
	{
		public PauseButton()
		{
			
		}
		/// <summary>
		/// Triggers a Pause event.
		/// </summary>
		/// <param name="pause">If set to <c>true</c> pause.</param>
		public virtual void PauseButtonAction(bool pause)
		{
			// The button only broadcasts Pause or UnPause, and listeners do the actual pausing.
			if (pause)
			{
				MMEventManager.TriggerEvent(new CorgiEngineEvent(CorgiEngineEventTypes.Pause));
			}
			else
			{
				MMEventManager.TriggerEvent(new CorgiEngineEvent(CorgiEngineEventTypes.UnPause));
			}	
		}	
	}
}
