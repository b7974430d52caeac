using UnityEngine;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// An event used to communicate with the CorgiEngine classes.
	/// </summary>
	public struct CorgiEngineEvent
	{
		/// <summary>
		/// Listeners switch on this value, and the event carries nothing else.
		/// </summary>
		public CorgiEngineEventTypes EventType;

        /// <summary>
        /// An event for CorgiEngine
        /// </summary>
        /// <param name="eventType">Event type.</param>
        public CorgiEngineEvent (CorgiEngineEventTypes eventType) 
		{
			EventType = eventType;
		}
	}

    /// <summary>
    /// An event used to trigger points changes
    /// </summary>
    public struct CorgiEnginePointsEvent
	{
		public PointsMethods PointsMethod;
		/// <summary>
		/// The meaning of Points depends on PointsMethod; the pickups here always send Add with
		/// their own amount.
		/// </summary>
		public int Points;

		/// <summary>
		/// Events used to trigger points
		/// </summary>
		/// <param name="pointsMethod">Points method.</param>
		/// <param name="points">Points.</param>
		public CorgiEnginePointsEvent(PointsMethods pointsMethod, int points) 
		{
			PointsMethod = pointsMethod;
			Points = points;
		}
	}
    /// <summary>
    /// An event used to trigger time scale changes
    /// </summary>
    public struct CorgiEngineTimeScaleEvent
    {
        public TimeScaleMethods TimeScaleMethod;
        public float TimeScale;
        /// <summary>
        /// Duration is only set by For callers, while the Set and Reset calls in TimeModifier pass
        /// 0.
        /// </summary>
        public float Duration;

        /// <summary>
        /// Lets you trigger changes to the game's timescale
        /// </summary>
        /// <param name="timeScaleMethod">Time scale method.</param>
        /// <param name="timeScale">Time scale.</param>
        /// <param name="duration">Duration.</param>
        public CorgiEngineTimeScaleEvent(TimeScaleMethods timeScaleMethod, float timeScale, float duration)
        {
            TimeScaleMethod = timeScaleMethod;
            TimeScale = timeScale;
            Duration = duration;
        }
    }
}
