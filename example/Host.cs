/*
 * Drives the game from typed lines: the constructor resets Engine, links scene names to the
 * builders of this partial class, registers the Resources prefabs and opens Loading. Do parses one
 * command, applies it as a touch, a dialog answer, a key press or a stretch of time, steps one
 * more frame when the scene changed, and returns Screen. Screen walks the scene objects, drops
 * hidden, off-screen, skill and nested ones, and prints a line for each of the rest, with monsters
 * tallied and locked stages only counted. Errors already printed are remembered between calls and
 * not printed again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

// Plays Unity's part for the game: builds each screen's objects (the builders are in the other files of this
// partial class), turns typed lines into touches, keys and frames, and prints what the screen shows.
public partial class Host
{
    /// <summary>
    /// Seconds run after each tap, passed by Do to Engine.Run.
    /// </summary>
    public const float TapTime = 0.1f;
    /// <summary>
    /// Objects with these tags are marked tappable even without a button component.
    /// </summary>
    static readonly string[] ScreenTags = { "Build", "Tower", "Props", "Enemy", "BG" };
    /// <summary>
    /// Index of the next Engine.Errors entry to print; it only grows, so each error is printed by
    /// one Screen call.
    /// </summary>
    int shownErrors;

    // A fresh start of the program: the world is cleared, progress is read from saveFolder, the game opens at "Loading".
    public Host(string saveFolder)
    {
        // Reset comes first, so nothing from an earlier Host survives into this one.
        Engine.Reset();
        ES2.saveFolder = saveFolder;
        Engine.Scenes["Loading"] = BuildLoading;
        Engine.Scenes["Menu"] = BuildMenu;
        Engine.Scenes["SelectLevel"] = BuildSelectLevel;
        Engine.Scenes["GamePlay"] = BuildGamePlay;
        Engine.Scenes["Upgrade"] = BuildUpgrade;
        // Resources are registered before the first scene starts, because the GamePlay builder
        // loads "Effect/GoldIncrease" by path.
        RegisterResources();
        Engine.Start("Loading");
    }

    // Runs one typed line and returns the screen it leaves (or one line saying what was wrong).
    public string Do(string line)
    {
        // At most two parts, so a name with spaces stays whole in the argument; an empty line has
        // no words and acts as show.
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        // Only the command is lowercased; the argument keeps its case, so object names must match
        // exactly.
        string command = words.Length > 0 ? words[0].ToLowerInvariant() : "show";
        string argument = words.Length > 1 ? words[1].Trim() : null;
        // Remembered so that a scene change caused by this command can be detected afterwards.
        string scene = Engine.CurrentScene;
        switch (command)
        {
            case "tap":
                if (argument == null)
                {
                    // A bare tap passes null to EasyTouch, a touch on empty space.
                    EasyTouch.Touch(null);
                }
                else if (AndroidDialog.Current != null && (argument == "YES" || argument == "NO"))
                {
                    // Only upper-case YES or NO reach a dialog, and only while one is open;
                    // otherwise they are looked up as object names.
                    AndroidDialog.Current.Answer(argument == "YES" ? AndroidDialogResult.YES : AndroidDialogResult.NO);
                }
                else
                {
                    GameObject go = FindTouchable(argument);
                    if (go == null)
                    {
                        return "nothing to tap named " + argument + "\n";
                    }
                    // Both input paths get the tap: OnMouseDown by message for scripts that use
                    // it, then EasyTouch for its listeners.
                    go.SendMessage("OnMouseDown");
                    EasyTouch.Touch(go);
                }
                // a finger's tap lasts a few frames, so what it opened is ready for the next one
                Engine.Run(TapTime);
                break;
            case "key":
                if (argument == null || argument.ToLowerInvariant() != "escape")
                {
                    return "only key escape is known\n";
                }
                Engine.PressKey(KeyCode.Escape);
                // A key press gets a single frame, not TapTime.
                Frame();
                break;
            case "wait":
                float seconds;
                // The invariant culture makes "2.5" parse the same in every locale.
                if (argument == null || !float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                {
                    return "wait SECONDS, e.g. wait 2.5\n";
                }
                Engine.Run(seconds);
                break;
            case "show":
                break;
            default:
                return "commands: tap [NAME], tap YES, tap NO, key escape, wait SECONDS, show\n";
        }
        // A quit request ends the output before any extra frame or screen.
        if (Engine.QuitRequested)
        {
            return "== quit ==\n";
        }
        if (Engine.CurrentScene != scene)
        {
            // a screen that has just loaded is shown after its first frame, as Unity draws it
            Frame();
        }
        return Screen();
    }

    // The screen's name, then one line per object that shows something: [tappable], =text, :sprite, ~animation.
    public string Screen()
    {
        StringBuilder screen = new StringBuilder("== " + Engine.CurrentScene + " ==\n");
        // Stages that cannot be touched are counted here rather than listed one by one.
        int locked = 0;
        List<string> monsters = new List<string>();
        foreach (GameObject go in Engine.SceneObjects)
        {
            // Skills are never listed, nor objects nested in a tower, monster or stage, because
            // TowerLine, Marks and the stage's star count already describe those children.
            if (!go.activeInHierarchy || !OnScreen(go) || go.GetComponent<Skill>() != null
                || Inside<Tower>(go) || Inside<Enemy>(go) || Inside<Stage>(go))
            {
                continue;
            }
            if (go.GetComponent<Enemy>() != null)
            {
                monsters.Add(Name(go) + Marks(go));
            }
            else if (go.GetComponent<Stage>() != null && !Touchable(go))
            {
                locked++;
            }
            else
            {
                string line = Line(go);
                if (line != null)
                {
                    screen.Append(line).Append('\n');
                }
            }
        }
        if (locked > 0)
        {
            screen.Append("locked stages: " + locked + "\n");
        }
        if (Engine.CurrentScene == "GamePlay")
        {
            // Listed only in GamePlay: three "Monster1" and one "Monster2" give "monsters: 4
            // (Monster1 x3, Monster2 x1)"; a marked monster such as "Monster1+Frezze" is tallied
            // apart.
            screen.Append("monsters: " + monsters.Count + Tally(monsters) + "\n");
        }
        foreach (string dialog in NativeDialogs.Shown)
        {
            screen.Append("dialog: " + dialog + "\n");
        }
        // Cleared once printed, so each dialog appears on one screen only.
        NativeDialogs.Shown.Clear();
        if (AudioController.Music != null)
        {
            screen.Append("music: " + AudioController.Music + "\n");
        }
        for (; shownErrors < Engine.Errors.Count; shownErrors++)
        {
            // Only the first line of each error is printed.
            screen.Append("error: " + Engine.Errors[shownErrors].Split('\n')[0].Trim() + "\n");
        }
        return screen.ToString();
    }

    static void Frame()
    {
        // No frame is stepped after a quit request.
        if (!Engine.QuitRequested)
        {
            Engine.Step(Engine.FrameStep);
        }
    }

    static string Line(GameObject go)
    {
        Tower tower = go.GetComponent<Tower>();
        if (tower != null)
        {
            // Towers get their own line format, and nothing below is added for them.
            return TowerLine(go, tower);
        }
        Stage stage = go.GetComponent<Stage>();
        if (stage != null)
        {
            int stars = ActiveChildren(stage.Stars);
            // A stage with two active stars prints its name in brackets followed by "**".
            return "[" + go.name + "]" + (stars > 0 ? " " + new string('*', stars) : string.Empty);
        }
        StringBuilder parts = new StringBuilder();
        tk2dTextMesh text = go.GetComponent<tk2dTextMesh>();
        if (text != null && !string.IsNullOrEmpty(text.text))
        {
            parts.Append("=" + text.text.Replace('\n', ' '));
        }
        tk2dBaseSprite sprite = go.GetComponent<tk2dBaseSprite>();
        MeshRenderer renderer = go.GetComponent<MeshRenderer>();
        // A sprite is shown only if it has a name and either no renderer or an enabled one; build
        // spots fail this because their renderer is disabled.
        if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName) && (renderer == null || renderer.enabled))
        {
            parts.Append(":" + sprite.spriteName);
            tk2dClippedSprite clipped = sprite as tk2dClippedSprite;
            if (clipped != null)
            {
                // ClipRect.x runs from -1, empty, to 0, full: an x of -0.25 prints 75%.
                parts.Append(" " + Mathf.RoundToInt((clipped.ClipRect.x + 1f) * 100f) + "%");
            }
        }
        SkeletonAnimation skeleton = go.GetComponent<SkeletonAnimation>();
        if (skeleton != null && skeleton.AnimationName != null)
        {
            parts.Append("~" + skeleton.AnimationName);
        }
        Animator animator = go.GetComponent<Animator>();
        if (animator != null)
        {
            foreach (KeyValuePair<string, int> value in animator.integers)
            {
                parts.Append(" " + value.Key + "=" + value.Value);
            }
        }
        PropMap prop = go.GetComponent<PropMap>();
        if (prop != null)
        {
            parts.Append(" hp=" + Mathf.RoundToInt(prop.health));
        }
        if (go.CompareTag("MainTower"))
        {
            // The main tower's hp comes from GamePlayManager, found by object name.
            GameObject manager = GameObject.Find("GamePlayManager");
            if (manager != null)
            {
                parts.Append(" hp=" + manager.GetComponent<GamePlayManager>().health);
            }
        }
        bool tappable = Tappable(go);
        // Objects with nothing to show that cannot be tapped are skipped.
        if (parts.Length == 0 && !tappable)
        {
            return null;
        }
        // Tappable names are bracketed, for example "[Next]"; others stand bare, as in "Gold=120".
        return (tappable ? "[" + Name(go) + "]" : Name(go)) + parts;
    }

    static string TowerLine(GameObject go, Tower tower)
    {
        string line = "[" + Name(go) + "] skin" + (tower.currentSkin + 1);
        foreach (Transform child in go.transform)
        {
            SkeletonAnimation skeleton = child.GetComponent<SkeletonAnimation>();
            if (skeleton != null && child.gameObject.activeSelf && skeleton.AnimationName != null)
            {
                line += " ~" + skeleton.AnimationName;
            }
            // StartsWith also matches a copy named "iconUpgrade(Clone)".
            if (child.gameObject.name.StartsWith("iconUpgrade") && child.gameObject.activeSelf)
            {
                line += " (can upgrade)";
            }
        }
        return line;
    }

    // What skills left on a monster (Skill.cs parents its explosion, frost, fire and stun marks to it): "+Frezze".
    static string Marks(GameObject monster)
    {
        string marks = string.Empty;
        foreach (Transform child in monster.transform)
        {
            if (child.gameObject.activeSelf)
            {
                marks += "+" + Name(child.gameObject);
            }
        }
        return marks;
    }

    static string Tally(List<string> names)
    {
        if (names.Count == 0)
        {
            return string.Empty;
        }
        // A sorted dictionary keeps the tally in name order, so the same monsters always print the
        // same way.
        SortedDictionary<string, int> counts = new SortedDictionary<string, int>();
        foreach (string name in names)
        {
            counts[name] = counts.ContainsKey(name) ? counts[name] + 1 : 1;
        }
        List<string> parts = new List<string>();
        foreach (KeyValuePair<string, int> count in counts)
        {
            parts.Add(count.Key + " x" + count.Value);
        }
        return " (" + string.Join(", ", parts) + ")";
    }

    // The first active object of that name (a copy's "(Clone)" may be left out) that a finger can reach;
    // on a build spot, the hero standing there is in front and takes the touch.
    static GameObject FindTouchable(string name)
    {
        foreach (GameObject go in Engine.SceneObjects)
        {
            if (go.activeInHierarchy && (go.name == name || Name(go) == name) && Touchable(go))
            {
                // The ?: applies last: on a build spot the nearby hero is returned if there is
                // one, otherwise the spot itself.
                return go.CompareTag("Build") ? HeroOn(go) ?? go : go;
            }
        }
        return null;
    }

    // TowerManager builds a hero 20 to 30 below the spot's centre.
    static GameObject HeroOn(GameObject spot)
    {
        foreach (GameObject go in Engine.SceneObjects)
        {
            // The first tower closer than 40 to the spot wins; a distance of exactly 40 does not
            // count.
            if (go.activeInHierarchy && go.CompareTag("Tower") && Vector3.Distance(go.transform.position, spot.transform.position) < 40f)
            {
                return go;
            }
        }
        return null;
    }

    // On screen and, where it has a collider, with the collider enabled.
    static bool Touchable(GameObject go)
    {
        BoxCollider box = go.GetComponent<BoxCollider>();
        BoxCollider2D box2D = go.GetComponent<BoxCollider2D>();
        // An object with no collider of either kind counts as touchable as long as it is on
        // screen.
        return OnScreen(go) && (box == null || box.enabled) && (box2D == null || box2D.enabled);
    }

    static bool Tappable(GameObject go)
    {
        if (go.GetComponent<tk2dButton>() != null || go.GetComponent<tk2dUIItem>() != null
            || go.GetComponent<TouchHeroesUpgrade>() != null)
        {
            // Button-like objects are tappable only while touchable; tagged objects below are
            // tappable by tag alone, whatever their collider.
            return Touchable(go);
        }
        return Array.IndexOf(ScreenTags, go.tag) >= 0;
    }

    // The scripts hide things by moving them off the screen (x -800...800, y -600...600).
    static bool OnScreen(GameObject go)
    {
        Vector3 p = go.transform.position;
        // The limits are inclusive: x 800 is on screen, while the start icons at -821 are not.
        return Math.Abs(p.x) <= 800f && Math.Abs(p.y) <= 600f;
    }

    static bool Inside<T>(GameObject go)
    {
        // The walk starts at the parent, so a monster is not inside itself; only its children,
        // such as its marks, are Inside<Enemy>.
        for (Transform t = go.transform.parent; t != null; t = t.parent)
        {
            if (t.GetComponent<T>() != null)
            {
                return true;
            }
        }
        return false;
    }

    static int ActiveChildren(GameObject go)
    {
        int count = 0;
        foreach (Transform child in go.transform)
        {
            // activeSelf counts a child by its own flag, even if the parent itself is inactive.
            if (child.gameObject.activeSelf)
            {
                count++;
            }
        }
        return count;
    }

    static string Name(GameObject go)
    {
        // Every "(Clone)" is removed, so "Monster3(Clone)" prints as "Monster3".
        return go.name.Replace("(Clone)", string.Empty);
    }
}
