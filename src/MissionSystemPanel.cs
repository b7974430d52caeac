/*
 * Shows the current tier's mission sets and the missions of one chosen set, and plays the reward
 * sequence when a set is finished. ShowMissions and OnMissionSetOver open the panel and push it
 * onto the back stack. Both rebuild the set grid through SetMissionSets and the details list
 * through SetActiveMissionsetDetails, then page the set grid with AdjustScroll.
 * MissonSetObj.OnToggle calls SetActiveMissionsetDetails again when the player picks a set. The
 * helper coroutines animate position, scale, opacity and counters with a fixed step taken from
 * Time.unscaledDeltaTime, so they keep running while the game is paused.
 */
using MoreMountains.Tools;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MissionSystemPanel : MonoBehaviour
{
    #region Member vars
    /// <summary>
    /// Number of sets in the current tier; SetMissionSets writes it and AdjustScroll reads it.
    /// </summary>
    int missionSetCount;
    public MissonSetObj missionSetTemplate;
    public MissionObj missionDetailsTemplate;
    public GridLayoutGroup missionSetGrid;
    public GridLayoutGroup missionDetailsGrid;
    public Text activeMissionSet;
    public Text activeMissionreward;
    public Text totalCarrotsLabel;

    public GameObject exitButton;
    public GameObject animatedCarrot;
    public GameObject blocker;
    public GameObject raysGlow;
    public GameObject rewardBG;
    public GameObject CarrotCount;
    public Text carrotCountTxt;
    #endregion

    #region Private vars
    /// <summary>
    /// The title label's original text, kept as the format string for the set number because the
    /// label itself gets overwritten.
    /// </summary>
    string activeMissionDetails;
    /// <summary>
    /// Number of sets shown per scroll page.
    /// </summary>
    int maxMissionSetItemsInUISet = 4;
    #endregion

    #region Unity methods
    // Use this for initialization
    void Start ()
    {
        // Must be read here, before SetActiveMissionsetDetails first overwrites the label.
        activeMissionDetails = activeMissionSet.text;
        MissonSetObj.OnToggle += SetActiveMissionsetDetails;
        GameMissionManager.Instance.OnSetOver += OnMissionSetOver;
        // The panel starts hidden while the subscriptions above stay active, so OnMissionSetOver
        // can open it later.
        gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        MissonSetObj.OnToggle -= SetActiveMissionsetDetails;
        GameMissionManager.Instance.OnSetOver -= OnMissionSetOver;
    }
    #endregion

    private void AdjustScroll(int missionSetIdx)
    {
        // pageCount is the set count divided by 4, rounded up; for example, 10 sets give 3 pages.
        int pageCount = missionSetCount / maxMissionSetItemsInUISet;
        if(missionSetCount % maxMissionSetItemsInUISet > 0)
            pageCount++;
        
        for(int pageIdx = 0; pageIdx < pageCount; pageIdx++)
        {
            // The first page whose end lies past the index holds the set, and the grid moves up by
            // whole pages. For example, index 5 is on page 1 and scrolls to cellSize.y * 4. An
            // index at or past pageCount * 4 leaves the grid where it is.
            if(maxMissionSetItemsInUISet * (pageIdx + 1) > missionSetIdx)
            {
                // destroyOnFinish is false, so the grid is kept after the move.
                StartCoroutine(TranslateObj(missionSetGrid.gameObject, new Vector3(0.0f, missionSetGrid.cellSize.y * (maxMissionSetItemsInUISet * pageIdx), 0.0f), 0.5f, Time.unscaledDeltaTime, false));
                break;
            }
        }
    }

    #region Public methods
    public void ShowMissions()
    {
        if(GameMissionManager.Instance != null)
        {
            gameObject.SetActive(true);
			BackButton.StackedObjs.Push(gameObject);

			int missionSetIdx = GameMissionManager.Instance.CurrMissionSetIdx;
            // Once the current set's missions are no longer active, the previous, just-finished
            // set is shown instead.
            if(!GameMissionManager.Instance.AreMissionsActive())
            {
                missionSetIdx = GameMissionManager.Instance.CurrMissionSetIdx - 1;
            }
            SetMissionSets(missionSetIdx);
            SetActiveMissionsetDetails(missionSetIdx);

            AdjustScroll(missionSetIdx);
        }
    }

    private void SetMissionSets(int currActiveSet)
    {
        int currTierIndex = GameMissionManager.Instance.CurrTierIdx;
        // CurrTierIdx must be a valid index into tierSet.
        List<GameMissionSetData> tierSetList = GameMissionManager.Instance.TierSetData.tierSet[currTierIndex].missionSet;

        if(tierSetList != null && tierSetList.Count > 0)
        {
            totalCarrotsLabel.text = PlayerPrefs.GetInt("Carrots").ToString();

            missionSetCount = tierSetList.Count;

            // Old items are removed first; Destroy takes effect only after the current frame.
            foreach (Transform child in missionSetGrid.transform)
            {
                Destroy(child.gameObject);
            }

            for (int idx = 0; idx < tierSetList.Count; idx++)
            {
                MissonSetObj missionSetObj = Instantiate(missionSetTemplate, missionSetGrid.transform);
                missionSetObj.transform.position = Vector3.zero;

                // Sets before the given one are COMPLETED, sets after it are LOCKED, and the given
                // one is ACTIVE.
                MissonSetObjStates state = MissonSetObjStates.ACTIVE;
                if (idx < currActiveSet)
                    state = MissonSetObjStates.COMPLETED;
                else if (currActiveSet < idx)
                    state = MissonSetObjStates.LOCKED;

                missionSetObj.Init(idx, state);
            }
        }
    }

    private void SetActiveMissionsetDetails(int setIdx)
    {
        List<GameMissionSetData> tierSetList = GameMissionManager.Instance.TierSetData.tierSet[GameMissionManager.Instance.CurrTierIdx].missionSet;
        // An index past the end, or an empty slot, leaves the details list as it is.
        if (tierSetList != null && tierSetList.Count > setIdx && tierSetList[setIdx] != null)
        {
            foreach (Transform child in missionDetailsGrid.transform)
            {
                Destroy(child.gameObject);
            }

            string modifiedMissionDescription = activeMissionDetails;
            modifiedMissionDescription = string.Format(modifiedMissionDescription, (setIdx + 1).ToString());
            activeMissionSet.text = modifiedMissionDescription;

            activeMissionreward.text = tierSetList[setIdx].rewardQuantity.ToString();

            // The rays mark only the set currently in progress, not an earlier set being viewed.
            raysGlow.SetActive(setIdx == GameMissionManager.Instance.CurrMissionSetIdx);

            for (int idx = 0; idx < tierSetList[setIdx].missions.Count; idx++)
            {
                MissionObj missionObj = Instantiate(missionDetailsTemplate, missionDetailsGrid.transform);
                missionObj.transform.position = Vector3.zero;

                // Every mission in an earlier set counts as done; for any other set, the state
                // comes from the active tracker at the same position.
                bool isOver = (setIdx < GameMissionManager.Instance.CurrMissionSetIdx) || GameMissionManager.Instance.ActiveMissionsTrackers[idx].IsOver;

                string completeDes = GameMissionManager.Instance.GetMissionDescription(tierSetList[setIdx].missions[idx]);
                // Unfinished missions get the tracker's remaining-progress text appended in
                // yellow.
                if (!isOver)
                {
                    string leftDes = GameMissionManager.Instance.GetTrackerLeftDescription(GameMissionManager.Instance.ActiveMissionsTrackers[idx]);
                    completeDes = completeDes + "<color=#FFED00FF> " + leftDes + "</color>";
                }
                missionObj.Init(completeDes, isOver);
            }
        }
    }

    public void OnExit()
    {
        gameObject.SetActive(false);
    }

    private void OnMissionSetOver()
    {
        gameObject.SetActive(true);
        BackButton.StackedObjs.Push(gameObject);

        StartCoroutine(AnimateUnlockedMissionSet());
    }
    

    private IEnumerator AnimateUnlockedMissionSet()
    {
        // The back key and exit button are blocked for the whole sequence and restored at its end.
        BackButton.CanBackKeyWork = false;
        Coroutine raysFadeOut;
        Coroutine raysShrink;
        {
            // The manager has already advanced, so CurrMissionSetIdx - 1 is the set just finished.
            SetMissionSets(GameMissionManager.Instance.CurrMissionSetIdx - 1);
            SetActiveMissionsetDetails(GameMissionManager.Instance.CurrMissionSetIdx - 1);

            AdjustScroll(GameMissionManager.Instance.CurrMissionSetIdx - 1);

            raysGlow.SetActive(true);
            blocker.SetActive(true);
            exitButton.SetActive(false);

            CarrotCount.SetActive(true);
            int totalCarrotCountAfterReward = PlayerPrefs.GetInt("Carrots");
            int rewardedCarrots = GameMissionManager.Instance.TierSetData.tierSet[GameMissionManager.Instance.CurrTierIdx].missionSet[GameMissionManager.Instance.CurrMissionSetIdx - 1].rewardQuantity;
            // The stored total already includes the reward, so the counter starts from the value
            // before it. For example, 250 stored with 50 rewarded starts the counter at 200.
            int carrotCountBeforeReward = totalCarrotCountAfterReward - rewardedCarrots;

            carrotCountTxt.text = carrotCountBeforeReward.ToString();

            MissionObj missionObj = null;
            foreach (Transform child in missionDetailsGrid.transform)
            {
                missionObj = child.GetComponent<MissionObj>();
                // The ticks are hidden here and then popped back in one by one below.
                missionObj.tick.SetActive(false);
            }

            yield return new WaitForSecondsRealtime(0.3f);

            foreach (Transform child in missionDetailsGrid.transform)
            {
                missionObj = child.GetComponent<MissionObj>();
                missionObj.tick.SetActive(true);

                // Each tick starts at double size and shrinks back to its original scale over 0.3
                // s, starting 0.15 s after the previous tick.
                missionObj.tick.transform.localScale = missionObj.tick.transform.localScale * 2.0f;
                StartCoroutine(ScaleObj(missionObj.tick, missionObj.tick.transform.localScale / 2.0f, 0.3f, Time.unscaledDeltaTime));
                yield return new WaitForSecondsRealtime(0.15f);
            }

            yield return new WaitForSecondsRealtime(1.0f);

            int totalAnimatedCarrotsToSpawn = 10;
            // Integer split into 10 parts, e.g. 105 carrots gives 10 per carrot and the last one
            // carries the 5 left over.
            int unitValForEachAnimatedCarrot = rewardedCarrots / totalAnimatedCarrotsToSpawn;
            int displayRewards = rewardedCarrots;

            // The duration passed is the carrot count of 10, far longer than the carrot loop
            // below.
            raysFadeOut = StartCoroutine(ChangeOpacity(raysGlow.GetComponent<Image>(), 0.0f, totalAnimatedCarrotsToSpawn, Time.unscaledDeltaTime));
            raysShrink = StartCoroutine(ScaleObj(raysGlow, Vector3.zero, totalAnimatedCarrotsToSpawn, Time.unscaledDeltaTime));

            for (int idx = 0; idx < totalAnimatedCarrotsToSpawn; idx++)
            {
                if (idx == totalAnimatedCarrotsToSpawn - 1)
                    unitValForEachAnimatedCarrot += rewardedCarrots % totalAnimatedCarrotsToSpawn;
                GameObject carrotObj = Instantiate(animatedCarrot, transform);
                carrotObj.SetActive(true);

                // For each carrot, the reward label pulses and counts down by the carrot's value
                // while a carrot flies toward (400, 300) and is destroyed on arrival. Then, 0.2 s
                // later, the total pulses and counts up by the same value.
                activeMissionreward.rectTransform.localScale = Vector3.one * 1.2f;
                StartCoroutine(ScaleObj(activeMissionreward.gameObject, Vector3.one, 0.2f, Time.unscaledDeltaTime));
                // A step of 0.2 / value lets the counter reach its target within about as many
                // frames as the value; for example, a value of 10 takes about 10 frames.
                StartCoroutine(LerpUITextPoints(displayRewards, -unitValForEachAnimatedCarrot, activeMissionreward, 0.2f, 0.2f / unitValForEachAnimatedCarrot));
                displayRewards -= unitValForEachAnimatedCarrot;

                StartCoroutine(TranslateObj(carrotObj, new Vector3(400.0f, 300.0f, 0), 0.2f, Time.unscaledDeltaTime));
                yield return new WaitForSecondsRealtime(0.2f);

                carrotCountTxt.rectTransform.localScale = Vector3.one * 1.2f;
                StartCoroutine(ScaleObj(carrotCountTxt.gameObject, Vector3.one, 0.2f, Time.unscaledDeltaTime));
                StartCoroutine(LerpUITextPoints(carrotCountBeforeReward, unitValForEachAnimatedCarrot, carrotCountTxt, 0.2f, 0.2f / unitValForEachAnimatedCarrot));
                carrotCountBeforeReward += unitValForEachAnimatedCarrot;
            }
        }
        // Scrolls to the page that holds the newly unlocked set.
        AdjustScroll(GameMissionManager.Instance.CurrMissionSetIdx);
        yield return new WaitForSecondsRealtime(0.5f);

        int setIdx = 0;
        foreach (Transform child in missionSetGrid.transform)
        {
            // The children are in index order because SetMissionSets created them that way; only
            // the newly unlocked set's item is changed.
            if (setIdx == GameMissionManager.Instance.CurrMissionSetIdx)
            {
                child.GetComponent<MissonSetObj>().lockedIcon.gameObject.SetActive(false);
                child.GetComponent<MissonSetObj>().unlockedIcon.gameObject.SetActive(true);
                // Swaps the locked icon for the unlocked one, then fades the unlocked icon out
                // over 1.2 s.
                StartCoroutine(ChangeOpacity(child.GetComponent<MissonSetObj>().unlockedIcon.gameObject.GetComponent<Image>(), 0.0f, 1.2f, Time.unscaledDeltaTime));
            }
            ++setIdx;
        }

        yield return new WaitForSecondsRealtime(1.2f);

        int index = GameMissionManager.Instance.CurrMissionSetIdx;
        if (!GameMissionManager.Instance.AreMissionsActive())
        {
            index = GameMissionManager.Instance.CurrMissionSetIdx - 1;
        }
        // Rebuilds the panel in its normal state for the current set, using the same index choice
        // as ShowMissions.
        SetMissionSets(index);
        SetActiveMissionsetDetails(index);
        // The ten-second fade-out may still run; it would fight the fade-in forever.
        StopCoroutine(raysFadeOut);
        StopCoroutine(raysShrink);
        // The rays return to full opacity at 1.5 times their size.
        StartCoroutine(ChangeOpacity(raysGlow.GetComponent<Image>(), 1.0f, 0.5f, Time.unscaledDeltaTime));
        StartCoroutine(ScaleObj(raysGlow, Vector3.one * 1.5f, 0.5f, Time.unscaledDeltaTime));

        blocker.SetActive(false);
        exitButton.SetActive(true);

        CarrotCount.SetActive(false);
        BackButton.CanBackKeyWork = true;
    }

    public void PlayMedia(AudioClip SoundEffect)
    {
        // Plays the clip at the panel's position through the Corgi Engine sound manager.
        MoreMountains.CorgiEngine.SoundManager.Instance.PlaySound(SoundEffect, transform.position, false);
    }
    #endregion

    #region Helper methods
    private IEnumerator TranslateObj(GameObject obj, Vector3 targetPos, float time, float deltaTime, bool destroyOnFinish = true)
    {
        RectTransform rectTransform = obj.GetComponent<RectTransform>();
        float lerpTime = 0.0f;
        // Moves from the current position by lerpTime / time, which reaches 1 after time seconds
        // of fixed steps and then snaps to the target; the loop ends once the object is within 1
        // unit.
        while(Vector3.Distance(rectTransform.anchoredPosition, targetPos) > 1.0f)
        {
            rectTransform.anchoredPosition = Vector3.Lerp(rectTransform.anchoredPosition, targetPos, lerpTime / time);
            lerpTime += deltaTime;
            yield return null;
        }

        if (destroyOnFinish)
            Destroy(obj);
        yield return null;
    }

    private IEnumerator ScaleObj(GameObject obj, Vector3 targetScale, float time, float deltaTime)
    {
        RectTransform rectTransform = obj.GetComponent<RectTransform>();
        float lerpTime = 0.0f;
        // Runs until the scale matches the target exactly; Vector3.Lerp clamps its factor, so that
        // happens once lerpTime reaches time.
        while (Vector3.Distance(rectTransform.localScale, targetScale) != 0.0f)
        {
            rectTransform.localScale = Vector3.Lerp(rectTransform.localScale, targetScale, lerpTime / time);
            lerpTime += deltaTime;
            yield return null;
        }
        yield return null;
    }

    private IEnumerator ChangeOpacity(MaskableGraphic graphic, float targetOpacity, float time, float deltaTime)
    {
        float lerpTime = 0.0f;
        // Ends on the same exact match as ScaleObj: Mathf.Lerp clamps its factor, so alpha equals
        // the target once lerpTime reaches time.
        while (graphic.color.a != targetOpacity)
        {
            Color col = graphic.color;
            col.a = Mathf.Lerp(col.a, targetOpacity, lerpTime / time);
            graphic.color = col;
            lerpTime += deltaTime;
            yield return null;
        }
        yield return null;
    }

    private IEnumerator LerpUITextPoints(int currPoints, int addPoints, Text text, float totalTime, float deltaTime)
    {
        int targetPoints = currPoints + addPoints;
        float time = 0.0f;
        while (currPoints != targetPoints)
        {
            // Truncates to an int each frame. For example, counting 105 toward 95 with steps of
            // 0.02 shows 105, 104, 102 and so on, and ends when the factor reaches 1 and returns
            // the target exactly.
            currPoints = (int)Mathf.Lerp(currPoints, targetPoints, time / totalTime);
            time += deltaTime;
            text.text = currPoints.ToString();
            yield return null;
        }
    }
    #endregion
}
