/*
 * Stores each powerup's upgrade table and saves its current level in PlayerPrefs.
 * PowerUpAttributes maps its powerup type to a PlayerPrefs key, reads the saved level, and uses it
 * as an index into levelCost for cost and value. PowerupData is a singleton that survives scene
 * loads; it holds the configured entries, finds one by type, and checks whether all of them are at
 * their last level. Instance stays null until Awake has run.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[Serializable]
public class PowerUpAttributes
{
    [SerializeField]
    private PowerUp.CurrentPowerupType pType;
    [SerializeField]
    private CostValue[] levelCost;

    public PowerUp.CurrentPowerupType PType { get { return pType; } }

    /// <summary>
    /// At max level it returns the current level's cost instead of indexing past the array; for
    /// example, with three entries and level 1 it returns levelCost[2].cost.
    /// </summary>
    public int GetNextLevelCost()
    {
        if (GetMaxLevel() != GetLevel())
        {
            return levelCost[GetLevel() + 1].cost;
        }
        return levelCost[GetLevel()].cost;
    }

    public int GetLevelValue()
    {
        return levelCost[GetLevel()].value;
    }

    public int GetMaxLevel()
    {
        return levelCost.Length - 1;
    }

    /// <summary>
    /// A type other than Dash, Flying or ThrowingCarrot, or a key that was never saved, gives level
    /// 0.
    /// </summary>
    public int GetLevel()
    {
        switch (pType)
        {
            case PowerUp.CurrentPowerupType.Dash:
                if (PlayerPrefs.HasKey("Dash"))
                    return PlayerPrefs.GetInt("Dash");
                break;
            case PowerUp.CurrentPowerupType.Flying:
                if (PlayerPrefs.HasKey("Fly"))
                    return PlayerPrefs.GetInt("Fly");
                break;
            case PowerUp.CurrentPowerupType.ThrowingCarrot:
                if (PlayerPrefs.HasKey("Throw"))
                    return PlayerPrefs.GetInt("Throw");
                break;
        }

        return 0;
    }
    public void SetLevel(int level)
    {
        // Levels at or past the array length are ignored, but negative levels are not checked.
        if (level >= levelCost.Length)
            return;

        switch (pType)
        {
            case PowerUp.CurrentPowerupType.Dash:
                PlayerPrefs.SetInt("Dash", level);
                break;
            case PowerUp.CurrentPowerupType.Flying:
                PlayerPrefs.SetInt("Fly", level);
                break;
            case PowerUp.CurrentPowerupType.ThrowingCarrot:
                PlayerPrefs.SetInt("Throw", level);
                break;
        }
    }

    public bool IsMaxUpgraded()
    {
        if (GetLevel() == GetMaxLevel())
            return true;
        else
            return false;
    }
}
public class PowerupData : MonoBehaviour
{
    [SerializeField]
    private PowerUpAttributes[] powerupUpgradeAttributes;
    static PowerupData instance;

    public PowerUpAttributes[] PowerupUpgradeAttributes { get { return powerupUpgradeAttributes; } }
    public static PowerupData Instance { get { return instance; } }

    void Awake()
    {
        DontDestroyOnLoad(this);
        instance = this;
    }
    /// <summary>
    /// Stops at the first entry below its max level; an empty array gives true.
    /// </summary>
    public bool HasMaxUpgradedAllPowerups()
    {
        bool hasMaxUpgraded = true;
        foreach (var item in powerupUpgradeAttributes)
        {

            if (!item.IsMaxUpgraded())
            {
                hasMaxUpgraded = false;
                break;
            }
        }
        return hasMaxUpgraded;

    }
    /// <summary>
    /// Returns the first entry whose type matches, or null when none does.
    /// </summary>
    public PowerUpAttributes GetAttribute(PowerUp.CurrentPowerupType type)
    {
        foreach (var item in powerupUpgradeAttributes)
        {
            if (item.PType == type)
            {
                return item;
            }
        }
        return null;
    }
}
