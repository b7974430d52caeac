using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Registers the scene builders, loads Init and runs the commands: wait S, click NAME [N], key escape, tap,
/// swipe up|down, hit NAME, age N, pause, resume, show, quit.
/// </summary>
public static class GameHost
{
    public static bool Quitted { get; private set; }

    public static void Start()
    {
        Quitted = false;
        Scenes.Register();
        PlayerLoop.LoadScene("Init");
        PlayerLoop.Pause(false);
    }

    public static void Command(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (Quitted || words.Length == 0)
        {
            return;
        }
        string argument = words.Length > 1 ? words[1].Trim() : string.Empty;
        switch (words[0])
        {
            case "wait":
                Frames(Mathf.Floor(float.Parse(argument, CultureInfo.InvariantCulture) / PlayerLoop.FrameTime + 0.5f));
                break;
            case "click":
                Click(argument);
                Frames(1);
                break;
            case "key":
                Input.keysDown.Add(KeyCode.Escape);
                Frames(1);
                break;
            case "tap":
                Input.mouseDown = true;
                Input.touches.Add(new Touch { phase = TouchPhase.Began });
                Frames(1);
                break;
            case "swipe":
                float height = argument == "up" ? Screen.height / 2 : -Screen.height / 2;
                Input.touches.Add(new Touch { phase = TouchPhase.Began });
                Frames(1);
                Input.touches.Add(new Touch { phase = TouchPhase.Ended, position = new Vector2(0, height) });
                Frames(1);
                break;
            case "hit":
                Hit(argument);
                Frames(1);
                break;
            case "age":
                AgeGate.AgeGateManager.SubmitAge(int.Parse(argument));
                Frames(1);
                break;
            case "pause":
                PlayerLoop.Pause(true);
                break;
            case "resume":
                PlayerLoop.Pause(false);
                break;
            case "show":
                Show();
                break;
            case "quit":
                Quit();
                break;
            default:
                Console.WriteLine("Unknown command: " + line);
                break;
        }
    }

    static void Frames(float count)
    {
        for (int i = 0; i < count && !Quitted; i++)
        {
            PlayerLoop.Frame();
            if (PlayerLoop.quitRequested)
            {
                Quit();
            }
        }
    }

    static void Quit()
    {
        if (!Quitted)
        {
            Quitted = true;
            PlayerLoop.Quit();
        }
    }

    static bool Named(GameObject go, string name)
    {
        string path = go.name;
        for (Transform parent = go.transform.parent; parent != null; parent = parent.parent)
        {
            path = parent.name + "/" + path;
        }
        return go.name == name || path.EndsWith("/" + name);
    }

    /// <summary>
    /// Taps the Nth (from 1) active button or toggle of that name, in the order show prints them, unless an active
    /// full-screen panel drawn over it takes the tap.
    /// </summary>
    static void Click(string argument)
    {
        string name = argument;
        int number;
        int space = argument.LastIndexOf(' ');
        if (space > 0 && int.TryParse(argument.Substring(space + 1), out number))
        {
            name = argument.Substring(0, space);
        }
        else
        {
            number = 1;
        }
        Selectable target = PlayerLoop.AllObjects()
            .Where(go => go.activeInHierarchy && Named(go, name))
            .Select(go => go.GetComponent<Selectable>())
            .Where(s => s is Button || s is Toggle)
            .ElementAtOrDefault(number - 1);
        GameObject cover = target == null ? null : Cover(target.gameObject);
        if (target == null)
        {
            Console.WriteLine("No active button " + argument);
        }
        else if (cover != null)
        {
            Console.WriteLine(argument + " is covered by " + cover.name);
        }
        else if (target.interactable && target.enabled)
        {
            if (target is Button)
            {
                ((Button)target).onClick.Invoke();
            }
            else
            {
                ((Toggle)target).isOn = !((Toggle)target).isOn;
            }
        }
    }

    /// <summary>
    /// The topmost active full-screen panel drawn after the object: later in the hierarchy, or on a canvas drawn
    /// above. A panel is drawn before its children, so the panel the object is on never covers it.
    /// </summary>
    static GameObject Cover(GameObject target)
    {
        List<GameObject> drawn = PlayerLoop.AllObjects().OrderBy(go => SortingOrder(go)).ToList();
        return drawn.Skip(drawn.IndexOf(target) + 1).LastOrDefault(go => go.activeInHierarchy && go.GetComponent<Backdrop>() != null);
    }

    static int SortingOrder(GameObject go)
    {
        Canvas canvas = go.transform.root.GetComponent<Canvas>();
        return canvas == null ? 0 : canvas.sortingOrder;
    }

    /// <summary>
    /// The physics engine's part: the player's collider enters the trigger of the named object (or of a clone of it).
    /// </summary>
    static void Hit(string name)
    {
        GameObject target = PlayerLoop.AllObjects().FirstOrDefault(go => go.activeInHierarchy && (Named(go, name) || go.name == name + "(Clone)"));
        GameObject player = GameObject.Find("tik");
        if (target == null || player == null)
        {
            Console.WriteLine("No active object " + name);
            return;
        }
        target.SendMessage("OnTriggerEnter2D", player.GetComponent<Collider2D>());
    }

    static void Show()
    {
        Console.WriteLine("== " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        foreach (GameObject go in PlayerLoop.AllObjects().Where(go => go.activeInHierarchy))
        {
            Text text = go.GetComponent<Text>();
            if (text != null && text.enabled)
            {
                Console.WriteLine(go.name + ": " + text.text);
            }
            Selectable selectable = go.GetComponent<Selectable>();
            if ((selectable is Button || selectable is Toggle) && selectable.enabled)
            {
                string state = selectable is Toggle ? (((Toggle)selectable).isOn ? " on" : " off") : string.Empty;
                Console.WriteLine("[" + go.name + "]" + state + (selectable.interactable ? string.Empty : " (not interactable)"));
            }
        }
    }
}
