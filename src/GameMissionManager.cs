/*
 * Keeps the player's mission progress in a Unity singleton that survives scene changes. It reads
 * tiers of mission sets from a Resources text asset, builds one tracker per mission of the current
 * set, and restores those trackers' progress from a file under the persistent data path. When a
 * tracker finishes, OnMissionComplete raises OnMissionOver and saves; in the main menu it also
 * checks whether every tracker of the set is over, and if so it pays the set's carrot reward into
 * PlayerPrefs, starts the next set and raises OnSetOver. The tier and set indices live in
 * PlayerPrefs and tracker progress lives in the file, so Save writes both, and Load must run
 * before anything reads the trackers. Helper methods turn mission data and tracker progress into
 * display strings, using templates from the config.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class GameMissionManager
  : MonoBehaviour
{
  #region Constants
  /// <summary>
  /// Resources path of the mission config text asset, given without an extension as Resources.Load
  /// expects; Load splits its text on '|'.
  /// </summary>
  const string defaultAssetFilePath = "Configs/MissionDataConfig";
  /// <summary>
  /// Appended directly to Application.persistentDataPath, hence the leading slash; its folder part
  /// must match the directory Save creates.
  /// </summary>
  const string defaultTrackerAssetFilePath = "/Configs/MissionTracker.txt";
  #endregion

  #region events
  /// <summary>
  /// Raised by OnMissionComplete with the finished mission's data, before the progress is saved.
  /// </summary>
  public System.Action<GameMissionData> OnMissionOver;
  /// <summary>
  /// Raised by CheckAndStartNewSet after the reward is paid and the next set's trackers exist, so
  /// listeners already see the advanced set index.
  /// </summary>
  public System.Action OnSetOver;
  #endregion

  #region singlton
  /// <summary>
  /// Assigned in Awake; it stays null until the manager's object has awoken.
  /// </summary>
  static GameMissionManager instance;
  public static GameMissionManager Instance
  {
    get
    {
      return instance;
    }
  }
  #endregion

  #region Vars
  [SerializeField]
  public MissionSystemPanel missionsUI;

  /// <summary>
  /// True only when the loaded structure has a tier at currTierIdx and that tier has a set at
  /// currMissionSetIdx. For example, with three sets in tier 0, index 2 is active, but once
  /// StartNextMissionSet moves it to 3 this returns false and Load builds no trackers.
  /// </summary>
  public bool AreMissionsActive()
  {
    return tierSetData != null && tierSetData.tierSet != null && tierSetData.tierSet.Count > currTierIdx && tierSetData.tierSet[currTierIdx].missionSet != null && tierSetData.tierSet[currTierIdx].missionSet.Count > currMissionSetIdx;
  }

  /// <summary>
  /// The whole config tree as parsed in Load; each set's missions list is filled from the second
  /// '|' section of the asset.
  /// </summary>
  MissionStructure tierSetData;
  /// <summary>
  /// The same list object as the current set's missions inside tierSetData, not a separate copy;
  /// trackers are created from it in order.
  /// </summary>
  List<GameMissionData> activeMissionsData;
  /// <summary>
  /// One tracker per entry of activeMissionsData; null until Load finds an active set, and emptied
  /// between sets.
  /// </summary>
  List<MissionTracker> activeMissionsTrackers;
  public List<MissionTracker> ActiveMissionsTrackers { get { return activeMissionsTrackers; } }
  public MissionStructure TierSetData { get { return tierSetData; } }
  /// <summary>
  /// Restored from PlayerPrefs in Load and written back in Save. The set index is changed by Load,
  /// StartNextMissionSet and StartMissionSet.
  /// </summary>
  int currTierIdx;
  public int CurrTierIdx { get { return currTierIdx; } }
  int currMissionSetIdx;
  public int CurrMissionSetIdx { get { return currMissionSetIdx; } }
  public List<GameMissionData> ActiveMissionsData { get { return activeMissionsData; } }
  [SerializeField]
  GUIStyle styleForCheat;

  /// <summary>
  /// Set from the "Tutorial" PlayerPrefs key in Load: a stored 1 means true, and any other value,
  /// including a missing key, means false. It is static, so it can be read without the instance.
  /// </summary>
  private static bool isTutorialCompleted;
  public static bool IsTutorialCompleted
  {
    get { return isTutorialCompleted; }
    set { isTutorialCompleted = value; }
  }

  private string misisonSet = "2";
  #endregion
  #region save load data
  /// <summary>
  /// Writes the tier and set indices to PlayerPrefs first, so they persist even when there is
  /// nothing else to save. Trackers are then serialized to JSON one by one and joined with '_', the
  /// separator Load splits on. Load reads each entry's first comma-separated field as "name:number"
  /// to choose the tracker type, so that type number must be the first field of each JSON object.
  /// </summary>
  public void Save()
  {
    PlayerPrefs.SetInt("CurrTierIdx", currTierIdx);
    PlayerPrefs.SetInt("CurrMissionSetIdx", currMissionSetIdx);

    // With no trackers, the tracker file is left untouched rather than overwritten with an empty
    // string.
    if (activeMissionsTrackers == null || activeMissionsTrackers.Count == 0) return;

    string saveData = string.Empty;
    for (int i = 0; i < activeMissionsTrackers.Count; i++)
    {
      // The separator goes before every entry except the first, so three trackers give "A_B_C". A
      // tracker of a type not listed below still adds its separator but no JSON.
      if (i > 0)
        saveData += "_";

      // The exact runtime type is matched, so a subclass of one of these trackers falls through
      // every branch.
      if (activeMissionsTrackers[i].GetType() == typeof(CollectPowerupTracker))
      {
        saveData += JsonUtility.ToJson((CollectPowerupTracker)activeMissionsTrackers[i]);
      }
      else if (activeMissionsTrackers[i].GetType() == typeof(CollectCarrotsTracker))
      {
        saveData += JsonUtility.ToJson((CollectCarrotsTracker)activeMissionsTrackers[i]);
      }
      else if (activeMissionsTrackers[i].GetType() == typeof(CollectCarrotsWhilePowerupTracker))
      {
        saveData += JsonUtility.ToJson((CollectCarrotsWhilePowerupTracker)activeMissionsTrackers[i]);
      }
      else if (activeMissionsTrackers[i].GetType() == typeof(RunDisatnceTracker))
      {
        saveData += JsonUtility.ToJson((RunDisatnceTracker)activeMissionsTrackers[i]);
      }
      else if (activeMissionsTrackers[i].GetType() == typeof(MainTainDistanceTracker))
      {
        saveData += JsonUtility.ToJson((MainTainDistanceTracker)activeMissionsTrackers[i]);
      }
      else if (activeMissionsTrackers[i].GetType() == typeof(CrossDistanceTracker))
      {
        saveData += JsonUtility.ToJson((CrossDistanceTracker)activeMissionsTrackers[i]);
      }
      else if (activeMissionsTrackers[i].GetType() == typeof(UpgradePowerupsTracker))
      {
        saveData += JsonUtility.ToJson((UpgradePowerupsTracker)activeMissionsTrackers[i]);
      }
      else if (activeMissionsTrackers[i].GetType() == typeof(PowerupDistanceTracker))
      {
        saveData += JsonUtility.ToJson((PowerupDistanceTracker)activeMissionsTrackers[i]);
      }
      else if (activeMissionsTrackers[i].GetType() == typeof(UsePowerupTimesTracker))
      {
        saveData += JsonUtility.ToJson((UsePowerupTimesTracker)activeMissionsTrackers[i]);
      }
      else if (activeMissionsTrackers[i].GetType() == typeof(JumpOverObstaclesTracker))
      {
        saveData += JsonUtility.ToJson((JumpOverObstaclesTracker)activeMissionsTrackers[i]);
      }
      else if (activeMissionsTrackers[i].GetType() == typeof(CollideWithObstaclesTracker))
      {
        saveData += JsonUtility.ToJson((CollideWithObstaclesTracker)activeMissionsTrackers[i]);
      }
      else if (activeMissionsTrackers[i].GetType() == typeof(UseReviveTracker))
      {
        saveData += JsonUtility.ToJson((UseReviveTracker)activeMissionsTrackers[i]);
      }
      else if (activeMissionsTrackers[i].GetType() == typeof(PlayGamesTimesTracker))
      {
        saveData += JsonUtility.ToJson((PlayGamesTimesTracker)activeMissionsTrackers[i]);
      }
      else if (activeMissionsTrackers[i].GetType() == typeof(GetCaughtTimesTracker))
      {
        saveData += JsonUtility.ToJson((GetCaughtTimesTracker)activeMissionsTrackers[i]);
      }
      else if (activeMissionsTrackers[i].GetType() == typeof(JumpTimesTracker))
      {
        saveData += JsonUtility.ToJson((JumpTimesTracker)activeMissionsTrackers[i]);
      }
      else if (activeMissionsTrackers[i].GetType() == typeof(DoubleJumpTimesTracker))
      {
        saveData += JsonUtility.ToJson((DoubleJumpTimesTracker)activeMissionsTrackers[i]);
      }
    }

    // The file is rewritten whole on every save, replacing any earlier progress.
    string filePath = Application.persistentDataPath + defaultTrackerAssetFilePath;
    //create founder if not exit
    string configPath = Application.persistentDataPath + "/Configs";
    if (!System.IO.Directory.Exists(configPath))
    {
      System.IO.Directory.CreateDirectory(configPath);
    }

    System.IO.File.WriteAllText(filePath, saveData);
  }

  /// <summary>
  /// Restores the indices and parses the config into tierSetData. It then either creates fresh
  /// trackers on a first run or rebuilds them from the saved file, and finally subscribes
  /// OnMissionComplete on each. It is called from Awake, once per manager, so each tracker is
  /// subscribed once here.
  /// </summary>
  public void Load()
  {
    isTutorialCompleted = (PlayerPrefs.GetInt("Tutorial") == 1) ? true : false;

    bool isFirstTime = false;
    string filePath = string.Empty;
    // A first run is detected only when neither index key exists; if either key is present, the
    // saved tracker file is tried instead.
    if (!PlayerPrefs.HasKey("CurrTierIdx") && !PlayerPrefs.HasKey("CurrMissionSetIdx"))
    {
      isFirstTime = true;
      currTierIdx = 0;
      currMissionSetIdx = 0;
    }
    else
    {
      currTierIdx = PlayerPrefs.GetInt("CurrTierIdx", 0);
      currMissionSetIdx = PlayerPrefs.GetInt("CurrMissionSetIdx", 0);
    }
    TextAsset loadedData = Resources.Load<TextAsset>(defaultAssetFilePath);
    if (loadedData != null)
    {
      // The asset holds two sections split by '|'. data[0] is the JSON of the whole structure, and
      // data[1] holds mission lists, one per set separated by ';', with the missions inside a list
      // separated by '_'.
      string[] data = loadedData.text.Split('|');

      tierSetData = JsonUtility.FromJson<MissionStructure>(data[0]);

      for (int i = 0; i < tierSetData.tierSet.Count; i++)
      {
        for (int j = 0; j < tierSetData.tierSet[i].missionSet.Count; j++)
        {
          // Every set starts with an empty missions list, so a set whose group is empty or missing
          // still ends up with a non-null list.
          tierSetData.tierSet[i].missionSet[j].missions = new List<GameMissionData>();
          if (string.IsNullOrEmpty(data[1]))
            continue;

          string[] missionSetsInfo = data[1].Split(';');
          // The j-th ';' group supplies the missions of set j.
          if (missionSetsInfo == null || missionSetsInfo.Length == 0 || string.IsNullOrEmpty(missionSetsInfo[j]))
            continue;

          string[] missionDataStrArr = missionSetsInfo[j].Split('_');
          if (missionDataStrArr == null || missionDataStrArr.Length == 0)
            continue;

          for (int k = 0; k < missionDataStrArr.Length; k++)
          {
            if (string.IsNullOrEmpty(missionDataStrArr[k]))
              continue;

            // The mission type is read without full JSON parsing, because the first comma field
            // holds "key:number". For an entry such as {"missionType":4,"runDistance":500}, the
            // comma split gives {"missionType":4 and the ':' split then gives 4.
            string[] missionTypeStr = missionDataStrArr[k].Split(',');
            if (missionTypeStr == null || missionTypeStr.Length == 0 || string.IsNullOrEmpty(missionTypeStr[0]))
              continue;

            string[] strParse = missionTypeStr[0].Split(':');
            if (strParse == null || strParse.Length == 0 || string.IsNullOrEmpty(strParse[1]) || string.IsNullOrEmpty(strParse[1]))
              continue;

            int missionType = int.Parse(strParse[1]);
            // The number selects the concrete data class to deserialize into, so
            // InstantiateTrackersForActiveSet can later cast each entry back to it. A number with
            // no matching case adds nothing.
            switch ((eMissionType)missionType)
            {
              case eMissionType.eMission_CollectPowerup:
                tierSetData.tierSet[i].missionSet[j].missions.Add(JsonUtility.FromJson<CollectPowerup>(missionDataStrArr[k]));
                break;
              case eMissionType.eMission_CollectCarrots:
                tierSetData.tierSet[i].missionSet[j].missions.Add(JsonUtility.FromJson<CollectCarrots>(missionDataStrArr[k]));
                break;
              case eMissionType.eMission_CollectCarrotsWhilePowerup:
                tierSetData.tierSet[i].missionSet[j].missions.Add(JsonUtility.FromJson<CollectCarrotsWhilePowerup>(missionDataStrArr[k]));
                break;
              case eMissionType.eMission_RunDisatnce:
                tierSetData.tierSet[i].missionSet[j].missions.Add(JsonUtility.FromJson<RunDisatnce>(missionDataStrArr[k]));
                break;
              case eMissionType.eMission_MaintainDistance:
                tierSetData.tierSet[i].missionSet[j].missions.Add(JsonUtility.FromJson<MainTainDistance>(missionDataStrArr[k]));
                break;
              case eMissionType.eMission_CrossDistance:
                tierSetData.tierSet[i].missionSet[j].missions.Add(JsonUtility.FromJson<CrossDistance>(missionDataStrArr[k]));
                break;
              case eMissionType.eMission_UpgradePowerups:
                tierSetData.tierSet[i].missionSet[j].missions.Add(JsonUtility.FromJson<UpgradePowerups>(missionDataStrArr[k]));
                break;
              case eMissionType.eMission_PowerupDistance:
                tierSetData.tierSet[i].missionSet[j].missions.Add(JsonUtility.FromJson<PowerupDistance>(missionDataStrArr[k]));
                break;
              case eMissionType.eMission_UsePowerup:
                tierSetData.tierSet[i].missionSet[j].missions.Add(JsonUtility.FromJson<UsePowerupTimes>(missionDataStrArr[k]));
                break;
              case eMissionType.eMission_JumpOverObstacles:
                tierSetData.tierSet[i].missionSet[j].missions.Add(JsonUtility.FromJson<JumpOverObstacles>(missionDataStrArr[k]));
                break;
              case eMissionType.eMission_CollideWithObstacles:
                tierSetData.tierSet[i].missionSet[j].missions.Add(JsonUtility.FromJson<CollideWithObstacles>(missionDataStrArr[k]));
                break;
              case eMissionType.eMission_UseRevive:
                tierSetData.tierSet[i].missionSet[j].missions.Add(JsonUtility.FromJson<UseRevive>(missionDataStrArr[k]));
                break;
              case eMissionType.eMission_PlayGamesTimes:
                tierSetData.tierSet[i].missionSet[j].missions.Add(JsonUtility.FromJson<PlayGamesTimes>(missionDataStrArr[k]));
                break;
              case eMissionType.eMission_GetCaughtTimes:
                tierSetData.tierSet[i].missionSet[j].missions.Add(JsonUtility.FromJson<GetCaughtTimes>(missionDataStrArr[k]));
                break;
              case eMissionType.eMission_JumpTimes:
                tierSetData.tierSet[i].missionSet[j].missions.Add(JsonUtility.FromJson<JumpTimes>(missionDataStrArr[k]));
                break;
              case eMissionType.eMission_DoubleJumpTimes:
                tierSetData.tierSet[i].missionSet[j].missions.Add(JsonUtility.FromJson<DoubleJumpTimes>(missionDataStrArr[k]));
                break;
            }
          }
        }
      }
      // If the saved indices point past the config, nothing is activated and the active data and
      // tracker fields stay null.
      if (AreMissionsActive())
      {
        activeMissionsData = tierSetData.tierSet[currTierIdx].missionSet[currMissionSetIdx].missions;

        activeMissionsTrackers = new List<MissionTracker>();
        activeMissionsTrackers.Clear();

        if (isFirstTime)
        {

          // The list was just created empty, which InstantiateTrackersForActiveSet needs before it
          // builds anything.
          InstantiateTrackersForActiveSet();
        }
        else
        {
          filePath = Application.persistentDataPath + defaultTrackerAssetFilePath;
          if (System.IO.File.Exists(filePath))
          {
            // Entries are split on '_' the same way Save joined them, so tracker JSON must not
            // itself contain that character.
            data = System.IO.File.ReadAllText(filePath).Split('_');
            if (data != null && data.Length > 0)
            {
              for (int i = 0; i < data.Length; i++)
              {
                string[] missionTypeStr = data[i].Split(',');
                if (missionTypeStr != null && missionTypeStr.Length > 0)
                {
                  string[] strParse = missionTypeStr[0].Split(':');
                  // Entries whose first field has no ':' are skipped.
                  if (strParse != null && strParse.Length > 1)
                  {
                    // int.Parse throws on a type field that is not a number, which ends Load at
                    // this point.
                    switch ((eMissionType)int.Parse(strParse[1]))
                    {
                      case eMissionType.eMission_CollectPowerup:
                        activeMissionsTrackers.Add(JsonUtility.FromJson<CollectPowerupTracker>(data[i]));
                        break;
                      case eMissionType.eMission_CollectCarrots:
                        activeMissionsTrackers.Add(JsonUtility.FromJson<CollectCarrotsTracker>(data[i]));
                        break;
                      case eMissionType.eMission_CollectCarrotsWhilePowerup:
                        activeMissionsTrackers.Add(JsonUtility.FromJson<CollectCarrotsWhilePowerupTracker>(data[i]));
                        break;
                      case eMissionType.eMission_RunDisatnce:
                        activeMissionsTrackers.Add(JsonUtility.FromJson<RunDisatnceTracker>(data[i]));
                        break;
                      case eMissionType.eMission_MaintainDistance:
                        activeMissionsTrackers.Add(JsonUtility.FromJson<MainTainDistanceTracker>(data[i]));
                        break;
                      case eMissionType.eMission_CrossDistance:
                        activeMissionsTrackers.Add(JsonUtility.FromJson<CrossDistanceTracker>(data[i]));
                        break;
                      case eMissionType.eMission_UpgradePowerups:
                        activeMissionsTrackers.Add(JsonUtility.FromJson<UpgradePowerupsTracker>(data[i]));
                        break;
                      case eMissionType.eMission_PowerupDistance:
                        activeMissionsTrackers.Add(JsonUtility.FromJson<PowerupDistanceTracker>(data[i]));
                        break;
                      case eMissionType.eMission_UsePowerup:
                        activeMissionsTrackers.Add(JsonUtility.FromJson<UsePowerupTimesTracker>(data[i]));
                        break;
                      case eMissionType.eMission_JumpOverObstacles:
                        activeMissionsTrackers.Add(JsonUtility.FromJson<JumpOverObstaclesTracker>(data[i]));
                        break;
                      case eMissionType.eMission_CollideWithObstacles:
                        activeMissionsTrackers.Add(JsonUtility.FromJson<CollideWithObstaclesTracker>(data[i]));
                        break;
                      case eMissionType.eMission_UseRevive:
                        activeMissionsTrackers.Add(JsonUtility.FromJson<UseReviveTracker>(data[i]));
                        break;
                      case eMissionType.eMission_PlayGamesTimes:
                        activeMissionsTrackers.Add(JsonUtility.FromJson<PlayGamesTimesTracker>(data[i]));
                        break;
                      case eMissionType.eMission_GetCaughtTimes:
                        activeMissionsTrackers.Add(JsonUtility.FromJson<GetCaughtTimesTracker>(data[i]));
                        break;
                      case eMissionType.eMission_JumpTimes:
                        activeMissionsTrackers.Add(JsonUtility.FromJson<JumpTimesTracker>(data[i]));
                        break;
                      case eMissionType.eMission_DoubleJumpTimes:
                        activeMissionsTrackers.Add(JsonUtility.FromJson<DoubleJumpTimesTracker>(data[i]));
                        break;
                    }
                  }
                }
              }
            }
          }
          // A count mismatch means the saved file belongs to a different set or is partial, so
          // the trackers are rebuilt fresh from the config.
          if (activeMissionsTrackers.Count != activeMissionsData.Count)
          {
            activeMissionsTrackers.Clear();
            InstantiateTrackersForActiveSet();
          }
        }
        // Without this subscription, a finishing tracker would not reach OnMissionComplete, so the
        // event, the save and the set check would all be skipped.
        foreach (MissionTracker tracker in activeMissionsTrackers)
        {
          tracker.OnMissionComplete += OnMissionComplete;
        }
      }
    }
    Resources.UnloadAsset(loadedData);
  }
  #endregion
  /// <summary>
  /// Builds one tracker per entry of activeMissionsData, in the same order, choosing the tracker
  /// class by the entry's missionType and casting the entry to the matching data class. It does
  /// nothing while the tracker list already has items, so callers empty it first, as Load,
  /// CheckAndStartNewSet and StartMissionSet do. Subscribing the new trackers is left to the
  /// caller.
  /// </summary>
  private void InstantiateTrackersForActiveSet()
  {
    if (activeMissionsTrackers != null && activeMissionsTrackers.Count > 0)
      return;

    activeMissionsTrackers = new List<MissionTracker>();
    MissionTracker missionTracker = null;

    foreach (GameMissionData mData in activeMissionsData)
    {
      // The as cast yields null when the entry is not the class its missionType names; Load
      // prevents this by deserializing each entry into exactly that class.
      switch (mData.missionType)
      {
        case eMissionType.eMission_CollectPowerup:
          missionTracker = new CollectPowerupTracker(mData as CollectPowerup);
          break;
        case eMissionType.eMission_CollectCarrots:
          missionTracker = new CollectCarrotsTracker(mData as CollectCarrots);
          break;
        case eMissionType.eMission_CollectCarrotsWhilePowerup:
          missionTracker = new CollectCarrotsWhilePowerupTracker(mData as CollectCarrotsWhilePowerup);
          break;
        case eMissionType.eMission_RunDisatnce:
          missionTracker = new RunDisatnceTracker(mData as RunDisatnce);
          break;
        case eMissionType.eMission_MaintainDistance:
          missionTracker = new MainTainDistanceTracker(mData as MainTainDistance);
          break;
        case eMissionType.eMission_CrossDistance:
          missionTracker = new CrossDistanceTracker(mData as CrossDistance);
          break;
        case eMissionType.eMission_UpgradePowerups:
          missionTracker = new UpgradePowerupsTracker(mData as UpgradePowerups);
          break;
        case eMissionType.eMission_PowerupDistance:
          missionTracker = new PowerupDistanceTracker(mData as PowerupDistance);
          break;
        case eMissionType.eMission_UsePowerup:
          missionTracker = new UsePowerupTimesTracker(mData as UsePowerupTimes);
          break;
        case eMissionType.eMission_JumpOverObstacles:
          missionTracker = new JumpOverObstaclesTracker(mData as JumpOverObstacles);
          break;
        case eMissionType.eMission_CollideWithObstacles:
          missionTracker = new CollideWithObstaclesTracker(mData as CollideWithObstacles);
          break;
        case eMissionType.eMission_UseRevive:
          missionTracker = new UseReviveTracker(mData as UseRevive);
          break;
        case eMissionType.eMission_PlayGamesTimes:
          missionTracker = new PlayGamesTimesTracker(mData as PlayGamesTimes);
          break;
        case eMissionType.eMission_GetCaughtTimes:
          missionTracker = new GetCaughtTimesTracker(mData as GetCaughtTimes);
          break;
        case eMissionType.eMission_JumpTimes:
          missionTracker = new JumpTimesTracker(mData as JumpTimes);
          break;
        case eMissionType.eMission_DoubleJumpTimes:
          missionTracker = new DoubleJumpTimesTracker(mData as DoubleJumpTimes);
          break;
      }
      
      activeMissionsTrackers.Add(missionTracker);
    }
  }

  #region Monobehavriour
  /// <summary>
  /// DontDestroyOnLoad keeps the manager across scene changes. Load runs here so the trackers exist
  /// before Start methods in the same scene run. The sceneLoaded handler added here is removed
  /// again in OnDestroy.
  /// </summary>
  void Awake()
  {
    DontDestroyOnLoad(this);
    instance = this;
    Load();

    SceneManager.sceneLoaded += OnLevelFinishedLoading;
  }

  /// <summary>
  /// On every scene load, each active tracker has ResetVars called; on the main menu, the set
  /// completion check is scheduled as well.
  /// </summary>
  void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
  {
    if(scene.name == "MainMenu")
    {
      // Deferred four seconds in real time, so a zero timescale does not stall it. Within this
      // class, missions finished in another scene are settled by this check.
      StartCoroutine(DelayedCheckAndStartNewSet(4.0f));
    }
    if(activeMissionsTrackers != null)
    {
      foreach(MissionTracker mTracker in activeMissionsTrackers)
      {
        mTracker.ResetVars();
      }
    }
  }

  IEnumerator DelayedCheckAndStartNewSet(float time)
  {
    yield return new WaitForSecondsRealtime(time);
    CheckAndStartNewSet();
  }

  /// <summary>
  /// Saves only when the application pauses, not when it resumes.
  /// </summary>
  void OnApplicationPause(bool pauseStatus)
  {
    if (pauseStatus)
    {
      Save();
    }
  }

  void OnApplicationQuit()
  {
    Save();
  }

  /// <summary>
  /// Saves before unsubscribing from sceneLoaded. Together with OnApplicationQuit, an exit may save
  /// twice, which just writes the same data again.
  /// </summary>
  void OnDestroy()
  {
    Save();

    SceneManager.sceneLoaded -= OnLevelFinishedLoading;
  }
  #endregion

  #region Special Methods
  /// <summary>
  /// Handler attached to every active tracker. Listeners are told first and progress is saved
  /// second. The set is checked right away only in the main menu; elsewhere the check waits until
  /// the main menu loads.
  /// </summary>
  void OnMissionComplete(GameMissionData mData)
  {
    if (OnMissionOver != null)
    {
      OnMissionOver(mData);
    }
    Save();

    if(SceneManager.GetActiveScene().name == "MainMenu")
    {
      CheckAndStartNewSet();
    }
  }

  /// <summary>
  /// Moves to the next set once every tracker reports IsOver; a single unfinished tracker stops it.
  /// </summary>
  public void CheckAndStartNewSet()
  {
    if (activeMissionsTrackers == null || activeMissionsTrackers.Count == 0)
      return;

    bool isOver = true;

    for (int i = 0; i < activeMissionsTrackers.Count; i++)
    {
      if (!activeMissionsTrackers[i].IsOver)
      {
        isOver = false;
        break;
      }
    }

    if (isOver && activeMissionsTrackers.Count > 0)
    {
      // The reward is read with the current set index, before StartNextMissionSet increments it.
      // For example, 120 stored carrots and a rewardQuantity of 50 store 170. The new indices are
      // written by the next Save, not here.
      PlayerPrefs.SetInt("Carrots", (PlayerPrefs.GetInt("Carrots") + TierSetData.tierSet[CurrTierIdx].missionSet[currMissionSetIdx].rewardQuantity));
      foreach (MissionTracker mTracker in activeMissionsTrackers)
      {
        // Handlers are removed before the list is cleared, so finished trackers can no longer call
        // back into this manager.
        mTracker.OnMissionComplete -= OnMissionComplete;
      }

      activeMissionsTrackers.Clear();

      StartNextMissionSet();
      if (OnSetOver != null)
      {
        OnSetOver();
      }
    }
  }

  /// <summary>
  /// Moves to the following set in the same tier; the tier index is not changed here. When the
  /// incremented index passes the last set, no trackers are built, the list stays empty and
  /// AreMissionsActive returns false.
  /// </summary>
  void StartNextMissionSet()
  {
    //Start the next conditions
    currMissionSetIdx++;
    if (tierSetData.tierSet[currTierIdx].missionSet.Count > currMissionSetIdx)
    {
      activeMissionsData = tierSetData.tierSet[currTierIdx].missionSet[currMissionSetIdx].missions;

      InstantiateTrackersForActiveSet();
      foreach (MissionTracker tracker in activeMissionsTrackers)
      {
        // InstantiateTrackersForActiveSet does not subscribe, so the new trackers need the same
        // hookup Load gives.
        tracker.OnMissionComplete += OnMissionComplete;
      }
    }
  }

  /// <summary>
  /// Jumps straight to setIdx within the current tier, replacing the trackers and subscribing the
  /// new ones. The index is assigned even when it is out of range, and in that case the existing
  /// trackers are kept.
  /// </summary>
  void StartMissionSet(int setIdx)
  {
    currMissionSetIdx = setIdx;
    if (tierSetData.tierSet[currTierIdx].missionSet.Count > currMissionSetIdx)
    {
      activeMissionsTrackers.Clear();

      activeMissionsData = tierSetData.tierSet[currTierIdx].missionSet[currMissionSetIdx].missions;

      InstantiateTrackersForActiveSet();
      foreach (MissionTracker tracker in activeMissionsTrackers)
      {
        tracker.OnMissionComplete += OnMissionComplete;
      }
    }
  }
  #endregion

  #region Search
  /// <summary>
  /// Matches the exact runtime type, so subclasses of T are not returned. Returns null before Load
  /// has activated a set, and an empty list when no tracker matches.
  /// </summary>
  public List<T> GetActiveMissionTrackersByType<T>() where T : MissionTracker
  {
    if (activeMissionsTrackers == null) return null;

    List<T> validTrackers = new List<T>();

    foreach (MissionTracker m in activeMissionsTrackers)
    {
      if (m.GetType() == typeof(T))
      {
        validTrackers.Add(m as T);
      }
    }

    return validTrackers;
  }
  #endregion

  /// <summary>
  /// Returns the first template in the config whose missionType matches, or an empty string when
  /// none does; GetMissionDescription then formats that to an empty string.
  /// </summary>
  string GetMissionDescritionRaw(eMissionType type)
  {
    foreach(GameMissionDescription g in tierSetData.missionDesc)
    {
      if(g.missionType == type )
      {
        return g.missionDescription;
      }
    }
    return string.Empty;
  }

  /// <summary>
  /// Display label for a powerup type; None is shown as "ANY", and any type not listed yields an
  /// empty string.
  /// </summary>
  string GetPowerUpName(PowerUp.CurrentPowerupType type)
  {
    switch(type)
    {
      case PowerUp.CurrentPowerupType.Dash:
        return "SUPER SPEED";
      case PowerUp.CurrentPowerupType.Flying:
        return "FLY HIGH";
      case PowerUp.CurrentPowerupType.ThrowingCarrot:
        return "TRICK THE TAIL";
      case PowerUp.CurrentPowerupType.None:
        return "ANY";
    }
    return string.Empty;
  }

  /// <summary>
  /// Display label for an obstacle type; none is shown as "ANY", and any type not listed yields an
  /// empty string.
  /// </summary>
  string GetObstacleName(EnemyType type)
  {
    switch(type)
    {
      case EnemyType.e_BearTrap:
        return "BEAR TRAP";
      case EnemyType.e_Blaster:
        return "BLASTER";
      case EnemyType.e_Traffic:
        return "TRAFFIC";
      case EnemyType.e_WoodenLog:
        return "WOODEN LOG";
      case EnemyType.none:
        return "ANY";
    }
    return string.Empty;
  }



  /// <summary>
  /// Fills the config template for the mission's type with that mission's values through
  /// string.Format. A template must not use more placeholders than its case supplies, or
  /// string.Format throws: two for the powerup and obstacle missions, one for the other formatted
  /// types. The argument order differs: CollectPowerup passes the name first,
  /// CollectCarrotsWhilePowerup passes the count first. For example, a template "Run {0}M" with a
  /// runDistance of 500 gives "Run 500M". missionData must be the class its missionType names, or
  /// the cast throws.
  /// </summary>
  public string GetMissionDescription(GameMissionData missionData)
  {
    string ret = GetMissionDescritionRaw(missionData.missionType);
    switch(missionData.missionType)
    {
      case eMissionType.eMission_CollectPowerup:
      {
        CollectPowerup cPowerup = (CollectPowerup)missionData;
        ret = string.Format(ret, GetPowerUpName(cPowerup.powerupType), cPowerup.powerupCount.ToString());
      }
      break;
      case eMissionType.eMission_CollectCarrots:
      {
        CollectCarrots cCarrot = (CollectCarrots)missionData;
        ret = string.Format(ret, cCarrot.carrotCount.ToString());
      }
      break;
      case eMissionType.eMission_CollectCarrotsWhilePowerup:
      {
        CollectCarrotsWhilePowerup cCwP = (CollectCarrotsWhilePowerup)missionData;
        ret = string.Format(ret, cCwP.carrotCount.ToString(), GetPowerUpName(cCwP.powerupType));
      }
      break;
      case eMissionType.eMission_RunDisatnce:
      {
        RunDisatnce rD = (RunDisatnce)missionData;
        ret = string.Format(ret, rD.runDistance.ToString());
      }
      break;
      case eMissionType.eMission_MaintainDistance:
      {
      }
      break;
      case eMissionType.eMission_CrossDistance:
      {
        CrossDistance cD = (CrossDistance)missionData;
        ret = string.Format(ret, cD.crossDistance.ToString());
      }
      break;
      case eMissionType.eMission_UpgradePowerups:
      {
        UpgradePowerups uP = (UpgradePowerups)missionData;
        ret = string.Format(ret, GetPowerUpName(uP.powerupType), uP.upgradeTimes.ToString());
      }
      break;
      case eMissionType.eMission_PowerupDistance:
      {
        PowerupDistance pD = (PowerupDistance)missionData;
        ret = string.Format(ret, GetPowerUpName(pD.powerupType), pD.useDistance.ToString());
      }
      break;
      case eMissionType.eMission_UsePowerup:
      {
        UsePowerupTimes uPt = (UsePowerupTimes)missionData;
        ret = string.Format(ret, GetPowerUpName(uPt.powerupType), uPt.times.ToString());
      }
      break;
      case eMissionType.eMission_JumpOverObstacles:
      {
        JumpOverObstacles jOo = (JumpOverObstacles)missionData;
        ret = string.Format(ret, GetObstacleName(jOo.obstacleType), jOo.jumpTimes.ToString());
      }
      break;
      case eMissionType.eMission_CollideWithObstacles:
      {
        CollideWithObstacles cWo = (CollideWithObstacles)missionData;
        ret = string.Format(ret, GetObstacleName(cWo.obstacleType), cWo.collideTimes.ToString());
      }
      break;
      case eMissionType.eMission_UseRevive:
      {
        UseRevive uVive = (UseRevive)missionData;
        ret = string.Format(ret, uVive.useReviveTimes);
      }
      break;
      case eMissionType.eMission_PlayGamesTimes:
      {
        PlayGamesTimes pG = (PlayGamesTimes)missionData;
        ret = string.Format(ret, pG.playGameTimes);
      }
      break;
      case eMissionType.eMission_GetCaughtTimes:
      {
        GetCaughtTimes gC = (GetCaughtTimes)missionData;
        ret = string.Format(ret, gC.getCaughtTimes);
      }
      break;
      case eMissionType.eMission_JumpTimes:
      {
        JumpTimes jT = (JumpTimes)missionData;
        ret = string.Format(ret, jT.jumpTimes);
      }
      break;
      case eMissionType.eMission_DoubleJumpTimes:
      {
        DoubleJumpTimes dJt = (DoubleJumpTimes)missionData;
        ret = string.Format(ret, dJt.doubleJumpTimes);
      }
      break;
    }
    return ret;
  }

  /// <summary>
  /// Shows how much of the target is still missing: the mission data's target minus the tracker's
  /// progress, with "M" appended for distance types. For example, a carrotCount of 200 with 150
  /// collected gives "50 Left", and a runDistance of 1000 with 420 run gives "580M Left". A type
  /// with no case returns the unformatted "{0} Left".
  /// </summary>
  public string GetTrackerLeftDescription(MissionTracker tracker)
  {
    string ret = "{0} Left";
    switch (tracker.missionType)
    {
      case eMissionType.eMission_CollectPowerup:
        {
          CollectPowerupTracker cPowerup = (CollectPowerupTracker)tracker;
          ret = string.Format(ret, (cPowerup.MData.powerupCount - cPowerup.PowerupCount).ToString());
        }
        break;
      case eMissionType.eMission_CollectCarrots:
        {
          CollectCarrotsTracker cCarrot = (CollectCarrotsTracker)tracker;
          ret = string.Format(ret, (cCarrot.MData.carrotCount - cCarrot.CarrotCount).ToString());
        }
        break;
      case eMissionType.eMission_CollectCarrotsWhilePowerup:
        {
          CollectCarrotsWhilePowerupTracker cCwP = (CollectCarrotsWhilePowerupTracker)tracker;
          ret = string.Format(ret, (cCwP.MData.carrotCount - cCwP.CarrotCount).ToString());
        }
        break;
      case eMissionType.eMission_RunDisatnce:
        {
          RunDisatnceTracker rD = (RunDisatnceTracker)tracker;
          ret = string.Format(ret, ((rD.MData.runDistance- rD.RunDistance).ToString() + "M")); ;
        }
        break;
      case eMissionType.eMission_MaintainDistance:
        {
          MainTainDistanceTracker mTd = (MainTainDistanceTracker)tracker;
          ret = string.Format(ret, ((mTd.MData.maintainDistance - mTd.MaintainDistance).ToString() + "M")); ;
        }
        break;
      case eMissionType.eMission_CrossDistance:
        {
          CrossDistanceTracker cD = (CrossDistanceTracker)tracker;
          ret = string.Format(ret, ((cD.MData.crossDistance - cD.DistanceCrossed).ToString() + "M")); ;
        }
        break;
      case eMissionType.eMission_UpgradePowerups:
        {
          UpgradePowerupsTracker uP = (UpgradePowerupsTracker)tracker;
          ret = string.Format(ret, (uP.MData.upgradeTimes - uP.UpgradeTimes).ToString());
        }
        break;
      case eMissionType.eMission_PowerupDistance:
        {
          PowerupDistanceTracker pD = (PowerupDistanceTracker)tracker;
          ret = string.Format(ret, ((pD.MData.useDistance - pD.UseDistance).ToString() + "M"));
        }
        break;
      case eMissionType.eMission_UsePowerup:
        {
          UsePowerupTimesTracker uPt = (UsePowerupTimesTracker)tracker;
          ret = string.Format(ret, (uPt.MData.times - uPt.Times).ToString());
        }
        break;
      case eMissionType.eMission_JumpOverObstacles:
        {
          JumpOverObstaclesTracker jOo = (JumpOverObstaclesTracker)tracker;
          ret = string.Format(ret, (jOo.MData.jumpTimes - jOo.JumpTimes).ToString());
        }
        break;
      case eMissionType.eMission_CollideWithObstacles:
        {
          CollideWithObstaclesTracker cWo = (CollideWithObstaclesTracker)tracker;
          ret = string.Format(ret, (cWo.MData.collideTimes - cWo.CollideTimes).ToString());
        }
        break;
      case eMissionType.eMission_UseRevive:
        {
          UseReviveTracker uVive = (UseReviveTracker)tracker;
          ret = string.Format(ret, (uVive.MData.useReviveTimes- uVive.UseReviveTimes).ToString());
        }
        break;
      case eMissionType.eMission_PlayGamesTimes:
        {
          PlayGamesTimesTracker pG = (PlayGamesTimesTracker)tracker;
          ret = string.Format(ret, (pG.MData.playGameTimes - pG.PlayGameTimes).ToString());
        }
        break;
      case eMissionType.eMission_GetCaughtTimes:
        {
          GetCaughtTimesTracker gC = (GetCaughtTimesTracker)tracker;
          ret = string.Format(ret, (gC.MData.getCaughtTimes - gC.GetCaughtTimes).ToString());
        }
        break;
      case eMissionType.eMission_JumpTimes:
        {
          JumpTimesTracker gC = (JumpTimesTracker)tracker;
          ret = string.Format(ret, (gC.MData.jumpTimes - gC.JumpTimes).ToString());
        }
        break;
      case eMissionType.eMission_DoubleJumpTimes:
        {
          DoubleJumpTimesTracker gC = (DoubleJumpTimesTracker)tracker;
          ret = string.Format(ret, (gC.MData.doubleJumpTimes - gC.DoubleJumpTimes).ToString());
        }
        break;
    }
    return ret;
  }

  /// <summary>
  /// Forwards to the panel assigned in the inspector; missionsUI must be set before this is called.
  /// </summary>
  public void ShowMissionUI()
  {
    missionsUI.ShowMissions();
  }
}
