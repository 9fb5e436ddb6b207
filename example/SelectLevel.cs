/*
 * Builds the level map scene in code: one SelectMapController root carries the gold and gem texts,
 * the side buttons, two stage maps, and panels for level info, hero picking, missions, shop, slot
 * machine, gift and first purchase. Most buttons pass root and a method name such as "SwitchMap".
 * The shop and slot buttons pass their own panel, which carries a ShopController or
 * SlotMachineController. The controller's fields are filled here, so every object it reaches
 * through them exists once BuildSelectLevel returns.
 */
using UnityEngine;

// The level map ("SelectLevel"): SelectMapController with its maps of stages, info and hero panels,
// missions, slot machine, shop, gift and first purchase.
public partial class Host
{
    // what SlotMachineController.CheckReward pays for the slot the light stops on
    static readonly string[] SlotRewards =
    {
        "hero5", "gem1", "gold2000", "hero7", "gem10", "gold10000", "hero6", "gem5", "gold5000", "hero4", "gem2", "gold20000"
    };

    /// <summary>
    /// Order matters where one part refers to another: root and its controller come first because
    /// later buttons pass root, and the shop panel exists before the slot machine takes it as
    /// slot.Shop.
    /// </summary>
    static void BuildSelectLevel()
    {
        GameObject root = Make("SelectMapController", null, 0f, 0f);
        SelectMapController map = root.AddComponent<SelectMapController>();
        map.txtGold = Text("Gold", root, -450f, 320f, string.Empty);
        map.txtGem = Text("Gems", root, -300f, 320f, string.Empty);
        map._switchBtn = Button("Switch", root, 450f, 320f, root, "SwitchMap").AddComponent<tk2dSprite>();
        GameObject mission = Button("Mission", root, 450f, 250f, root, "OpenMission");
        map.activeMission = Sprite("activeMission", mission, 20f, 20f, "UI_mission_done").gameObject;
        Button("Slot", root, 450f, 180f, root, "OpenSlotMachine");
        Button("Shop", root, 450f, 110f, root, "OpenShop");
        UiItem("Gift", root, 450f, 40f, root, "OpenPopUpGift");
        map.btnFirstPur = Button("FirstPurchase", root, 450f, -30f, root, "OpenFirstPurchase");
        Button("Boss", root, 450f, -100f, root, "OpenBoss");
        Button("Endless", root, 450f, -170f, root, "OpenEndless");
        Button("Upgrade", root, 450f, -240f, root, "Upgrade");
        Sprite("effectSelectMap", null, 0f, 0f, "effectSelectMap");
        // Easy and hard maps are built the same way and differ only in their stage names
        // (Stage1..Stage60, HardStage1..HardStage60).
        map.MapEasy = Stages("MapEasy", "Stage", root);
        map.MapHard = Stages("MapHard", "HardStage", root);

        // the level's info: name, description, mode, heroes, ground
        GameObject info = Panel("InfoPanel", root);
        map._inforMap = info;
        map.txtNameMap = Text("MapName", info, 0f, 250f, string.Empty);
        map.txtDesMap = Text("MapDescription", info, 0f, 200f, string.Empty);
        map.txtTypeGame = Text("GameType", info, 0f, 150f, string.Empty);
        map.txtNameHero = Text("HeroName", info, 0f, 100f, string.Empty);
        map.txtNameHeroBand = Text("BannedHero", info, 0f, 50f, string.Empty);
        map.btnQuestion = Sprite("Question", info, 200f, 250f, "UI_question").gameObject;
        map._bgMap = Sprite("Ground", info, -200f, 0f, "Map_Ground_forrest");
        // One icon per stage, all hidden at first: index i holds level i + 1, so level 12 is
        // arrMapIcon[11] with sprite map_icon_12.
        map.arrMapIcon = new GameObject[60];
        for (int i = 0; i < 60; i++)
        {
            map.arrMapIcon[i] = Sprite("MapIcon" + (i + 1), info, -200f, 100f, "map_icon_" + (i + 1)).gameObject;
            map.arrMapIcon[i].SetActive(false);
        }
        map.arrHeroesIcon = new GameObject[11];
        for (int i = 0; i < 11; i++)
        {
            // arrHeroesIcon has 11 slots read in Heroes order, so Heroes must hold at least 11
            // entries or this line throws IndexOutOfRangeException.
            map.arrHeroesIcon[i] = Sprite("HeroIcon" + (i + 1), info, 100f, 100f, "UI_Battle_BigSkill__" + Heroes[i].icon).gameObject;
            map.arrHeroesIcon[i].SetActive(false);
        }
        Button("Next", info, 200f, -250f, root, "nextSelectHeroes");
        Button("Close", info, 300f, 250f, root, "closePanels");

        // picking heroes: a hero button per hero, five places for the picked ones, Play
        GameObject heroes = Panel("HeroesPanel", root);
        map._selectHeroes = heroes;
        // hero 10 does not exist: TowerLabelBuy gives 9 and 10 the same buy button
        for (int i = 0; i < Heroes.Length; i++)
        {
            // hero is declared inside the loop, so each OnClick lambda captures its own copy;
            // capturing i instead would hand every button the loop's final value.
            int hero = Heroes[i].hero;
            tk2dUIItem item = Item(Make("Hero" + hero, heroes, -300f + 60f * i, 100f), null, null);
            item.gameObject.AddComponent<tk2dSprite>().spriteName = "UI_Battle_BigSkill__" + Heroes[i].icon;
            item.OnClick += () => map.selectHeroes(hero);
        }
        // Five picked-hero places at x = -200, -100, 0, 100, 200, hidden and with an empty sprite
        // name.
        map._arrHeroesSelected = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            map._arrHeroesSelected[i] = Sprite("Selected" + (i + 1), heroes, -200f + 100f * i, -100f, string.Empty).gameObject;
            map._arrHeroesSelected[i].SetActive(false);
        }
        Button("Play", heroes, 200f, -250f, root, "PlayGame");
        Button("CloseHeroes", heroes, 300f, 250f, root, "closePanels");

        GameObject missions = Panel("MissionPanel", root);
        map._Mission = missions;
        Text("MissionTitle", missions, 0f, 250f, "Missions");
        Button("CloseMission", missions, 300f, 250f, root, "CloseMission");

        // SHOP is made before the slot machine, which opens it when gold is short
        map.SHOP = Panel("SHOP", root);
        ShopController shop = map.SHOP.AddComponent<ShopController>();
        ShopTexts(shop, map.SHOP);
        // golds and gems only label the buttons: BuyGoldN names BuyDiamonN and BuyGemN names
        // BuyStoneN on the shop panel. Each button sits 40 units above its price text from
        // ShopTexts (y 100 over 60, -100 over -140), at the same x.
        string[] golds = { "10000", "25000", "60000", "150000", "350000" };
        string[] gems = { "5", "12", "25", "60", "150" };
        for (int i = 0; i < 5; i++)
        {
            Button("BuyGold" + (i + 1), map.SHOP, -300f + 150f * i, 100f, map.SHOP, "BuyDiamon" + (i + 1))
                .AddComponent<tk2dTextMesh>().text = golds[i] + " gold";
            Button("BuyGem" + (i + 1), map.SHOP, -300f + 150f * i, -100f, map.SHOP, "BuyStone" + (i + 1))
                .AddComponent<tk2dTextMesh>().text = gems[i] + " gems";
        }
        Button("CloseShop", map.SHOP, 300f, 250f, map.SHOP, "CloseShop");

        map.SlotMachine = Panel("SlotMachine", root);
        SlotMachineController slot = map.SlotMachine.AddComponent<SlotMachineController>();
        slot.arrSlot = new Transform[12];
        for (int i = 0; i < 12; i++)
        {
            // Twelve slots 30° apart on a circle of radius 200, with x from sine and y from
            // cosine, so they run clockwise from the top: Slot1 (i = 0) is at (0, 200) and Slot4
            // (i = 3) at (200, 0). Slot i + 1 shows the sprite for SlotRewards[i], and the light
            // starts over Slot1.
            float angle = i * 30f * Mathf.Deg2Rad;
            slot.arrSlot[i] = Sprite("Slot" + (i + 1), map.SlotMachine, 200f * (float)System.Math.Sin(angle), 200f * (float)System.Math.Cos(angle), "slot_" + SlotRewards[i]).transform;
        }
        slot.slot_light = Sprite("SlotLight", map.SlotMachine, 0f, 200f, "slot_light").gameObject;
        slot.btnPlay = Button("Spin", map.SlotMachine, 0f, 0f, map.SlotMachine, "OnClickDraw");
        slot.btnPlay.AddComponent<tk2dSprite>().spriteName = "slot_spin";
        slot.btnPlay.AddComponent<BoxCollider>();
        slot.Shop = map.SHOP;
        Button("CloseSlot", map.SlotMachine, 300f, 250f, map.SlotMachine, "CloseSlotMachine");

        map.GiftPopUp = Panel("GiftPopUp", root);
        Text("GiftText", map.GiftPopUp, 0f, 100f, "Like our page for a gift");
        Button("Like", map.GiftPopUp, 0f, -100f, root, "openFanpage");
        // gift is copied to a local so the close lambda hides this popup; CloseGift passes no
        // target or method and acts only through OnClick.
        GameObject gift = map.GiftPopUp;
        UiItem("CloseGift", gift, 300f, 250f, null, null).OnClick += () => gift.SetActive(false);

        map.firstPurchase = Panel("FirstPurchasePanel", root);
        Text("FirstPurchaseText", map.firstPurchase, 0f, 100f, "First purchase: 20000 gold, 10 gems and Medusa");
        Button("GetFirstPurchase", map.firstPurchase, 0f, -100f, root, "GetFirstPurchase");
        Button("CloseFirstPurchase", map.firstPurchase, 300f, 250f, root, "CloseFirstPurchase");
    }

    // A map of 60 stages in rows of ten; each stage tells the controller when it is touched.
    static GameObject Stages(string name, string stageName, GameObject controller)
    {
        // Each stage gets a sprite, a BoxCollider, a Stage with its 1-based level, three star
        // sprites under a Stars child, and an Item naming SelectLevel on controller.
        GameObject stages = Make(name, null, 0f, 0f);
        for (int i = 0; i < 60; i++)
        {
            // The column is i % 10 and the row i / 10, giving six rows 90 units apart: stage 23 (i
            // = 22) sits at x = -400 + 160 = -240, y = 250 - 180 = 70.
            GameObject go = Make(stageName + (i + 1), stages, -400f + 80f * (i % 10), 250f - 90f * (i / 10));
            go.AddComponent<tk2dSprite>().spriteName = "UI_Button_putongguanka";
            go.AddComponent<BoxCollider>();
            Stage stage = go.AddComponent<Stage>();
            stage.level = i + 1;
            stage.Stars = Make("Stars", go, 0f, -30f);
            for (int s = 0; s < 3; s++)
            {
                Sprite("Star" + (s + 1), stage.Stars, -20f + 20f * s, 0f, "UI_star");
            }
            Item(go, controller, "SelectLevel");
        }
        return stages;
    }

    // The shop's price labels (filled when the store lists its products).
    static void ShopTexts(ShopController shop, GameObject go)
    {
        // Price texts start empty and line up under the buy buttons: gold prices at y 60 and gem
        // prices at y -140, each at x -300, -150, 0, 150, 300.
        shop.Shop = go;
        shop.txt10000Diamons = Text("Price1", go, -300f, 60f, string.Empty);
        shop.txt25000Diamons = Text("Price2", go, -150f, 60f, string.Empty);
        shop.txt60000Diamons = Text("Price3", go, 0f, 60f, string.Empty);
        shop.txt150000Diamons = Text("Price4", go, 150f, 60f, string.Empty);
        shop.txt350000Diamons = Text("Price5", go, 300f, 60f, string.Empty);
        shop.txt5Stones = Text("GemPrice1", go, -300f, -140f, string.Empty);
        shop.txt12Stones = Text("GemPrice2", go, -150f, -140f, string.Empty);
        shop.txt25Stones = Text("GemPrice3", go, 0f, -140f, string.Empty);
        shop.txt60Stones = Text("GemPrice4", go, 150f, -140f, string.Empty);
        shop.txt150Stones = Text("GemPrice5", go, 300f, -140f, string.Empty);
    }
}
