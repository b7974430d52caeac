/// <summary>
/// The kinds of mission, in the order of the numbered trackers in GameMissionTrackers.cs; the
/// config and the tracker file store them as numbers (eMission_CollectPowerup = 0).
/// </summary>
public enum eMissionType
{
    eMission_CollectPowerup,
    eMission_CollectCarrots,
    eMission_CollectCarrotsWhilePowerup,
    eMission_RunDisatnce,
    eMission_MaintainDistance,
    eMission_CrossDistance,
    eMission_UpgradePowerups,
    eMission_PowerupDistance,
    eMission_UsePowerup,
    eMission_JumpOverObstacles,
    eMission_CollideWithObstacles,
    eMission_UseRevive,
    eMission_PlayGamesTimes,
    eMission_GetCaughtTimes,
    eMission_JumpTimes,
    eMission_DoubleJumpTimes
}
