// Stand-in for the Corgi Engine's GUIManager (MoreMountains.CorgiEngine): the level's HUD, pause screen, fader and
// time splash, shown or hidden (nothing is drawn or faded). The pause screen, once shown, goes onto BackButton's
// stack, where the back key finds it.
using MoreMountains.Tools;
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class GUIManager : Singleton<GUIManager>
    {
        public GameObject HUD;
        public GameObject PauseScreen;
        public GameObject Fader;
        public GameObject TimeSplash;

        public virtual void SetHUDActive(bool state)
        {
            if (HUD != null)
            {
                HUD.SetActive(state);
            }
        }

        public virtual void SetPause(bool state)
        {
            if (PauseScreen == null)
            {
                return;
            }
            bool wasShown = PauseScreen.activeSelf;
            PauseScreen.SetActive(state);
            if (state && !wasShown)
            {
                BackButton.StackedObjs.Push(PauseScreen);
            }
        }

        /// <summary>
        /// The fader is on (the screen faded out) or off; the fade takes no time here.
        /// </summary>
        public virtual void FaderOn(bool state, float duration)
        {
            if (Fader != null)
            {
                Fader.SetActive(state);
            }
        }

        public virtual void SetTimeSplash(bool state)
        {
            if (TimeSplash != null)
            {
                TimeSplash.SetActive(state);
            }
        }
    }
}
