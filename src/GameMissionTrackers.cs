/*
 * Tracks player progress toward sixteen kinds of mission, each kind a MissionTracker subclass that
 * wraps its config object mData and keeps a counter or distance total. Game code reports events
 * through UpdateTracker, and every call is ignored once isOver is set or while
 * GameMissionManager.IsTutorialCompleted is false. When the total reaches the config's target, the
 * tracker sets isOver and passes mData to OnMissionComplete, so each tracker reports completion at
 * most once. Several trackers filter events by powerup or obstacle type, where a config type of
 * None or none matches any. Two distance trackers turn repeated per-run readings into one total by
 * adding only growth past a baseline.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.CorgiEngine;

/// <summary>
/// Shared base of every tracker below: the mission type copied from the config, the completion
/// callback and the isOver flag that ends tracking.
/// </summary>
[Serializable]
public class MissionTracker {
	[SerializeField]
	public eMissionType missionType;

	/// <summary>
	/// Receives the config object of the tracker that finished; when nothing is subscribed,
	/// completion is kept only in isOver.
	/// </summary>
	public Action<GameMissionData> OnMissionComplete;

	/// <summary>
	/// Once set, every UpdateTracker and InitTracker below returns at once, and no shown code
	/// clears it, so a finished tracker stays finished.
	/// </summary>
	[SerializeField]
	protected bool isOver = false;

	public bool IsOver {
		get { return isOver; }
	}

	/// <summary>
	/// Empty by default; CrossDistanceTracker is the only override, and it clears the shown
	/// distance but leaves isOver untouched.
	/// </summary>
	public virtual void ResetVars() {

	}
}
// 1) Collect Powerups

public class CollectPowerupTracker : MissionTracker {
	/// <summary>
	/// Running total kept across calls and compared against mData.powerupCount, the target from the
	/// config.
	/// </summary>
	[SerializeField]
	private int powerupCount = 0;
	[SerializeField]
	private CollectPowerup mData;

	/// <summary>
	/// Copies missionType from the config so the base field matches the data being tracked; every
	/// tracker constructor does the same.
	/// </summary>
	public CollectPowerupTracker(CollectPowerup mData) {
		this.missionType = mData.missionType;
		this.mData = mData;
	}
	public int PowerupCount {
		get {
			return powerupCount;
		}
	}
	public CollectPowerup MData {
		get {
			return mData;
		}
	}
	public void UpdateTracker(int count, PowerUp.CurrentPowerupType powerUpType) {
		// Events arriving before the tutorial is done are dropped, not queued, so they never count
		// later.
		if (isOver || !GameMissionManager.IsTutorialCompleted) {
			return;
		}
		// A powerupType of None acts as a wildcard, so any powerup counts. The
		// other powerup-filtered trackers use the same rule.
		if (powerUpType == mData.powerupType || mData.powerupType == PowerUp.CurrentPowerupType.None) {
			// Counting stops once the target is reached, but the last step can overshoot: target
			// 3, total 2 and count 2 give 4, which completes.
			if (mData.powerupCount > powerupCount) {
				powerupCount += count;
				if (powerupCount >= mData.powerupCount) {
					isOver = true;
					if (OnMissionComplete != null) {
						OnMissionComplete(mData);
					}
				}
			}
		}
	}
}

// 2) Collect Carrots

public class CollectCarrotsTracker : MissionTracker {
	[SerializeField]
	private int carrotCount = 0;
	[SerializeField]
	private CollectCarrots mData;

	public CollectCarrotsTracker(CollectCarrots mData) {
		this.missionType = mData.missionType;
		this.mData = mData;
	}
	public int CarrotCount {
		get {
			return carrotCount;
		}
	}
	public CollectCarrots MData {
		get {
			return mData;
		}
	}
	/// <summary>
	/// Counts every carrot reported, with no powerup filter; count is added as given, so a negative
	/// count lowers the total.
	/// </summary>
	public void UpdateTracker(int count) {
		if (isOver || !GameMissionManager.IsTutorialCompleted) {
			return;
		}
		if (mData.carrotCount > carrotCount) {
			carrotCount += count;
			if (carrotCount >= mData.carrotCount) {
				isOver = true;
				if (OnMissionComplete != null) {
					OnMissionComplete(mData);
				}
			}
		}
	}
}

// 3) Collect Carrots While Powerup

public class CollectCarrotsWhilePowerupTracker : MissionTracker {
	[SerializeField]
	private int carrotCount = 0;
	[SerializeField]
	private CollectCarrotsWhilePowerup mData;

	public CollectCarrotsWhilePowerupTracker(CollectCarrotsWhilePowerup mData) {
		this.missionType = mData.missionType;
		this.mData = mData;
	}
	public int CarrotCount {
		get {
			return carrotCount;
		}
	}
	public CollectCarrotsWhilePowerup MData {
		get {
			return mData;
		}
	}
	/// <summary>
	/// The caller passes the powerup active at collection time; carrots collected under any other
	/// powerup add nothing.
	/// </summary>
	public void UpdateTracker(int count, PowerUp.CurrentPowerupType powerUpType) {
		if (isOver || !GameMissionManager.IsTutorialCompleted) {
			return;
		}
		// Carrots count only when the reported powerup matches, or when the wildcard None is set.
		if (powerUpType == mData.powerupType || mData.powerupType == PowerUp.CurrentPowerupType.None) {
			if (mData.carrotCount > carrotCount) {
				carrotCount += count;
				if (carrotCount >= mData.carrotCount) {
					isOver = true;
					if (OnMissionComplete != null) {
						OnMissionComplete(mData);
					}
				}
			}
		}
	}
}
// 4) Run Distance

public class RunDisatnceTracker : MissionTracker {
	/// <summary>
	/// Total distance over all runs, kept with the tracker and used for the completion check.
	/// </summary>
	[SerializeField]
	private long savedRunDistance = 0;

	[SerializeField]
	private RunDisatnce mData;

	/// <summary>
	/// Distance reached so far in the current run, used as a baseline; unlike the total it is not
	/// marked SerializeField.
	/// </summary>
	private long prevDistance = 0;

	public RunDisatnceTracker(RunDisatnce mData) {
		this.missionType = mData.missionType;
		this.mData = mData;
	}
	public long RunDistance {
		get {
			return savedRunDistance;
		}
	}
	public RunDisatnce MData {
		get {
			return mData;
		}
	}
	/// <summary>
	/// Only growth since the previous call is added, which turns per-run distances into one total:
	/// calls with 0, 40, 100, 0, 30 add 40 and 60, reset, then add 30, for 130.
	/// </summary>
	public void UpdateTracker(long distance) {
		if (isOver || !GameMissionManager.IsTutorialCompleted) {
			return;
		}
		// Zero is read as the start of a new run; a smaller nonzero value adds nothing and keeps
		// the old baseline, so a run that starts without a zero call counts only past the old
		// peak.
		if (distance == 0) {
			prevDistance = 0;
		} else if (distance > prevDistance) {
			savedRunDistance += distance - prevDistance;

			prevDistance = distance;
		}
		// Tested on every call, even one that added nothing, so a target of zero completes on the
		// first call after the tutorial.
		if (mData.runDistance <= savedRunDistance) {
			isOver = true;
			if (OnMissionComplete != null) {
				OnMissionComplete(mData);
			}
		}
	}
}
// 5) Maintain Distance

public class MainTainDistanceTracker : MissionTracker {
	[SerializeField]
	private long maintainDistance = 0;
	[SerializeField]
	private MainTainDistance mData;

	public MainTainDistanceTracker(MainTainDistance mData) {
		this.missionType = mData.missionType;
		this.mData = mData;
	}

	public long MaintainDistance {
		get {
			return maintainDistance;
		}
	}
	public MainTainDistance MData {
		get {
			return mData;
		}
	}
	public void UpdateTracker(long distance) {
		if (isOver || !GameMissionManager.IsTutorialCompleted) {
			return;
		}
		// The whole reported distance is added, but only when it is below the target: target 500,
		// reports 200 and 350 give 550 and complete, while a single report of 600 adds nothing.
		if (mData.maintainDistance > distance) {
			maintainDistance += distance;

			if (maintainDistance >= mData.maintainDistance) {
				isOver = true;
				if (OnMissionComplete != null) {
					OnMissionComplete(mData);
				}
			}
		}
	}
}
// 6) Cross Distance

public class CrossDistanceTracker : MissionTracker {
	/// <summary>
	/// Holds the latest reported distance rather than a total, so it can go down between calls; it
	/// is not marked SerializeField.
	/// </summary>
	private long distanceCrossed = 0;

	[SerializeField]
	private CrossDistance mData;

	public CrossDistanceTracker(CrossDistance mData) {
		this.missionType = mData.missionType;
		this.mData = mData;
	}

	public CrossDistance MData {
		get {
			return mData;
		}
	}

	public long DistanceCrossed {
		get {
			return distanceCrossed;
		}
	}

	/// <summary>
	/// Completes as soon as one reported distance reaches mData.crossDistance, clamping the shown
	/// value to the target; progress is never summed.
	/// </summary>
	public void UpdateTracker(long distance) {
		if (isOver || !GameMissionManager.IsTutorialCompleted) {
			return;
		}

		if (mData.crossDistance <= distance) {
			isOver = true;
			distanceCrossed = mData.crossDistance;
			if (OnMissionComplete != null) {
				OnMissionComplete(mData);
			}
		} else {
			distanceCrossed = distance;
		}
	}

	public override void ResetVars ()
	{
		distanceCrossed = 0;
	}
}
// 7) Upgrade Powerups

public class UpgradePowerupsTracker : MissionTracker {
	[SerializeField]
	private int upgradeTimes = 0;
	[SerializeField]
	private UpgradePowerups mData;

	public UpgradePowerupsTracker(UpgradePowerups mData) {
		this.missionType = mData.missionType;
		this.mData = mData;

		// Marks the mission over at construction when the saved PlayerPrefs level for the
		// configured powerup, under the keys Dash, Fly or Throw, equals 15; a None config matches
		// none of these checks.
		if ((mData.powerupType == PowerUp.CurrentPowerupType.Dash && PlayerPrefs.GetInt("Dash") == 15) || (mData.powerupType == PowerUp.CurrentPowerupType.Flying && PlayerPrefs.GetInt("Fly") == 15) || (mData.powerupType == PowerUp.CurrentPowerupType.ThrowingCarrot && PlayerPrefs.GetInt("Throw") == 15)) {
			isOver = true;
			if (OnMissionComplete != null) {
				OnMissionComplete(mData);
			}
		}
	}
	public int UpgradeTimes {
		get {
			return upgradeTimes;
		}
	}
	public UpgradePowerups MData {
		get {
			return mData;
		}
	}
	public void UpdateTracker(int count, PowerUp.CurrentPowerupType powerUpType) {
		if (isOver || !GameMissionManager.IsTutorialCompleted) {
			return;
		}
		// A count of -1 completes the mission outright, before and without the powerup filter,
		// leaving upgradeTimes unchanged.
		if (count == -1) {
			isOver = true;
			if (OnMissionComplete != null) {
				OnMissionComplete(mData);
			}
			return;
		}
		if (powerUpType == mData.powerupType || mData.powerupType == PowerUp.CurrentPowerupType.None) {
			// Same add-while-below-target rule as the counting trackers above.
			if (mData.upgradeTimes > upgradeTimes) {
				upgradeTimes += count;
				if (upgradeTimes >= mData.upgradeTimes) {
					isOver = true;
					if (OnMissionComplete != null) {
						OnMissionComplete(mData);
					}
				}
			}
		}
	}
}
// 8) Powerup Distance

public class PowerupDistanceTracker : MissionTracker {
	[SerializeField]
	private long savedUseDistance = 0;
	/// <summary>
	/// Distance at which the matching powerup started; UpdateTracker measures offsets from it.
	/// </summary>
	private long initDistance = 0;
	/// <summary>
	/// Last offset seen during the current powerup use, the baseline for adding only new growth.
	/// </summary>
	private long prevDistance = 0;

	[SerializeField]
	private PowerupDistance mData;

	public PowerupDistanceTracker(PowerupDistance mData) {
		this.missionType = mData.missionType;
		this.mData = mData;
	}
	public long UseDistance {
		get {
			return savedUseDistance;
		}
	}
	public PowerupDistance MData {
		get {
			return mData;
		}
	}
	/// <summary>
	/// Call when a matching powerup starts, before its UpdateTracker calls; once the target is met
	/// it no longer moves the start point.
	/// </summary>
	public void InitTracker(long distance, PowerUp.CurrentPowerupType powerUpType) {
		if (isOver || !GameMissionManager.IsTutorialCompleted) {
			return;
		}


		if (powerUpType == mData.powerupType || mData.powerupType == PowerUp.CurrentPowerupType.None) {
			if (mData.useDistance > savedUseDistance) {
				initDistance = distance;
			}
		}
	}
	public void UpdateTracker(long distance, PowerUp.CurrentPowerupType powerUpType) {
		if (isOver || !GameMissionManager.IsTutorialCompleted) {
			return;
		}
		if (powerUpType == mData.powerupType || mData.powerupType == PowerUp.CurrentPowerupType.None) {
			// Example: InitTracker at 1000, then updates at 1000, 1040 and 1100 give offsets 0, 40
			// and 100, adding 40 then 60.
			long newDistance = distance - initDistance;
			// A zero offset, as right after InitTracker, resets the baseline; if the first update
			// is already past zero, the old baseline stays and growth below it is lost.
			if (newDistance == 0) {
				prevDistance = 0;
			} else if (prevDistance < newDistance) {
				savedUseDistance += (newDistance - prevDistance);
				prevDistance = newDistance;
			}
			if (mData.useDistance <= savedUseDistance) {
				isOver = true;
				if (OnMissionComplete != null) {
					OnMissionComplete(mData);
				}
			}
		}
	}
}
// 9) Use Powerup times

public class UsePowerupTimesTracker : MissionTracker {
	[SerializeField]
	private int times = 0;
	[SerializeField]
	private UsePowerupTimes mData;

	public UsePowerupTimesTracker(UsePowerupTimes mData) {
		this.missionType = mData.missionType;
		this.mData = mData;
	}
	public int Times {
		get {
			return times;
		}
	}
	public UsePowerupTimes MData {
		get {
			return mData;
		}
	}
	/// <summary>
	/// The parameter times hides the field, so the counter is written as this.times.
	/// </summary>
	public void UpdateTracker(int times, PowerUp.CurrentPowerupType powerUpType) {
		if (isOver || !GameMissionManager.IsTutorialCompleted) {
			return;
		}
		if (powerUpType == mData.powerupType || mData.powerupType == PowerUp.CurrentPowerupType.None) {
			if (mData.times > this.times) {
				this.times += times;
				if (this.times >= mData.times) {
					isOver = true;
					if (OnMissionComplete != null) {
						OnMissionComplete(mData);
					}
				}
			}
		}
	}
}
// 10) Jump Over Obstacles

public class JumpOverObstaclesTracker : MissionTracker {
	[SerializeField]
	private int jumpTimes = 0;
	[SerializeField]
	private JumpOverObstacles mData;

	public JumpOverObstaclesTracker(JumpOverObstacles mData) {
		this.missionType = mData.missionType;
		this.mData = mData;
	}
	public int JumpTimes {
		get {
			return jumpTimes;
		}
	}
	public JumpOverObstacles MData {
		get {
			return mData;
		}
	}
	public void UpdateTracker(int times, EnemyType obstacleType) {
		if (isOver || !GameMissionManager.IsTutorialCompleted) {
			return;
		}
		// EnemyType.none in the config matches any obstacle, as None does for powerups.
		if (obstacleType == mData.obstacleType || mData.obstacleType == EnemyType.none) {
			if (mData.jumpTimes > jumpTimes) {
				jumpTimes += times;
				if (jumpTimes >= mData.jumpTimes) {
					isOver = true;
					if (OnMissionComplete != null) {
						OnMissionComplete(mData);
					}
				}
			}
		}
	}
}
// 11) Collide With Obstacles

public class CollideWithObstaclesTracker : MissionTracker {
	[SerializeField]
	private int collideTimes = 0;
	[SerializeField]
	private CollideWithObstacles mData;

	public CollideWithObstaclesTracker(CollideWithObstacles mData) {
		this.missionType = mData.missionType;
		this.mData = mData;
	}
	public int CollideTimes {
		get {
			return collideTimes;
		}
	}
	public CollideWithObstacles MData {
		get {
			return mData;
		}
	}
	/// <summary>
	/// MyEnemy calls this with 1 for each trigger contact between the player and an obstacle.
	/// </summary>
	public void UpdateTracker(int times, EnemyType obstacleType) {
		if (isOver || !GameMissionManager.IsTutorialCompleted) {
			return;
		}
		if (obstacleType == mData.obstacleType || mData.obstacleType == EnemyType.none) {
			if (mData.collideTimes > collideTimes) {
				collideTimes += times;
				if (collideTimes >= mData.collideTimes) {
					isOver = true;
					if (OnMissionComplete != null) {
						OnMissionComplete(mData);
					}
				}
			}
		}
	}
}
// 12) Use Revive

public class UseReviveTracker : MissionTracker {
	[SerializeField]
	private int useReviveTimes = 0;
	[SerializeField]
	private UseRevive mData;

	public UseReviveTracker(UseRevive mData) {
		this.missionType = mData.missionType;
		this.mData = mData;
	}
	public int UseReviveTimes {
		get {
			return useReviveTimes;
		}
	}
	public UseRevive MData {
		get {
			return mData;
		}
	}
	public void UpdateTracker(int count) {
		if (isOver || !GameMissionManager.IsTutorialCompleted) {
			return;
		}
		// Counts revives with the same add-while-below-target rule and no type filter.
		if (mData.useReviveTimes > useReviveTimes) {
			useReviveTimes += count;
			if (useReviveTimes >= mData.useReviveTimes) {
				isOver = true;
				if (OnMissionComplete != null) {
					OnMissionComplete(mData);
				}
			}
		}
	}
}
// 13) Play Games times

public class PlayGamesTimesTracker : MissionTracker {
	[SerializeField]
	private int playGameTimes = 0;
	[SerializeField]
	private PlayGamesTimes mData;

	public PlayGamesTimesTracker(PlayGamesTimes mData) {
		this.missionType = mData.missionType;
		this.mData = mData;
	}
	public int PlayGameTimes {
		get {
			return playGameTimes;
		}
	}
	public PlayGamesTimes MData {
		get {
			return mData;
		}
	}
	public void UpdateTracker(int count) {
		if (isOver || !GameMissionManager.IsTutorialCompleted) {
			return;
		}
		// Each reported game adds count; completion is checked only after an addition.
		if (mData.playGameTimes > playGameTimes) {
			playGameTimes += count;
			if (playGameTimes >= mData.playGameTimes) {
				isOver = true;
				if (OnMissionComplete != null) {
					OnMissionComplete(mData);
				}
			}
		}
	}
}
// 14) Get Caught times

public class GetCaughtTimesTracker : MissionTracker {
	[SerializeField]
	private int getCaughtTimes = 0;
	[SerializeField]
	private GetCaughtTimes mData;

	public GetCaughtTimesTracker(GetCaughtTimes mData) {
		this.missionType = mData.missionType;
		this.mData = mData;
	}
	public int GetCaughtTimes {
		get {
			return getCaughtTimes;
		}
	}
	public GetCaughtTimes MData {
		get {
			return mData;
		}
	}
	public void UpdateTracker(int count) {
		if (isOver || !GameMissionManager.IsTutorialCompleted) {
			return;
		}
		// Same rule again; the counter only moves while below mData.getCaughtTimes.
		if (mData.getCaughtTimes > getCaughtTimes) {
			getCaughtTimes += count;
			if (getCaughtTimes >= mData.getCaughtTimes) {
				isOver = true;
				if (OnMissionComplete != null) {
					OnMissionComplete(mData);
				}
			}
		}
	}
}

// 15) Jump times
public class JumpTimesTracker : MissionTracker {
	[SerializeField]
	private int jumpTimes = 0;
	[SerializeField]
	private JumpTimes mData;

	public JumpTimesTracker(JumpTimes mData) {
		this.missionType = mData.missionType;
		this.mData = mData;
	}
	public int JumpTimes {
		get {
			return jumpTimes;
		}
	}
	public JumpTimes MData {
		get {
			return mData;
		}
	}
	public void UpdateTracker(int count) {
		if (isOver || !GameMissionManager.IsTutorialCompleted) {
			return;
		}
		// Counts every jump reported, with no filter on what was jumped over, unlike
		// JumpOverObstaclesTracker.
		if (mData.jumpTimes > jumpTimes) {
			jumpTimes += count;
			if (jumpTimes >= mData.jumpTimes) {
				isOver = true;
				if (OnMissionComplete != null) {
					OnMissionComplete(mData);
				}
			}
		}
	}
}

// 16) Double Jump times
public class DoubleJumpTimesTracker : MissionTracker {
	[SerializeField]
	private int doubleJumpTimes = 0;
	[SerializeField]
	private DoubleJumpTimes mData;

	public DoubleJumpTimesTracker(DoubleJumpTimes mData) {
		this.mData = mData;
		this.missionType = mData.missionType;
	}
	public int DoubleJumpTimes {
		get {
			return doubleJumpTimes;
		}
	}
	public DoubleJumpTimes MData {
		get {
			return mData;
		}
	}
	public void UpdateTracker(int count) {
		if (isOver || !GameMissionManager.IsTutorialCompleted) {
			return;
		}
		// Counts double jumps only; the counter and target are separate from JumpTimesTracker.
		if (mData.doubleJumpTimes > doubleJumpTimes) {
			doubleJumpTimes += count;
			if (doubleJumpTimes >= mData.doubleJumpTimes) {
				isOver = true;
				if (OnMissionComplete != null) {
					OnMissionComplete(mData);
				}
			}
		}
	}
}
