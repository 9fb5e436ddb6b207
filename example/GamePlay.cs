/*
 * Builds the battle scene: first the shared prefabs (four status marks, a hero prefab and a buy
 * button for each Heroes row, a hidden hero, a health bar and 66 maps), then the scene objects
 * that GamePlayManager and TowerManager refer to. Heroes fixes the heroes' order, type, icon and
 * idle animation, and Hits, indexed by Tower.type, decides in SkillPrefab whether each attack
 * prefab gets a collider and a body. The same four mark prefabs are handed to every Skill. The
 * win, lose, game-over and pause panels start hidden, and their buttons send messages to the
 * GamePlayManager object.
 */
using System.Globalization;
using UnityEngine;

// The battle ("GamePlay"): GamePlayManager with its 66 maps, the base, TowerManager with the heroes it builds,
// their buy buttons and upgrade panel, and the win, lose and pause panels.
public partial class Host
{
    // TowerManager.towers in order (BuyTower1...9, 11, 12): hero number, Tower.type, name, icon, idle animation
    static readonly (int hero, int type, string name, string icon, string idle)[] Heroes =
    {
        (1, 1, "Jiansheng", "jiansheng", "dung im"), (2, 3, "Xiaohei", "xiaohei", "dung im"),
        (3, 2, "Xiongmao", "xiongmao", "dung im"), (4, 4, "Shenniu", "shenniu", "dung im"),
        (5, 0, "Baihu", "baihu", "Dung im"), (6, 7, "Lina", "huonv", "dung im"),
        (7, 6, "Meidusha", "meidusha", "dung im"), (8, 5, "Fengxing", "fengxing", "dung im"),
        (9, 9, "Nvm", "nvm", "dung im"), (11, 11, "Tiny", "tiny", "tini_dung im"),
        (12, 12, "Enchantress", "enchantress", "enchantress_dung im")
    };

    // by Tower.type, how its prefabs hit (Tower.ActiveSkill): the box of effect1, effectSkill and arrowBaiHu
    // (0: no box, the skill follows its target or is parented to it) and whether the latter two fly (AddForce)
    static readonly (float attack, float skill, bool skillFlies, float arrow, bool arrowFlies)[] Hits =
    {
        (0f, 0f, false, 40f, true), (0f, 300f, false, 0f, false), (80f, 300f, false, 0f, false),
        (0f, 120f, true, 0f, false), (300f, 300f, false, 0f, false), (0f, 60f, true, 0f, false),
        (0f, 0f, false, 0f, false), (0f, 100f, false, 0f, false), (0f, 0f, false, 0f, false),
        (0f, 300f, false, 60f, false), (0f, 0f, false, 0f, false), (0f, 300f, false, 0f, false),
        (0f, 0f, false, 0f, false)
    };

    /// <summary>
    /// Order matters: marks come before heroes because SkillPrefab stores them in every Skill,
    /// heroes before buy buttons because a button shows its hero's firstPrice, and the health bar
    /// and hidden hero before the maps that point to them.
    /// </summary>
    static void BuildGamePlay()
    {
        // Marks are passed by position: 0 explosion, 1 frost, 2 fire, 3 stun, as SkillPrefab
        // assigns them.
        GameObject[] marks = { Mark("Explosion"), Mark("Frezze"), Mark("Burning"), Mark("Stun") };
        GameObject[] towers = new GameObject[Heroes.Length];
        GameObject[] buyButtons = new GameObject[Heroes.Length];
        for (int i = 0; i < Heroes.Length; i++)
        {
            towers[i] = TowerPrefab(Heroes[i].name, Heroes[i].type, Heroes[i].idle, marks);
            GameObject buy = Prefab("Buy" + Heroes[i].hero);
            // SelectBuyTower.type is the index into Heroes and TowerManager.towers, not the hero
            // number: Tiny is index 9 but sends BuyTower11.
            buy.AddComponent<SelectBuyTower>().type = i;
            buy.AddComponent<tk2dButton>().messageName = "BuyTower" + Heroes[i].hero;
            buy.AddComponent<tk2dSprite>().spriteName = "UI_Battle_BigSkill__" + Heroes[i].icon;
            // The button's text is the price read from the finished tower prefab, so the tower
            // must be built first.
            buy.AddComponent<tk2dTextMesh>().text = towers[i].GetComponent<Tower>().firstPrice.ToString();
            buyButtons[i] = Asset(buy);
        }
        // Type 10 appears in no Heroes row, so no buy button offers this hero; maps only hand it
        // to PropMap.heroesInvisible.
        GameObject hiddenHero = TowerPrefab("HiddenHero", 10, "dung im", marks);
        GameObject healthBar = Prefab("HealthBar");
        Make("HealthFill", healthBar, 0f, 0f).AddComponent<tk2dClippedSprite>().spriteName = "prop_health";
        Asset(healthBar);
        // Indices 0 to 65 become Map1 to Map66, and MapPrefab varies each layout by its index.
        GameObject[] maps = new GameObject[66];
        for (int i = 0; i < maps.Length; i++)
        {
            maps[i] = MapPrefab(i, healthBar, hiddenHero);
        }

        GameObject root = Make("GamePlayManager", null, 0f, 0f);
        GamePlayManager game = root.AddComponent<GamePlayManager>();
        game.arrMap = maps;
        game._bgMap = Sprite("Ground", null, 0f, 0f, "Map_Ground_forrest");
        game.txtGold = Text("Gold", root, -450f, 320f, string.Empty);
        game.txtWave = Text("Wave", root, -300f, 320f, string.Empty);
        game.timeTextMesh = Text("Time", root, 0f, 320f, "00:00");
        // Button returns the object, so a sprite is added to it and the manager keeps that sprite;
        // the Menu button gets no sprite and so is listed only as its bracketed name.
        game.pauseBtn = Button("Pause", root, 450f, 320f, root, "btnPause").AddComponent<tk2dSprite>();
        game.pauseBtn.spriteName = "UI_Battle_play";
        game.X2Btn = Button("X2", root, 380f, 320f, root, "X2Speed").AddComponent<tk2dSprite>();
        game.X2Btn.spriteName = "UI_Battle_X1";
        game.soundBtn = Button("Sound", root, 310f, 320f, root, "SoundBtn").AddComponent<tk2dSprite>();
        Button("Menu", root, 240f, 320f, root, "btnHome");
        game._123Go = Sprite("123Go", null, 0f, 0f, "UI_Battle_123go").gameObject;
        // The three start icons sit at x -821, beyond the 800 limit of Host.OnScreen, so they are
        // not listed until something moves them.
        game.StartIcon = Sprite("StartIcon1", null, -821f, 0f, "UI_Battle_start").gameObject;
        game.StartIcon2 = Sprite("StartIcon2", null, -821f, 0f, "UI_Battle_start").gameObject;
        game.StartIcon3 = Sprite("StartIcon3", null, -821f, 0f, "UI_Battle_start").gameObject;

        GameObject appear = Prefab("EffectAppear");
        appear.AddComponent<EnemyEffectAppear>();
        appear.AddComponent<tk2dSprite>().spriteName = "monster_appear";
        game.effectAppear = Asset(appear);
        GameObject time = Prefab("TimeIncrease");
        // Set on the prefab itself, so copies start at y 290, just below the top bar at y 320.
        time.transform.position = new Vector3(0f, 290f, 0f);
        time.AddComponent<TimeIncreament>().timeLabel = time.AddComponent<tk2dTextMesh>();
        time.AddComponent<Animator>().clipEvents.Add((1f, "DesTroyThis"));
        game.timeIncreaseObject = Asset(time);

        GameObject win = Panel("WinPanel", null);
        win.AddComponent<WinStars>();
        Animator stars = win.AddComponent<Animator>();
        for (int i = 1; i <= 3; i++)
        {
            // One event per star, at 0.5, 1.0 and 1.5 seconds.
            stars.clipEvents.Add((0.5f * i, "nextStarAnim"));
        }
        Text("WinTitle", win, 0f, 250f, "Victory");
        game.Rewards = new GameObject[3];
        game.valueRewards = new tk2dTextMesh[3];
        for (int i = 0; i < 3; i++)
        {
            // Reward slots sit at x -150, 0 and 150 with their value text 50 below; they start
            // inactive, and their texts are hidden with them.
            game.Rewards[i] = Sprite("Reward" + (i + 1), win, -150f + 150f * i, 0f, string.Empty).gameObject;
            game.valueRewards[i] = Text("RewardValue" + (i + 1), game.Rewards[i], 0f, -50f, string.Empty);
            game.Rewards[i].SetActive(false);
        }
        Button("Next", win, 150f, -250f, root, "NextGame");
        Button("Replay", win, -150f, -250f, root, "Restart");
        game.panelWin = win;

        game.loseOb = Panel("LosePanel", null);
        Text("LoseTitle", game.loseOb, 0f, 250f, "Defeat");
        // The lose panel offers three exits; Restart and NextGame are also used by the game-over
        // panel.
        Button("GiveUp", game.loseOb, -150f, -250f, root, "showUIGameOver");
        Button("Retry", game.loseOb, 0f, -250f, root, "Restart");
        Button("Leave", game.loseOb, 150f, -250f, root, "NextGame");
        game.GameOverOb = Panel("GameOverPanel", null);
        Text("GameOverTitle", game.GameOverOb, 0f, 250f, "Game over");
        Button("TryAgain", game.GameOverOb, -150f, -250f, root, "Restart");
        Button("BackToMap", game.GameOverOb, 150f, -250f, root, "NextGame");
        game.panelPause = Panel("PausePanel", null);
        Button("Resume", game.panelPause, 0f, 100f, root, "btnResume");
        Button("Restart", game.panelPause, 0f, 0f, root, "btnRestart");
        Button("Home", game.panelPause, 0f, -100f, root, "btnHomePause");

        // The main tower is found through its tag; Host.Line appends GamePlayManager.health to its
        // line.
        GameObject main = Make("MainTower", null, 560f, 100f);
        main.tag = "MainTower";
        Skeleton(main, "smile", true);

        GameObject manager = Make("TowerManager", null, 0f, 0f);
        TowerManager towerManager = manager.AddComponent<TowerManager>();
        towerManager.towers = towers;
        towerManager._collectionFix = new tk2dSpriteCollectionData();
        // Starts at x -1000, outside Host.OnScreen's range, so it is not listed until moved.
        towerManager._targetIcon = Sprite("TargetIcon", null, -1000f, 0f, "UI_Battle_target").gameObject;
        towerManager.buyLabel = BuyLabel(buyButtons);
        towerManager.updatePanel = UpgradePanel();
    }

    // The label over a build spot: labels[n - 1] places the buy buttons of n picked heroes.
    static GameObject BuyLabel(GameObject[] buyButtons)
    {
        // Parked at x -1800, off screen.
        GameObject label = Make("BuyLabel", null, -1800f, 0f);
        TowerLabel towerLabel = label.AddComponent<TowerLabel>();
        // Five labels, for one to five heroes; each starts inactive and is stored at index n - 1.
        towerLabel.labels = new GameObject[5];
        for (int n = 1; n <= 5; n++)
        {
            GameObject l = Make("Label" + n, label, 0f, 70f);
            TowerLabelBuy buy = l.AddComponent<TowerLabelBuy>();
            buy.type = n;
            buy.arrSelectTower = buyButtons;
            buy.arrLocalTower = new GameObject[n];
            for (int j = 0; j < n; j++)
            {
                // Places are 70 apart and centred on the label: for n = 3, x is -70, 0, 70; for n
                // = 4, x is -105, -35, 35, 105.
                buy.arrLocalTower[j] = Make("Place" + (j + 1), l, (j - (n - 1) / 2f) * 70f, 0f);
            }
            l.SetActive(false);
            towerLabel.labels[n - 1] = l;
        }
        return label;
    }

    static GameObject UpgradePanel()
    {
        GameObject panel = Make("UpgradePanel", null, -1800f, 100f);
        panel.tag = "Update";
        panel.AddComponent<tk2dSprite>().spriteName = "ui_build_range";
        UpgradePanel upgrade = panel.AddComponent<UpgradePanel>();
        // Upgrade sits above the range ring at y 103 and Sell below it at -103; both send to the
        // panel, which carries UpgradePanel.
        upgrade.btnUpgrade = Button("UpgradeTower", panel, 0f, 103f, panel, "Upgrade");
        upgrade.btnUpgrade.AddComponent<tk2dSprite>().spriteName = "ui_build_lvlupbutton";
        // Only the upgrade button gets a BoxCollider2D, so only it can become untouchable through
        // a disabled collider.
        upgrade.btnUpgrade.AddComponent<BoxCollider2D>();
        upgrade.btnSell = Button("SellTower", panel, 0f, -103f, panel, "Sell");
        upgrade.btnSell.AddComponent<tk2dSprite>().spriteName = "ui_build_sell";
        // Each price text is a child of its button, 20 below it.
        upgrade.priceUpgradeTxt = Text("UpgradePrice", upgrade.btnUpgrade, 0f, -20f, string.Empty);
        upgrade.priceSellTxt = Text("SellPrice", upgrade.btnSell, 0f, -20f, string.Empty);
        return panel;
    }

    // A hero: head and back skeletons on its idle animation, and the prefabs of its attacks and skill.
    static GameObject TowerPrefab(string name, int type, string idle, GameObject[] marks)
    {
        GameObject go = Prefab(name);
        go.tag = "Tower";
        Tower tower = go.AddComponent<Tower>();
        tower.type = type;
        // Host.TowerLine prints currentSkin + 1, so a fresh prefab reads "skin0".
        tower.currentSkin = -1;
        // The price is the string CSVReader gives for the first entry of arrHeroes[type], parsed
        // with the invariant culture so a decimal point reads the same in any locale, then
        // truncated: "150.7" gives 150.
        tower.firstPrice = (int)float.Parse(CSVReader.getPriceHero(tower.arrHeroes[type][0]), CultureInfo.InvariantCulture);
        tower.head = Make("Head", go, 0f, 0f);
        Skeleton(tower.head, idle, true);
        tower.back = Make("Back", go, 0f, 0f);
        Skeleton(tower.back, idle, true);
        // Both skeletons play the same idle animation, but only the head starts active, so
        // TowerLine lists one animation at first.
        tower.back.SetActive(false);
        tower.effectBuff = Sprite("Buff", go, 0f, 40f, "buff").gameObject;
        tower.effectBuff.SetActive(false);
        // The plain attack never flies; only its box size comes from Hits.
        tower.effect1 = SkillPrefab(name + "Attack", Hits[type].attack, false, null, marks);
        // Only type 0, Baihu, gets a DestroyAndDamage clip event on its skill.
        tower.effectSkill = SkillPrefab(name + "Skill", Hits[type].skill, Hits[type].skillFlies, type == 0 ? "DestroyAndDamage" : null, marks);
        tower.arrowBaiHu = SkillPrefab(name + "Arrow", Hits[type].arrow, Hits[type].arrowFlies, null, marks);
        // Type 9 is Nvm, whose arrow has a 60 box in Hits that starts disabled here.
        if (type == 9)
        {
            // NVM's attack: its clip turns the box on at "attack" and ends it when "animation" completes (Skill.Start)
            Skeleton(tower.arrowBaiHu, "animation", false);
            tower.arrowBaiHu.GetComponent<BoxCollider2D>().enabled = false;
        }
        // The particle prefab has no box and no body.
        tower.particleBaiHu = SkillPrefab(name + "Particle", 0f, false, null, marks);
        return Asset(go);
    }

    // An attack or skill: a Skill that hits through its box (if any), flies (if it does), and may have clip events.
    static GameObject SkillPrefab(string name, float box, bool flies, string clipEvent, GameObject[] marks)
    {
        GameObject go = Prefab(name);
        // The sprite name equals the prefab name, for example "JianshengAttack".
        go.AddComponent<tk2dSprite>().spriteName = name;
        Skill skill = go.AddComponent<Skill>();
        skill.explosion = marks[0];
        skill.frezze = marks[1];
        skill._burning = marks[2];
        skill.stunOb = marks[3];
        // A box of 0 means no collider at all, not a zero-sized one.
        if (box > 0f)
        {
            go.AddComponent<BoxCollider2D>().size = new Vector3(box, box, 0f);
        }
        if (flies)
        {
            // Only flying prefabs get a Rigidbody2D.
            go.AddComponent<Rigidbody2D>();
        }
        if (clipEvent != null)
        {
            go.AddComponent<AnimationEvent>();
            // The event fires at 0.3 seconds into the clip.
            go.AddComponent<Animator>().clipEvents.Add((0.3f, clipEvent));
        }
        return Asset(go);
    }

    // What a skill leaves on a monster for a moment (explosion, frost, fire, stun).
    static GameObject Mark(string name)
    {
        GameObject go = Prefab(name);
        go.AddComponent<tk2dSprite>().spriteName = name;
        return Asset(go);
    }

    // Map i: two paths across the screen, build spots between them, a prop (hiding a hero every fifth map), the ground.
    static GameObject MapPrefab(int i, GameObject healthBar, GameObject hiddenHero)
    {
        GameObject map = Prefab("Map" + (i + 1));
        // Point counts cycle through 4, 5 and 6 with i, and Path2 is one step ahead: index 2 gives
        // 6 points on Path and 4 on Path2.
        MapPath(map, "Path", 100f, 4 + i % 3);
        MapPath(map, "Path2", -200f, 4 + (i + 1) % 3);
        int builds = 4 + i % 3;
        for (int j = 0; j < builds; j++)
        {
            // Spots spread evenly from -375 to 375: with 4 of them x is -375, -125, 125, 375;
            // builds is at least 4, so builds - 1 is never zero.
            GameObject build = Make("Build" + (j + 1), map, -375f + 750f * j / (builds - 1), -40f);
            build.tag = "Build";
            // The disabled renderer keeps Host.Line from printing the spot's sprite; the spot is
            // still listed as tappable because "Build" is one of Host's screen tags.
            build.AddComponent<MeshRenderer>().enabled = false;
            build.AddComponent<tk2dSprite>().spriteName = "ui_build_spot";
        }
        GameObject prop = Make("Prop", map, -450f, -40f);
        prop.tag = "Props";
        PropMap propMap = prop.AddComponent<PropMap>();
        // Prop types cycle 0, 1, 2 with the map index, choosing sprites "prop_0" to "prop_2".
        propMap.type = i % 3;
        propMap.healthBar = healthBar;
        // Loading by path succeeds only because RegisterResources registered this prefab before
        // any scene was built.
        propMap.GoldInceament = (GameObject)Resources.Load("Effect/GoldIncrease");
        // Indices 4, 9, 14 and so on, that is Map5, Map10, Map15, hide the hero; every other map
        // gets null.
        propMap.heroesInvisible = (i + 1) % 5 == 0 ? hiddenHero : null;
        prop.AddComponent<tk2dSprite>().spriteName = "prop_" + propMap.type;
        prop.AddComponent<MeshRenderer>().bounds = new Bounds { size = new Vector3(80f, 80f, 0f) };
        prop.AddComponent<BoxCollider2D>().size = new Vector3(60f, 60f, 0f);
        Make("BG", map, 0f, 0f).tag = "BG";
        return Asset(map);
    }

    static void MapPath(GameObject map, string tag, float y, int points)
    {
        GameObject path = Make(tag, map, 0f, 0f);
        path.tag = tag;
        path.AddComponent<Paths>();
        for (int k = 0; k < points; k++)
        {
            // Points run evenly from x -520 to 520 and zigzag 60 above and below y: with 4 points
            // x is -520, -173.3, 173.3, 520 at y + 60, y - 60, y + 60, y - 60.
            Make("P" + (k + 1), path, -520f + 1040f * k / (points - 1), y + (k % 2 == 0 ? 60f : -60f));
        }
    }
}
