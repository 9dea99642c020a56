// The start: does the engine's part for the game's scripts. It builds a scene's objects as its scene
// file would, calls Awake and Start, runs the frames (Update, timed invokes) and swaps the scene at the
// end of a frame that loads one. Commands from standard input: a script method's name taps it,
// "wait SECONDS" lets time pass, "key S" presses a key, "show" prints what is on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    // 1/64 s a frame, which float time adds up exactly.
    private const float Frame = 1f / 64;

    private static List<MonoBehaviour> Scripts =>
        GameObject.scene.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

    static void Main()
    {
        Load("MenuNew");
        for (string line; (line = Console.ReadLine()) != null;)
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                // As in the engine, an error is logged and the game goes on.
                Console.WriteLine(e);
            }
        }
    }

    public static void Run(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        if (words[0] == "show")
        {
            Console.WriteLine("scene " + SceneManager.GetActiveScene().name + ", cash " + GameManager.GetAvailableCash() +
                ", on screen: " + string.Join(", ", GameObject.scene.Where(o => o.activeInHierarchy)
                    .Select(o => o.GetComponent<Text>() is Text t ? o.name + " \"" + t.text + "\"" : o.name)));
            return;
        }
        if (words[0] == "wait")
        {
            for (int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Frame); frames > 0; frames--)
                Step();
            return;
        }
        if (words[0] == "key")
            Input.pressed = Enum.Parse<KeyCode>(words[1]);
        else
        {
            // A tap reaches a public method; the focus change is the engine's own message.
            MonoBehaviour script = Enumerable.Reverse(Scripts)
                .FirstOrDefault(s => s.Method(words[0]) is MethodInfo m && (m.IsPublic || m.Name == "OnApplicationFocus"));
            if (script == null)
            {
                Console.WriteLine("Nothing to tap: " + words[0]);
                return;
            }
            script.Call(words[0]);
        }
        Step();
        Input.pressed = null;
    }

    private static void Step()
    {
        Time.time += Frame * Time.timeScale;
        foreach (MonoBehaviour script in Scripts)
            if (script.gameObject.activeInHierarchy)
                script.Call("Update");
        MonoBehaviour.RunDueInvokes();
        if (SceneManager.loading != null)
            Load(SceneManager.loading);
    }

    public static void Load(string scene)
    {
        GameObject.scene.Clear();
        MonoBehaviour.invokes.Clear();
        SceneManager.active = scene;
        SceneManager.loading = null;
        if (scene == "MenuNew")
        {
            // DailyBonusManager comes first: Menu.Awake reads it.
            var bonus = Add<DailyBonusManager>();
            Add<AdsManager>();
            Add<Purchaser>();
            var menu = Add<Menu>();
            menu.DailyBonuspopup = bonus.dailyBonusPopup;
            menu.dailyCoins = new[] { 100, 200, 300, 400, 500, 750, 1000 };
            var popups = new GameObject("Popups");
            popups.SetActive(false);
            menu.storepage.transform.parent = menu.helppage.transform.parent = popups.transform;
        }
        else
        {
            Add<AdsManager>();
            Add<Purchaser>();
            Add<RVehicleStarter>();
            new GameObject("RCCCanvas");
            new GameObject("BGMusic");
            var screen = Add<LevelComplete>();
            for (int i = 0; i < 3; i++)
                new GameObject("nxtbtn" + i).transform.parent = screen.nxtbtns.transform;
        }
        List<MonoBehaviour> scripts = Scripts;
        scripts.ForEach(s => s.Call("Awake"));
        scripts.ForEach(s => s.Call("Start"));
    }

    // Puts a script on its own object and gives its object fields blank objects, as the inspector
    // would; pages, popups and their backgrounds start hidden.
    private static T Add<T>() where T : MonoBehaviour
    {
        var script = new GameObject(typeof(T).Name).AddComponent<T>();
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = field.FieldType;
            if (type == typeof(GameObject))
            {
                var blank = new GameObject(field.Name);
                blank.SetActive(!Regex.IsMatch(field.Name, "page|popup|bg|ThemeSelection", RegexOptions.IgnoreCase));
                field.SetValue(script, blank);
            }
            else if (typeof(Component).IsAssignableFrom(type))
                field.SetValue(script, new GameObject(field.Name).AddComponent(type));
            else if (type == typeof(Sprite))
                field.SetValue(script, new Sprite { name = field.Name });
        }
        return script;
    }
}
