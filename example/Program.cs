// The start: does the engine's part for this game. It registers the scenes, loads Mainmenu and
// reads a command a line, printing what happens, until input ends or the game quits.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Program
{
    const string usage = "commands: click METHOD [N] | wait SECONDS | trigger OBJECT TAG | render | load SCENE | show";

    public static void Main()
    {
        Run(Console.In);
    }

    /// <summary>
    /// Engine.Reset comes first so each run starts without objects, invokes or a quit flag from an
    /// earlier run. LoadScene only records the scene, so Flush is what builds Mainmenu. The quit
    /// check comes before ReadLine, so once a command quits, no further line is read.
    /// </summary>
    public static void Run(TextReader input)
    {
        Engine.Reset();
        Scenes.Register();
        // These are the values that the ConsoliAds stub's MoreFunURL and RateUsURL return to the
        // menu script.
        ConsoliAds.Instance.moreFunURL = "https://example.com/more-games";
        ConsoliAds.Instance.rateUsURL = "https://example.com/rate-us";
        SceneManager.LoadScene("Mainmenu");
        Engine.Flush();
        string line;
        while (!Engine.quit && (line = input.ReadLine()) != null)
        {
            // RemoveEmptyEntries drops the empty words that repeated spaces would leave. A blank
            // line gives no words, so the command is "" and only the usage line is printed.
            Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            Engine.Flush();
        }
    }

    static void Command(string[] words)
    {
        string command = words.Length > 0 ? words[0] : "";
        if (command == "click" && words.Length > 1)
        {
            // N defaults to 0 and is passed only when the matched method takes exactly one
            // parameter.
            Click(words[1], words.Length > 2 ? int.Parse(words[2]) : 0);
        }
        else if (command == "wait" && words.Length == 2)
        {
            // Seconds become 0.02 s frames. For example, "wait 2.9" gives 145 frames and "wait
            // 0.98" gives 49. Rounding absorbs floating-point error, such as 0.1 / 0.02 coming out
            // just above or below 5. Frames still run when timeScale is 0, but then Frame does not
            // advance scaled time.
            int frames = (int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) / 0.02);
            for (int i = 0; i < frames && !Engine.quit; i++) Engine.Frame();
        }
        else if (command == "trigger" && words.Length == 3)
        {
            Trigger(words[1], words[2]);
        }
        else if (command == "render" && words.Length == 1)
        {
            Render();
        }
        else if (command == "load" && words.Length == 2)
        {
            SceneManager.LoadScene(words[1]);
        }
        else if (command == "show" && words.Length == 1)
        {
            Show();
        }
        else
        {
            Console.WriteLine(usage);
        }
    }

    static void Click(string method, int n)
    {
        // Only active behaviours are searched, in scene order, and the first match wins. Methods
        // declared in the assembly that defines MonoBehaviour, such as Invoke, are skipped, so a
        // command cannot reach engine members.
        foreach (MonoBehaviour b in Engine.Behaviours())
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public);
            if (m == null || m.DeclaringType.Assembly == typeof(MonoBehaviour).Assembly) continue;
            Engine.Send(b, method, m.GetParameters().Length == 1 ? new object[] { n } : new object[0]);
            return;
        }
        Console.WriteLine("no button " + method);
    }

    static GameObject Find(string name)
    {
        return Engine.objects.FirstOrDefault(o => o.name == name);
    }

    static void Trigger(string name, string tag)
    {
        GameObject car = Find(name);
        if (car == null)
        {
            Console.WriteLine("no object " + name);
            return;
        }
        // The GameObject constructor adds the new object to Engine.objects. Removing it straight
        // away keeps the trigger out of show and out of the player loop, while its tag and
        // Collider still reach the script.
        GameObject trigger = new GameObject(tag) { tag = tag };
        Engine.objects.Remove(trigger);
        Collider collider = trigger.AddComponent<Collider>();
        // Behaviours() lists only active objects, so an inactive car receives no OnTriggerEnter.
        foreach (MonoBehaviour b in Engine.Behaviours().Where(b => b.gameObject == car))
        {
            Engine.Send(b, "OnTriggerEnter", collider);
        }
    }

    static void Render()
    {
        GameObject camera = Find("carsCam");
        if (camera == null)
        {
            Console.WriteLine("no race camera in this scene");
            return;
        }
        // The effects are found by an OnRenderImage method of any access and kept in component
        // order. Each one reads the previous output. With two effects the chain is camera→temp1,
        // then temp1→screen. With one effect it is camera→screen, and with none nothing is sent.
        var effects = Engine.Behaviours().Where(b => b.gameObject == camera && b.GetType().GetMethod("OnRenderImage", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public) != null).ToList();
        RenderTexture source = new RenderTexture { name = "camera" };
        for (int i = 0; i < effects.Count; i++)
        {
            RenderTexture destination = new RenderTexture { name = i == effects.Count - 1 ? "screen" : "temp" + (i + 1) };
            Engine.Send(effects[i], "OnRenderImage", source, destination);
            source = destination;
        }
    }

    static void Show()
    {
        Console.WriteLine("scene " + Engine.sceneName + ", timeScale " + Number(Time.timeScale) + ", volume " + Number(AudioListener.volume));
        foreach (GameObject o in Engine.objects)
        {
            // The path joins the names of the object's parents with "/", for example
            // "vehicles/car0 off". Inactive objects are listed too.
            string line = Path(o.transform) + (o.activeSelf ? " on" : " off");
            Vector3 p = o.transform.position;
            if (p.x != 0 || p.y != 0 || p.z != 0) line += " at (" + Number(p.x) + ", " + Number(p.y) + ", " + Number(p.z) + ")";
            Text text = o.transform.GetComponent<Text>();
            if (text != null) line += " text \"" + text.text + "\"";
            Slider slider = o.transform.GetComponent<Slider>();
            if (slider != null) line += " value " + Number(slider.value);
            Console.WriteLine(line);
        }
        // SortedDictionary with the ordinal comparer lists keys in ordinal order, so uppercase
        // keys come before lowercase ones.
        foreach (var pref in PlayerPrefs.values) Console.WriteLine("pref " + pref.Key + "=" + pref.Value);
    }

    static string Path(Transform t)
    {
        return t.parent == null ? t.gameObject.name : Path(t.parent) + "/" + t.gameObject.name;
    }

    static string Number(float value)
    {
        // The invariant culture keeps "." as the decimal point whatever the machine's locale, so
        // printed lines match the tests' text.
        return value.ToString(CultureInfo.InvariantCulture);
    }
}
