// The engine's player: starts the game from its logo scene and carries out the console's commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using ELNOVO.Global;
using HedgehogTeam.EasyTouch;
using SP.Popup;
using SP.Slide;

public static class Player
{
    /// <summary>Game time that runs on after each command.</summary>
    public const float AFTER_COMMAND = 0.5f;

    /// <summary>Loads the logo scene and runs until the game scene is up and settled.</summary>
    public static void Start()
    {
        Engine.Reset();
        Scenes.Register();
        Engine.LoadScene(DEFINE.SCENE_NAME[(int)DEFINE.SCENE.FIRST]);
        while (Engine.ActiveScene != DEFINE.SCENE_NAME[(int)DEFINE.SCENE.GAME] && !Engine.Quit)
            Engine.Frame();
        Engine.Run(AFTER_COMMAND);
    }

    /// <summary>Carries out one command line; false once the game has ended or was told to quit.</summary>
    public static bool Do(string line)
    {
        var words = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return !Engine.Quit;
        switch (words[0])
        {
            case "quit": return false;
            case "tap" when words.Length >= 3: Tap(words[1], words[2], words.Length > 3 ? words[3] : null); break;
            case "swipe" when words.Length == 3: EasyTouch.Swipe(Number(words[1]), Number(words[2])); break;
            case "back": Engine.PressKey(KeyCode.Escape); break;
            case "wait" when words.Length == 2: Engine.Run(Number(words[1])); break;
            case "show": Show(); return true;
            default:
                Console.WriteLine("commands: tap TYPE METHOD [ARG] | swipe PIXELS SECONDS | back | wait SECONDS | show | quit");
                return true;
        }
        Engine.Run(AFTER_COMMAND);
        return !Engine.Quit;
    }

    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    /// <summary>What a button does: calls that public method on the active script of that type.</summary>
    static void Tap(string typeName, string methodName, string arg)
    {
        var type = typeof(PopupMgr).Assembly.GetTypes().FirstOrDefault(t => t.Name == typeName);
        var target = type == null ? null : Engine.Components(type).FirstOrDefault();
        int given = arg == null ? 0 : 1;
        var method = type == null ? null : type.GetMethods().FirstOrDefault(m => m.Name == methodName
            && m.GetParameters().Count(p => !p.IsOptional) <= given && given <= m.GetParameters().Length);
        if (target == null || method == null)
        {
            Console.WriteLine("no active " + typeName + " with a public " + methodName + (arg == null ? "()" : "(arg)"));
            return;
        }
        var args = method.GetParameters().Select(p => p.DefaultValue).ToArray();
        if (arg != null)
        {
            var p = method.GetParameters()[0].ParameterType;
            object value;
            int index;
            if (p == typeof(GameObject)) value = GameObject.Find(arg);
            else if (typeof(Component).IsAssignableFrom(p))
                value = int.TryParse(arg, out index) ? Engine.Components(p).ElementAtOrDefault(index) : Engine.Components(p).FirstOrDefault(c => c.name == arg);
            else if (p.IsEnum) value = Enum.Parse(p, arg);
            else value = Convert.ChangeType(arg, p, CultureInfo.InvariantCulture);
            if (value == null) { Console.WriteLine("no active " + p.Name + " " + arg); return; }
            args[0] = value;
        }
        try { method.Invoke(target, args); }
        catch (TargetInvocationException e) { Engine.Report(e); }
    }

    /// <summary>Prints the texts on screen, the open popup and the open slide.</summary>
    static void Show()
    {
        foreach (Text t in Engine.Components(typeof(Text)))
            if (t.text != "") Console.WriteLine("  " + t.transform.parent.gameObject.name + "/" + t.name + ": " + t.text);
        Console.WriteLine("  popup: " + (GLOBAL.bPopupShow ? PopupMgr.Inst.curIdx.ToString() : "none"));
        Console.WriteLine("  slide: " + (GLOBAL.bSlideShow ? SlideMgr.Inst.curIdx.ToString() : "none"));
    }
}
