/*
 * Serializable data classes that describe missions. Each subclass of GameMissionData adds the
 * target count, distance or type for one kind of task. Missions are grouped into sets that carry
 * one reward, sets are grouped into tiers, and MissionStructure holds the tier list next to a list
 * of text descriptions keyed by mission type. The constructors create empty lists, so a freshly
 * built structure can be appended to at once without null checks.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Game Mission Data Holder
/// </summary>
[System.Serializable]

public class GameMissionData
{
	/// <summary>
	/// Tag naming the kind of mission. It is a plain field, so nothing in these classes ties it to
	/// the subclass that carries the task's parameters.
	/// </summary>
	public eMissionType missionType;
}

[System.Serializable]
public class CollectPowerup : GameMissionData
{
	public int powerupCount;
	public PowerUp.CurrentPowerupType powerupType;
}

[System.Serializable]
public class CollectCarrots : GameMissionData
{
	public int carrotCount;
}

[System.Serializable]
public class CollectCarrotsWhilePowerup : GameMissionData
{
	public int carrotCount;
	public PowerUp.CurrentPowerupType powerupType;
}

[System.Serializable]
public class RunDisatnce : GameMissionData
{
	/// <summary>
	/// Distances here and in the other distance missions are long, while counts are int.
	/// </summary>
	public long runDistance;
}

[System.Serializable]
public class MainTainDistance : GameMissionData
{
	public long maintainDistance;
}

[System.Serializable]
public class CrossDistance : GameMissionData
{
	public long crossDistance;
}

[System.Serializable]
public class UpgradePowerups : GameMissionData
{
	public PowerUp.CurrentPowerupType powerupType;
	public int upgradeTimes;
}

[System.Serializable]
public class PowerupDistance : GameMissionData
{
	public PowerUp.CurrentPowerupType powerupType;
	public long useDistance;
}

[System.Serializable]
public class UsePowerupTimes : GameMissionData
{
	public PowerUp.CurrentPowerupType powerupType;
	public int times;
}

[System.Serializable]
public class JumpOverObstacles : GameMissionData
{
	public EnemyType obstacleType;
	public int jumpTimes;
}

[System.Serializable]
public class CollideWithObstacles : GameMissionData
{
	public EnemyType obstacleType;
	public int collideTimes;
}

[System.Serializable]
public class UseRevive : GameMissionData
{
	public int useReviveTimes;
}

[System.Serializable]
public class PlayGamesTimes : GameMissionData
{
	public int playGameTimes;
}

[System.Serializable]
public class GetCaughtTimes : GameMissionData
{
	public int getCaughtTimes;
}

[System.Serializable]
public class JumpTimes : GameMissionData
{
	public int jumpTimes;
}

[System.Serializable]
public class DoubleJumpTimes : GameMissionData
{
	public int doubleJumpTimes;
}

[System.Serializable]
public class GameMissionSetData
{
	public List<GameMissionData> missions;
	public eReward rewardType;
	public int rewardQuantity;

	/// <summary>
	/// A new set starts with no missions, reward type eReward.NONE and a quantity of zero.
	/// </summary>
	public GameMissionSetData()
	{
		missions = new List<GameMissionData>();
		rewardType = eReward.NONE;
		rewardQuantity = 0;
	}
}

[System.Serializable]
public class GameMissionTierData
{
	public List<GameMissionSetData> missionSet;
	public GameMissionTierData()
	{
		// Empty list, so tiers can be filled one set at a time.
		missionSet = new List<GameMissionSetData>();
	}
}

[System.Serializable]
public class GameMissionDescription
{
	public string missionDescription;
	public eMissionType missionType;
}

[System.Serializable]
public class MissionStructure
{
	public List<GameMissionTierData> tierSet;
	/// <summary>
	/// Descriptions are kept apart from the tiers and pair display text with an eMissionType rather
	/// than with a particular mission instance.
	/// </summary>
	public List<GameMissionDescription> missionDesc;
	public MissionStructure()
	{
		tierSet = new List<GameMissionTierData>();
		missionDesc = new List<GameMissionDescription>();
	}
}
