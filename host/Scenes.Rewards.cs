/*
 * Fills two scenes with their reward objects. InitRewards gives Init the daily reward manager, the
 * IAP manager with three carrot packs, and the power-up data with a cost table for each power-up.
 * MainMenuRewards gives MainMenu its daily reward, missions, mission-complete and store panels.
 * Each panel's widgets are made with SceneBuilder and handed to the panel's fields, and the day,
 * set, mission and store item are each built once as a template under their panel. MainMenuRewards
 * needs the MainMenuScript already made, since it wires the menu's store and missions buttons to
 * the panels at its end.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Init's part for the daily reward manager, the store's IAP manager and the power-up data.
    /// </summary>
    static void InitRewards(GameObject canvas)
    {
        // Parented under the canvas, unlike the IAP manager and the power-up data, which are made
        // as root objects.
        SceneBuilder.Object("DailyRewardManager", canvas).AddComponent<DailyRewardManager>();

        IAPManager iap = SceneBuilder.Object("IAPManager").AddComponent<IAPManager>();
        // Each pack's id, title and carrot award come from one count; StoreProduct("carrots500",
        // "500 Carrots", 500) gives the description "A pack of 500 carrots".
        iap.productConfig = new[] { StoreProduct("carrots100", "100 Carrots", 100), StoreProduct("carrots500", "500 Carrots", 500), StoreProduct("carrots1200", "1200 Carrots", 1200) };

        // Levels 10 (what the first launch stores) to 15 (the top): a level's value is its seconds, each step up
        // costs 100 carrots more.
        PowerUpAttributes[] powerups = new PowerUpAttributes[3];
        // Entry i of this list becomes the type of powerups[i], so its length must match the three
        // slots above.
        PowerUp.CurrentPowerupType[] types = { PowerUp.CurrentPowerupType.Dash, PowerUp.CurrentPowerupType.Flying, PowerUp.CurrentPowerupType.ThrowingCarrot };
        for (int i = 0; i < powerups.Length; i++)
        {
            // Sixteen entries, indexed by level 0 to 15, so costs[level] is that level's row.
            CostValue[] costs = new CostValue[16];
            for (int level = 0; level < costs.Length; level++)
            {
                // Max clamps the cost to 0 for levels 0 to 10; level 13 gives (13 - 10) * 100 =
                // 300 carrots and value 13.
                costs[level] = new CostValue { cost = System.Math.Max(0, level - 10) * 100, value = level };
            }
            // Each power-up gets its own costs array, made fresh on each pass, so the three tables
            // are not shared.
            powerups[i] = new PowerUpAttributes().Set("pType", types[i]).Set("levelCost", costs);
        }
        SceneBuilder.Object("PowerupData").AddComponent<PowerupData>().Set("powerupUpgradeAttributes", powerups);
    }

    static ProductConfig StoreProduct(string id, string title, int carrots)
    {
        return new ProductConfig().Set("productID", id).Set("title", title).Set("description", "A pack of " + carrots + " carrots")
            .Set("awardCarrotCount", carrots).Set("productIcon", new Sprite { name = id });
    }

    /// <summary>
    /// MainMenu's part for the daily reward calendar, the store, the missions panel and GameMissionManager.
    /// </summary>
    static void MainMenuRewards(GameObject canvas, MainMenuScript menu)
    {
        GameObject panelGo = SceneBuilder.Object("DailyRewardPanel", canvas);
        DailyRewardPanel panel = panelGo.AddComponent<DailyRewardPanel>();
        panelGo.AddComponent<Backdrop>();
        SceneBuilder.Text("Title", panelGo, "DAILY REWARD");
        panel.totalCarrotsLabel = SceneBuilder.Text("TotalCarrots", panelGo);
        panel.uiGrid = SceneBuilder.Object("DayGrid", panelGo).AddComponent<GridLayoutGroup>();
        SceneBuilder.Button("ClaimBtn", panelGo, panel.OnButtonClaim);
        // Made with false, as the closed store panel is: the tile is the day template the panel is
        // handed, not a day on show.
        GameObject tile = SceneBuilder.Object("DayTile", panelGo, false);
        // The chained assignment makes the panel's rewardItemTemplate and day the same component,
        // so the fields set below land on the template; the set, mission and store item templates
        // further down are wired the same way.
        DailyRewardObj day = panel.rewardItemTemplate = tile.AddComponent<DailyRewardObj>();
        // Three children for a day's three looks (claimed, today, later), each with its own day
        // and carrot labels.
        day.completedObj = SceneBuilder.Object("Claimed", tile);
        day.completedDayLabel = SceneBuilder.Text("ClaimedDay", day.completedObj, "DAY {0}");
        day.completedcarrotCountEffectLabel = SceneBuilder.Text("ClaimedCarrots", day.completedObj);
        day.ActiveObj = SceneBuilder.Object("Today", tile);
        day.activeDayLabel = SceneBuilder.Text("TodayDay", day.ActiveObj);
        day.activeCarrotCountEffectLabel = SceneBuilder.Text("TodayCarrots", day.ActiveObj);
        day.InActiveObj = SceneBuilder.Object("Later", tile);
        day.inactiveDayLabel = SceneBuilder.Text("LaterDay", day.InActiveObj);
        day.inactiveCarrotCountEffectLabel = SceneBuilder.Text("LaterCarrots", day.InActiveObj);

        // The missions panel: active until its Start keeps the set label's template and hides it.
        GameObject missionsGo = SceneBuilder.Object("MissionSystemPanel", canvas);
        MissionSystemPanel missions = missionsGo.AddComponent<MissionSystemPanel>();
        missionsGo.AddComponent<Backdrop>();
        SceneBuilder.Text("Title", missionsGo, "MISSIONS");
        missions.totalCarrotsLabel = SceneBuilder.Text("TotalCarrots", missionsGo);
        missions.missionSetGrid = SceneBuilder.Object("SetGrid", missionsGo).AddComponent<GridLayoutGroup>();
        missions.activeMissionSet = SceneBuilder.Text("ActiveSet", missionsGo, "SET {0}");
        missions.activeMissionreward = SceneBuilder.Text("SetReward", missionsGo);
        missions.missionDetailsGrid = SceneBuilder.Object("MissionGrid", missionsGo).AddComponent<GridLayoutGroup>();
        missions.exitButton = SceneBuilder.Button("CloseBtn", missionsGo, missions.OnExit).gameObject;
        missions.raysGlow = SceneBuilder.Object("RaysGlow", missionsGo);
        missions.raysGlow.AddComponent<Image>();
        missions.rewardBG = SceneBuilder.Object("RewardBG", missionsGo);
        missions.blocker = SceneBuilder.Object("Blocker", missionsGo, false);
        missions.CarrotCount = SceneBuilder.Object("CarrotCount", missionsGo, false);
        missions.carrotCountTxt = SceneBuilder.Text("CarrotCountTxt", missions.CarrotCount);
        missions.animatedCarrot = SceneBuilder.Prefab("AnimatedCarrot");
        missions.animatedCarrot.AddComponent<Image>();

        GameObject setGo = SceneBuilder.Object("MissionSet", missionsGo, false);
        MissonSetObj set = missions.missionSetTemplate = setGo.AddComponent<MissonSetObj>();
        set.toggleOff = new Sprite { name = "toggleOff" };
        set.toggleOn = new Sprite { name = "toggleOn" };
        set.completed = new Sprite { name = "completed" };
        set.toggleBtn = SceneBuilder.Toggle("SetToggle", setGo, false, set.OnSetButton);
        // The group sits on the set grid, outside the template; a copy made with Instantiate keeps
        // pointing at this one group, so all set toggles share it and at most one is on at a time.
        set.toggleBtn.group = missions.missionSetGrid.gameObject.AddComponent<ToggleGroup>();
        set.toggleBtnTarget = set.toggleBtn.gameObject.AddComponent<Image>();
        // Pointing targetGraphic at this Image lets the toggle's transition act on it.
        set.toggleBtn.targetGraphic = set.toggleBtnTarget;
        set.missionSet = SceneBuilder.Text("SetName", setGo, "SET {0}");
        set.lockedMissionSet = SceneBuilder.Text("LockedSetName", setGo, "SET {0}");
        set.lockedIcon = SceneBuilder.Object("LockedIcon", setGo).AddComponent<Image>();
        set.unlockedIcon = SceneBuilder.Object("UnlockedIcon", setGo, false).AddComponent<Image>();

        GameObject missionGo = SceneBuilder.Object("Mission", missionsGo, false);
        MissionObj mission = missions.missionDetailsTemplate = missionGo.AddComponent<MissionObj>();
        mission.missionDescriptionText = SceneBuilder.Text("Description", missionGo);
        mission.tick = SceneBuilder.Object("Tick", missionGo);
        mission.tick.AddComponent<Image>();

        GameObject banner = SceneBuilder.Object("MissionComplete", canvas);
        banner.AddComponent<MissionCompleteNotificationPanel>().missionText = SceneBuilder.Text("CompletedText", banner);

        // The manager outlives the menu (it calls DontDestroyOnLoad), so it is a root object.
        SceneBuilder.Object("GameMissionManager").AddComponent<GameMissionManager>().missionsUI = missions;

        // The store, closed until its button opens it.
        GameObject storeGo = SceneBuilder.Object("StorePanel", canvas, false);
        StorePanel store = storeGo.AddComponent<StorePanel>();
        storeGo.AddComponent<Backdrop>();
        SceneBuilder.Text("Title", storeGo, "STORE");
        store.carrotCount = SceneBuilder.Text("StoreCarrots", storeGo);
        store.carrotImg = new Sprite { name = "carrot" };
        store.itemGrid = SceneBuilder.Object("ItemGrid", storeGo).AddComponent<GridLayoutGroup>();
        store.Verticalbar = SceneBuilder.Object("Scrollbar", storeGo).AddComponent<Scrollbar>();
        // Starts at 1, the high end of its 0-to-1 range, and the up arrow below is made with false
        // while the down arrow is not.
        store.Verticalbar.value = 1;
        Button up = SceneBuilder.Button("UpArrow", storeGo, store.OnUpArrowClicked, false);
        Button down = SceneBuilder.Button("DownArrow", storeGo, store.OnDownArrowClicked);
        // SetArrow is added to both arrows after they are built, so UnityEvent calls it after any
        // listener the builder added.
        up.onClick.AddListener(store.SetArrow);
        down.onClick.AddListener(store.SetArrow);
        store.UpArrow = up.gameObject;
        store.DownArrow = down.gameObject;
        // Closing calls ShowPanel(false) on the same store that the menu's store button opens with
        // ShowPanel(true).
        SceneBuilder.Button("CloseBtn", storeGo, () => store.ShowPanel(false));

        GameObject itemGo = SceneBuilder.Object("StoreItem", storeGo, false);
        StoreItemObj item = store.itemTemplate = itemGo.AddComponent<StoreItemObj>();
        item.itemIcon = SceneBuilder.Object("Icon", itemGo).AddComponent<Image>();
        item.itemTitle = SceneBuilder.Text("ItemTitle", itemGo);
        item.itemDesc = SceneBuilder.Text("ItemDesc", itemGo);
        item.itemPrice = SceneBuilder.Text("ItemPrice", itemGo);
        item.buyBtn = SceneBuilder.Button("BuyBtn", itemGo, item.OnBuy).gameObject;
        item.freeBtn = SceneBuilder.Button("FreeBtn", itemGo, item.OnFreeItem, false).gameObject;

        // These two lines need the store and missions panels built above; the menu's buttons are
        // found with GetComponent, so each must carry a Button.
        menu.StoreBtn.GetComponent<Button>().onClick.AddListener(() => store.ShowPanel(true));
        menu.MissionsBtn.GetComponent<Button>().onClick.AddListener(menu.ShowMissionUI);
    }
}
