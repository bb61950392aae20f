// The start, doing the Unity player's part: it loads the scene, runs the frame loop and turns typed
// commands, one a line from standard input or from the file named as argument, into taps, keys and
// contacts. Commands: wait S, click TARGET METHOD [ARG], key KEY, swipe DX DY, tap, hero X Y Z,
// touch NAME, show, quit; '#' starts a comment.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main(string[] args)
    {
        Start(Environment.TickCount);
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        bool echo = args.Length > 0 || Console.IsInputRedirected;
        string line;
        while ((line = input.ReadLine()) != null)
        {
            if (echo && line.Trim().Length > 0)
                Console.WriteLine("> " + line);
            if (!Run(line))
                break;
        }
        if (Driver.QuitRequested)
            Console.WriteLine("application quit");
    }

    public static void Start(int seed)
    {
        Driver.Reset(typeof(GameManager).Assembly, seed);
        Scene.Build();
        Driver.Load(typeof(GameManager).Assembly);
    }

    // Runs one command line; false once the game has quit, or on quit.
    public static bool Run(string line)
    {
        string[] w = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
            return true;
        try
        {
            switch (w[0])
            {
                case "wait": Driver.Step((int)Math.Round(Number(w[1]) * 60)); return !Driver.QuitRequested;
                case "show": Show(); return true;
                case "quit": return false;
                case "click": Find(w[1]).SendMessage(w[2], w.Length > 3 ? int.Parse(w[3]) : (object)null); break;
                case "key": Driver.Key(Enum.Parse<KeyCode>(w[1])); break;
                case "swipe": Swipe(Number(w[1]), Number(w[2])); break;
                case "tap": Modules.gameManager.mySwiper.InputButtonDown(); Modules.gameManager.mySwiper.InputButtonUp(); break;
                case "hero": Hero().transform.position = new Vector3(Number(w[1]), Number(w[2]), Number(w[3])); break;
                case "touch": Touch(Find(w[1])); break;
                default: Console.WriteLine("unknown command: " + w[0]); return true;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("cannot: " + e.Message);
            return true;
        }
        Driver.Step();
        return !Driver.QuitRequested;
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static GameObject Hero() => Modules.myHeroNow ? Modules.myHeroNow : throw new InvalidOperationException("no hero");

    // A name or a path, where a number picks a child by index: ListLevel/2
    public static GameObject Find(string path)
    {
        string[] parts = path.Split('/');
        GameObject go = GameObject.Find(parts[0]) ?? GameObject.Find(parts[0] + "(Clone)")
            ?? throw new InvalidOperationException("no active object " + parts[0]);
        foreach (string part in parts.Skip(1))
            go = int.TryParse(part, out int i) ? go.transform.GetChild(i).gameObject
                : go.transform.Cast<Transform>().First(t => t.gameObject.name == part).gameObject;
        return go;
    }

    // A finger down at the screen's centre, moved by dx, dy over a few frames, then up
    static void Swipe(float dx, float dy)
    {
        SwipeController swiper = Modules.gameManager.mySwiper;
        var centre = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        Driver.mouse = centre;
        swiper.InputButtonDown();
        for (int i = 1; i <= 3; i++)
        {
            Driver.Step();
            Driver.mouse = centre + new Vector3(dx, dy, 0) * (i / 3f);
            swiper.InputButtonStay();
        }
        swiper.InputButtonUp();
    }

    // The hero's collider meets the object
    static void Touch(GameObject target)
    {
        GameObject hero = Hero();
        target.SendMessage("OnTriggerEnter", hero.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
        target.SendMessage("OnCollisionEnter", new Collision(hero), SendMessageOptions.DontRequireReceiver);
    }

    public static void Show()
    {
        GameManager gm = Modules.gameManager;
        Console.WriteLine($"time {Time.time:0.00}  coins {Modules.playerCoin}  level {Modules.levelSelected}/{Modules.levelUnlocked}"
            + $"  hero {Modules.idHeroSelect} [{string.Join(";", Modules.listHeroUnlock)}]  lockControll {Modules.lockControll}  gameOver {Modules.gameOver}");
        Console.WriteLine("screen: " + string.Join(" ", GameObject.Find("Canvas").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.gameObject.name)));
        Console.WriteLine("texts: " + string.Join("  ", Object.FindObjectsOfType<Text>().Select(t => t.gameObject.name + "=" + t.text)));
        Console.WriteLine($"loading {gm.boxLoading.GetComponent<BoxLoadLevel>().myProcess.fillAmount:0.00}");
        Console.WriteLine($"camera {gm.containCamera.transform.position} {gm.containCamera.GetComponent<Animator>().currentState}");
        GameObject hero = Modules.myHeroNow;
        Console.WriteLine(hero ? $"hero {hero.name} {hero.transform.position} move {Modules.inputManager.Move} {hero.GetComponent<Animator>().currentState}" : "hero none");
        Console.WriteLine("tower: " + string.Join(" ", gm.containFloor.transform.Cast<Transform>().Select(t => t.gameObject.name)));
        Console.WriteLine("music: " + string.Join(" ", new[] { gm.audioMenu, gm.audioPlay, gm.audioRoof }.Where(a => a.isPlaying).Select(a => a.gameObject.name + " " + a.clip.name)));
    }
}
