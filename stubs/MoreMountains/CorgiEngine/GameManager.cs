// Stand-in for the Corgi Engine's GameManager (MoreMountains.CorgiEngine): a persistent listener that adds the
// points events to Points, pauses on a Pause event (time stopped, the GUIManager's pause screen shown, the players
// paused) and hides the pause screen on an UnPause event (UnPauseReady then resumes play), and applies the time
// scale events.
using System.Collections;
using MoreMountains.Tools;
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class GameManager : PersistentSingleton<GameManager>,
        MMEventListener<CorgiEngineEvent>,
        MMEventListener<CorgiEnginePointsEvent>,
        MMEventListener<CorgiEngineTimeScaleEvent>
    {
        public int Points { get; private set; }
        public bool Paused;

        protected virtual void OnEnable()
        {
            // A copy about to be dropped by PersistentSingleton does not listen.
            if (_instance != this)
            {
                return;
            }
            MMEventManager.AddListener<CorgiEngineEvent>(this);
            MMEventManager.AddListener<CorgiEnginePointsEvent>(this);
            MMEventManager.AddListener<CorgiEngineTimeScaleEvent>(this);
        }

        protected virtual void OnDisable()
        {
            MMEventManager.RemoveListener<CorgiEngineEvent>(this);
            MMEventManager.RemoveListener<CorgiEnginePointsEvent>(this);
            MMEventManager.RemoveListener<CorgiEngineTimeScaleEvent>(this);
        }

        public virtual void OnMMEvent(CorgiEngineEvent engineEvent)
        {
            switch (engineEvent.EventType)
            {
                case CorgiEngineEventTypes.Pause:
                    Pause();
                    break;
                case CorgiEngineEventTypes.UnPause:
                    GUIManager.Instance.SetPause(false);
                    break;
            }
        }

        public virtual void OnMMEvent(CorgiEnginePointsEvent pointsEvent)
        {
            Points += pointsEvent.Points;
        }

        public virtual void OnMMEvent(CorgiEngineTimeScaleEvent timeScaleEvent)
        {
            switch (timeScaleEvent.TimeScaleMethod)
            {
                case TimeScaleMethods.Set:
                    Time.timeScale = timeScaleEvent.TimeScale;
                    break;
                case TimeScaleMethods.Reset:
                    Time.timeScale = 1f;
                    break;
                case TimeScaleMethods.For:
                    StartCoroutine(ScaleTimeFor(timeScaleEvent.TimeScale, timeScaleEvent.Duration));
                    break;
            }
        }

        protected virtual void Pause()
        {
            Time.timeScale = 0f;
            // The players are paused once; UnPauseReady toggles them back when play resumes.
            if (!Paused)
            {
                Paused = true;
                LevelManager.Instance.ToggleCharacterPause();
            }
            GUIManager.Instance.SetPause(true);
        }

        protected virtual IEnumerator ScaleTimeFor(float timeScale, float duration)
        {
            Time.timeScale = timeScale;
            yield return new WaitForSecondsRealtime(duration);
            Time.timeScale = 1f;
        }
    }
}
