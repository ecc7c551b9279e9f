// The host's part: builds the two scenes as Unity would load them, runs frames, reads taps and prints the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MintAnimation;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Tooltip texts gathered during Run, each text kept once; Screen prints and then empties the
    /// list, so every screen shows only the toasts raised since the one before.
    /// </summary>
    static readonly List<string> toasts = new List<string>();

    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        Start();
        Console.WriteLine(Screen());
        string line;
        while ((line = Console.ReadLine()) != null) Console.WriteLine("> " + line + "\n" + Input(line));
    }

    /// Carries out one typed line (tap NAME, cup N, wait S), runs three seconds of game time and returns the screen.
    public static string Input(string line)
    {
        // The line splits at the first space only, so a name after tap may contain spaces; an
        // unknown verb does nothing except the run below.
        string[] words = line.Trim().Split(' ', 2);
        if (words[0] == "tap") Tap(words[1]);
        else if (words[0] == "cup") Cup(int.Parse(words[1]));
        else if (words[0] == "wait") Run(float.Parse(words[1]));
        // The three-second run follows every command, wait included, so wait 2 advances five
        // seconds of game time.
        Run(3);
        return Screen();
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    static Button Wired(GameObject parent, string name, Action click)
    {
        var button = Child(parent, name).AddComponent<Button>();
        button.onClick.AddListener(() => click());
        return button;
    }

    /// Registers the scenes, loads the first and runs frames until playMain has laid out its cups.
    public static void Start()
    {
        Engine.Scenes["Loading"] = () =>
        {
            var canvas = new GameObject("Canvas");
            canvas.AddComponent<LoadingScene>().progressValue = Child(canvas, "progressValue").AddComponent<Slider>();
        };
        // Builds the objects that Cups, Screen and Tap find by name: container with the topParent
        // and bottomParent rows, the settings group and the buttons wired to PlayCtr.
        Engine.Scenes["playMain"] = () =>
        {
            new GameObject("CoreManager").AddComponent<CoreManager>();
            var canvas = new GameObject("Canvas");
            var container = Child(canvas, "container");
            foreach (string name in new[] { "topParent", "bottomParent" })
            {
                var parent = Child(container, name);
                parent.AddComponent<LayoutGroup>();
                parent.AddComponent<ContentSizeFitter>();
            }
            Child(canvas, "numberParent");
            var setting = Child(canvas, "setting");
            var recession = Child(canvas, "recession_button");
            var ctr = canvas.AddComponent<PlayCtr>();
            Wired(recession, "recession_button", ctr.RecessionButtonFun);
            ctr.recessionNum_Text = Child(Child(recession, "num"), "recessionNum_Text").AddComponent<Text>();
            ctr.recessionAddTooltipView = Child(recession, "recessionAddTooltipView");
            // The animation components sit on the jump and add-cup buttons; Screen reports a
            // button as animating while its component is enabled.
            ctr.jump_but = Wired(canvas, "jump_button", ctr.JumpLevelButtonFunc).gameObject.AddComponent<MintAnimationComponent>();
            ctr.addCup_but = Wired(canvas, "addCup_button", ctr.AddNullCupFunc).gameObject.AddComponent<MintAnimationComponent>();
            Wired(canvas, "restart_button", ctr.ReStartButtonFunc);
            ctr.levelid_text = Child(canvas, "levelid_text").AddComponent<Text>();
            ctr.money_text = Child(canvas, "money_text").AddComponent<Text>();
            ctr.setting_But = Child(setting, "setting_But").AddComponent<Button>();
            ctr.close_But = Child(setting, "close_But").AddComponent<Button>();
            ctr.audio_T = Child(setting, "audio_T").AddComponent<Toggle>();
            ctr.shark_T = Child(setting, "shark_T").AddComponent<Toggle>();
        };
        // Loading is built at once, but PlayCtr is added only in playMain, so the loop after this
        // keeps running frames, with no limit, until that scene has loaded.
        Engine.LoadScene("Loading");
        while (PlayCtr.Ins == null) Engine.Frame();
        Run(1);
    }

    public static void Run(float seconds)
    {
        // Steps are 1/60 s, so wait 0.5 runs about 30 frames; the float sum may add one extra
        // frame.
        for (float t = 0; t < seconds; t += 1 / 60f)
        {
            Engine.Frame();
            // Tooltips are sampled every frame because each one destroys itself 1.5 s after it
            // appears, long before a three-second run ends.
            foreach (Tooltip tip in All<Tooltip>().Where(tip => !toasts.Contains(tip.text.text))) toasts.Add(tip.text.text);
        }
    }

    /// <summary>
    /// Only the active object named Canvas is searched, so objects outside it, such as CoreManager,
    /// are never found; the results may include inactive objects.
    /// </summary>
    static IEnumerable<T> All<T>() where T : Component =>
        GameObject.Find("Canvas").GetComponentsInChildren<T>();

    public static List<Cup> Cups()
    {
        Transform container = PlayCtr.Ins.transform.Find("container");
        // The topParent children come first, then the bottomParent children, each in child order;
        // list index i is cup serial i+1.
        return new[] { "topParent", "bottomParent" }.SelectMany(p => Enumerable.Range(0, container.Find(p).childCount)
            .Select(i => container.Find(p).GetChild(i).GetComponent<Cup>())).ToList();
    }

    /// <summary>
    /// The serial is 1-based: cup 1 is the first child of topParent.
    /// </summary>
    public static void Cup(int serial) => Cups()[serial - 1].GetComponent<Button>().onClick.Invoke();

    public static void Tap(string name)
    {
        // The first active object with that name, in depth-first canvas order, that holds a Button
        // or a Toggle wins; a Toggle is flipped instead of clicked.
        foreach (Component c in All<Component>().Where(c => c.gameObject.name == name && c.gameObject.activeInHierarchy))
        {
            if (c is Button button) { button.onClick.Invoke(); return; }
            if (c is Toggle toggle) { toggle.isOn = !toggle.isOn; return; }
        }
        Console.WriteLine("no button " + name);
    }

    /// Each cup's visible colours top to bottom ('.' for an empty slot), panels, toasts and the rest.
    public static string Screen()
    {
        // Maps each parsed config colour back to its key, so a water Image's colour prints as that
        // key; two keys with the same colour string would make ToDictionary throw.
        var ids = ColorTool.ColorConfig.ToDictionary(p => { ColorUtility.TryParseHtmlString(p.Value, out Color c); return c; }, p => p.Key);
        PlayCtr ctr = PlayCtr.Ins;
        var s = new StringBuilder($"{ctr.levelid_text.text}  money {ctr.money_text.text}  undo {(ctr.recessionNum_Text.gameObject.activeInHierarchy ? ctr.recessionNum_Text.text : "video")}\n");
        int serial = 1;
        foreach (Cup cup in Cups())
        {
            // i=1 reads water4 and i=4 reads water1, so water4 prints first as the top slot; an
            // inactive bar prints as '.'.
            var bars = Enumerable.Range(1, 4).Select(i => cup.transform.Find("RotDot/waterParent/water" + (5 - i)).gameObject)
                .Select(w => w.activeSelf ? ids[w.GetComponent<Image>().color].ToString() : ".");
            s.AppendLine($"cup {serial++}: {string.Join(" ", bars)}{(cup.cupEnum == CupEnum.Idle ? "" : "  " + cup.cupEnum)}");
        }
        // Each active panel lists its button names, then its non-empty texts after a bar.
        foreach (BaseUI panel in All<BaseUI>().Where(p => p.gameObject.activeInHierarchy))
            s.AppendLine($"panel {panel.GetType().Name}: {string.Join(" ", panel.gameObject.GetComponentsInChildren<Button>().Select(b => b.gameObject.name))}"
                + $" | {string.Join(" | ", panel.gameObject.GetComponentsInChildren<Text>().Select(t => t.text).Where(t => !string.IsNullOrEmpty(t)))}");
        foreach (string toast in toasts) s.AppendLine("toast: " + toast);
        toasts.Clear();
        if (ctr.jump_but.enabled || ctr.addCup_but.enabled) s.AppendLine($"animating: {(ctr.jump_but.enabled ? "jump_button " : "")}{(ctr.addCup_but.enabled ? "addCup_button" : "")}");
        // The settings group counts as open when close_But is itself active, whatever the state of
        // its parents.
        s.Append($"settings {(ctr.close_But.gameObject.activeSelf ? "open" : "closed")}  audio_T {(ctr.audio_T.isOn ? "on" : "off")}  shark_T {(ctr.shark_T.isOn ? "on" : "off")}");
        return s.ToString();
    }
}
