/*
 * Serializable daily reward entry giving the carrots one day grants.
 */
using UnityEngine;

[System.Serializable]
public class DailyRewardAttribute
{
    public int carrotCount = 0;

    public DailyRewardAttribute(int carrotCount=0)
    {
        this.carrotCount = carrotCount;
    }
}
