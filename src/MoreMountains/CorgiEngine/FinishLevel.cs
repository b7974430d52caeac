using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
    [AddComponentMenu("Corgi Engine/Spawn/Finish Level")]

    public class FinishLevel : ButtonActivated
    {
        //The scene we want to load
        public string LevelName;

        //This is the method called when we activate the button
        public override void TriggerButtonAction()
        {
		    // Pressing the button always goes to the level set in LevelName.
		    GoToNextLevel();
        }

		/// <summary>
        /// Loads the next level
        /// </summary>
        public virtual void GoToNextLevel()
        {
			// we go to the next level
			if (Singleton<LevelManager>.Instance != null)
			{
				// Return here so the scene is not loaded a second time below.
				LevelManager.Instance.GotoLevel (LevelName);
				return;
			}
			// Without a LevelManager, the fallback loads LevelName directly.
			LoadingSceneManager.LoadScene (LevelName);
        }
    }
}
