using UnityEngine;
using System.Collections;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{	
	/// <summary>
	/// A class used to declare a start screen, the moment the player presses start, a level is loaded.
	/// It can be a little more complex than that thanks to the use of an auto skip feature (bypasses the "press start" and goes directly to the level loading), and an 
	/// autoskip delay, which describes the delay before auto skipping.
	/// </summary>
	public class StartScreen : MonoBehaviour 
	{
		/// the name of the first level
		public string NextLevel;
		/// a delay that will be enabled whenever the player presses the start button. 
		/// If your splash screen does not define a start button, you might need to change it to your press to start animation's length.
		public float AutoSkipDelay;

		/// <summary>
		/// This is the default wait between the press and the level load; auto skip replaces it
		/// with AutoSkipDelay.
		/// </summary>
		protected float _delayAfterClick = 1f;		
		
		/// <summary>
		/// On Start, disables the HUD, shows a fade and if autoskip is set, triggers it
		/// </summary>
		protected virtual void Start()
		{
			GUIManager.Instance.SetHUDActive(false);
			GUIManager.Instance.FaderOn (false,1f);
			// Auto skip only runs when the delay is above one second, so a delay of 1 or less
			// waits for input. For example, 3 loads the level 3 seconds after start.
			if (AutoSkipDelay>1f)
			{
				_delayAfterClick = AutoSkipDelay;
				StartCoroutine(LoadFirstLevel());
			}
		}

        /// <summary>
        /// On update we wait for the Start button and load the first level
        /// </summary>
        protected virtual void Update()
		{	            
            if (Input.GetButtonDown("Player1_Jump"))
			{				
                ButtonPressed();			    
			}
		}


		/// <summary>
		/// When the player presses the start button, we show a fade (to black by default) and we launch the first level
		/// </summary>
		public virtual void ButtonPressed()
		{
            // The fade and the load share _delayAfterClick, so the scene changes as the fade
            // finishes.
            GUIManager.Instance.FaderOn(true,_delayAfterClick);
			// A press replaces a pending load, so the level is loaded once.
			StopAllCoroutines ();
			StartCoroutine (LoadFirstLevel ());
		}
		
		/// <summary>
		/// Loads the first level
		/// </summary>
		/// <returns>The first level.</returns>
		protected virtual IEnumerator LoadFirstLevel()
		{
			// WaitForSeconds uses scaled time, so a timescale below 1 stretches this wait.
			yield return new WaitForSeconds(_delayAfterClick);					
			LoadingSceneManager.LoadScene(NextLevel);			
		}
	}
}
