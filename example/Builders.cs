/*
 * Builds, from code alone, the objects of the loading, menu and upgrade screens and the prefabs
 * that scripts fetch by Resources path, all through a small set of static helpers. Every builder
 * starts from Make, which names an object and places it under an optional parent, then adds tk2d,
 * Spine or game components and links their fields to one another. Prefabs are created inactive by
 * Prefab and switched on by Asset only after they are registered, so their scripts wake in copies
 * and not in the prefab itself.
 */
using UnityEngine;

// The small screens ("Loading", "Menu", "Upgrade"), the prefabs that scripts load through Resources,
// and the helpers that every builder uses. Art is missing: sprites are only their names.
public partial class Host
{
    #region Helpers

    static GameObject Make(string name, GameObject parent, float x, float y)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            // The parent is set before the position, so x and y below are offsets from the parent;
            // with a null parent the object sits at the root and they are world coordinates.
            go.transform.parent = parent.transform;
        }
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go;
    }

    static tk2dSprite Sprite(string name, GameObject parent, float x, float y, string sprite)
    {
        tk2dSprite s = Make(name, parent, x, y).AddComponent<tk2dSprite>();
        s.spriteName = sprite;
        return s;
    }

    static tk2dTextMesh Text(string name, GameObject parent, float x, float y, string text)
    {
        tk2dTextMesh t = Make(name, parent, x, y).AddComponent<tk2dTextMesh>();
        t.text = text;
        return t;
    }

    // A tk2d button: touched, it sends method to target.
    static GameObject Button(string name, GameObject parent, float x, float y, GameObject target, string method)
    {
        GameObject go = Make(name, parent, x, y);
        tk2dButton button = go.AddComponent<tk2dButton>();
        button.targetObject = target;
        button.messageName = method;
        return go;
    }

    // A tk2d UI item: touched, it sends method with itself to target.
    static tk2dUIItem UiItem(string name, GameObject parent, float x, float y, GameObject target, string method)
    {
        return Item(Make(name, parent, x, y), target, method);
    }

    /// <summary>
    /// Attaches the touch handler to an object that already exists rather than creating one; UiItem
    /// is Make followed by this.
    /// </summary>
    static tk2dUIItem Item(GameObject go, GameObject target, string method)
    {
        tk2dUIItem item = go.AddComponent<tk2dUIItem>();
        item.sendMessageTarget = target;
        item.SendMessageOnClickMethodName = method;
        return item;
    }

    /// <summary>
    /// Children built under a panel are hidden with it, because Host.Screen lists only objects that
    /// are active in the hierarchy.
    /// </summary>
    static GameObject Panel(string name, GameObject parent)
    {
        GameObject go = Make(name, parent, 0f, 0f);
        go.SetActive(false);
        return go;
    }

    // A prefab is built inactive, so that nothing on it wakes, then made an asset (see Asset).
    static GameObject Prefab(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    // Takes the prefab out of the scene (under a Resources path when one is given); its copies start active.
    static GameObject Asset(GameObject go, string path = null)
    {
        // Without a path the prefab is reachable only through the returned object; with a path it
        // can also be loaded by name, as MapPrefab does with "Effect/GoldIncrease", so
        // RegisterResources must run before GamePlay is built.
        if (path == null)
        {
            Engine.MakeAsset(go);
        }
        else
        {
            Engine.RegisterPrefab(path, go);
        }
        go.SetActive(true);
        return go;
    }

    static SkeletonAnimation Skeleton(GameObject go, string animation, bool loop)
    {
        SkeletonAnimation skeleton = go.AddComponent<SkeletonAnimation>();
        skeleton.loop = loop;
        skeleton.AnimationName = animation;
        return skeleton;
    }

    #endregion

    #region Resources

    // "Monster/<id>" for every monster of Data/monsters, "Effect/GoldIncrease" and "Effect/iconUpgrade".
    static void RegisterResources()
    {
        // Row 0 is a header, so the loop starts at 1; the text is split on '\n', so a file ending
        // in a newline leaves an empty last row, whose empty id is skipped below.
        string[] rows = ((TextAsset)Resources.Load("Data/monsters")).text.Split('\n');
        for (int i = 1; i < rows.Length; i++)
        {
            // The id is the first comma-separated field, trimmed of surrounding whitespace.
            string id = rows[i].Split(',')[0].Trim();
            if (id == string.Empty)
            {
                continue;
            }
            // For a row starting "3," this builds "Monster3" with sprite "monster_3", registered
            // under "Monster/3".
            GameObject monster = Prefab("Monster" + id);
            monster.tag = "Enemy";
            monster.AddComponent<Enemy>();
            monster.AddComponent<BoxCollider2D>().size = new Vector3(40f, 40f, 0f);
            monster.AddComponent<tk2dSprite>().spriteName = "monster_" + id;
            Asset(monster, "Monster/" + id);
        }

        GameObject gold = Prefab("GoldIncrease");
        // The text mesh is added to the same object and handed to GoldIncreament as its label.
        gold.AddComponent<GoldIncreament>().goldLabel = gold.AddComponent<tk2dTextMesh>();
        // Queues a clip event named DesTroyThis at time 1 on each copy's Animator.
        gold.AddComponent<Animator>().clipEvents.Add((1f, "DesTroyThis"));
        Asset(gold, "Effect/GoldIncrease");

        GameObject icon = Prefab("iconUpgrade");
        icon.AddComponent<tk2dSprite>().spriteName = "ui_upgrade_icon";
        Asset(icon, "Effect/iconUpgrade");
    }

    #endregion

    #region Screens

    static void BuildLoading()
    {
        // The object tagged "Save" holds SaveLocalGame and AdsController; it is made only when no
        // such object exists, so building Loading again while one survives adds no second copy.
        if (GameObject.FindGameObjectWithTag("Save") == null)
        {
            GameObject save = Make("Save", null, 0f, 0f);
            save.tag = "Save";
            save.AddComponent<SaveLocalGame>();
            save.AddComponent<AdsController>();
        }
        GameObject loading = Make("Loading", null, 0f, 0f);
        LoadingScene scene = loading.AddComponent<LoadingScene>();
        scene._bar = Make("LoadingBar", loading, 0f, -200f).AddComponent<tk2dClippedSprite>();
        scene._bar.spriteName = "loading_bar";
        // A ClipRect x of -1 is an empty bar: Host.Line prints (x + 1) * 100 as a percentage, so
        // -1 reads 0% and 0 reads 100%.
        scene._bar.ClipRect = new Rect(-1f, 0f, 1f, 1f);
    }

    static void BuildMenu()
    {
        GameObject menu = Make("Menu", null, 0f, 0f);
        // The "Touch to start" text is handed to MenuController as touchTxt; the logo is a
        // separate root object playing "run 1" once, without looping.
        menu.AddComponent<MenuController>().touchTxt = Text("TouchToStart", menu, 0f, -250f, "Touch to start").gameObject;
        GameObject logo = Make("Logo", null, 0f, 100f);
        logo.AddComponent<MenuLogo>();
        Skeleton(logo, "run 1", false);
    }

    static void BuildUpgrade()
    {
        GameObject manager = Make("Manager", null, 0f, 0f);
        manager.tag = "Manager";
        UpgradeManager upgrade = manager.AddComponent<UpgradeManager>();
        // The stat texts start empty and stack down the right side from y 200 to y 0 in steps of
        // 50.
        upgrade.txtName = Text("HeroName", manager, 200f, 200f, string.Empty);
        upgrade.txtLevel = Text("HeroLevel", manager, 200f, 150f, string.Empty);
        upgrade.txtAttack = Text("Attack", manager, 200f, 100f, string.Empty);
        upgrade.txtSpeed = Text("Speed", manager, 200f, 50f, string.Empty);
        upgrade.txtRange = Text("Range", manager, 200f, 0f, string.Empty);
        GameObject figure = Make("HeroFigure", manager, -200f, 0f);
        Skeleton(figure, "Dung im", true);
        // A 3D BoxCollider, where most touch targets here use BoxCollider2D; Host.Touchable checks
        // both kinds.
        figure.AddComponent<BoxCollider>();
        upgrade.hero = figure.AddComponent<TouchHeroesUpgrade>();
        // All four buttons send their messages to the manager object, which carries
        // UpgradeManager.
        Button("Prev", manager, -400f, 0f, manager, "PrevHero");
        Button("Next", manager, 0f, 0f, manager, "NextHero");
        Button("BuyMax", manager, 150f, -200f, manager, "BuyMax");
        Button("BuyHero", manager, 300f, -200f, manager, "BuyHero");
        // the store's listeners live on a ShopController, as on the level map
        GameObject shop = Make("Shop", null, 0f, 0f);
        ShopTexts(shop.AddComponent<ShopController>(), shop);
    }

    #endregion
}
