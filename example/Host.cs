// The host's part: starts the game the way the engine would, runs its frames and turns the player's
// input lines into the touches, clicks and contacts that the engine would report.
using System;
using System.Globalization;
using Common.Waterfall;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// A gesture (tap or swipe) lasts this long, so the step it starts has landed when it ends.
    /// </summary>
    const float GestureTime = 0.5f;

    const float SwipeLength = 200f;

    public static void Main(string[] args)
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
            PrintTexts();
        }
    }

    /// <summary>
    /// A fresh start in portrait: the scenes registered, the ad network handed to the waterfall
    /// and the loading scene loaded.
    /// </summary>
    public static void Start()
    {
        Engine.Reset();
        Screen.SetResolution(1080, 1920, true);
        SceneManager.Register("Loading", Scenes.Loading);
        SceneManager.Register("2", Scenes.Game);
        AdWaterfall.get.SetSteps(new AdNetwork());
        SceneManager.LoadScene("Loading");
    }

    public static void Run(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        switch (words.Length > 0 ? words[0] : "")
        {
            case "tap":
                Gesture(Vector3.zero);
                break;
            case "swipe":
                Vector3 direction;
                switch (rest)
                {
                    case "up": direction = new Vector3(0, SwipeLength, 0); break;
                    case "down": direction = new Vector3(0, -SwipeLength, 0); break;
                    case "left": direction = new Vector3(-SwipeLength, 0, 0); break;
                    case "right": direction = new Vector3(SwipeLength, 0, 0); break;
                    default: Console.WriteLine("swipe up, down, left or right"); return;
                }
                Gesture(direction);
                break;
            case "click":
                Click(rest);
                break;
            case "touch":
                Contact(rest, "Enter");
                break;
            case "leave":
                Contact(rest, "Exit");
                break;
            case "pause":
                Broadcast("OnApplicationFocus", false);
                Broadcast("OnApplicationPause", true);
                Broadcast("OnApplicationPause", false);
                Broadcast("OnApplicationFocus", true);
                Engine.Frame();
                break;
            case "rotate":
                Screen.SetResolution(Screen.height, Screen.width, true);
                Engine.Frame();
                break;
            case "wait":
                float seconds;
                if (float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                    Engine.Run(seconds);
                else
                    Console.WriteLine("wait SECONDS");
                break;
            case "":
                break;
            default:
                Console.WriteLine("unknown input: " + line);
                break;
        }
    }

    /// <summary>
    /// Presses in the middle of the screen, drags by the given amount and releases. The full-screen
    /// touch object, while active, gets OnMouseDown at the press and OnMouseUp at the release.
    /// </summary>
    static void Gesture(Vector3 drag)
    {
        var start = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        Input.mousePosition = start;
        Input.SetMouseButton(true);
        TouchObject("OnMouseDown");
        Engine.Frame();
        Input.mousePosition = start + drag;
        Engine.Frame();
        Input.SetMouseButton(false);
        TouchObject("OnMouseUp");
        Engine.Frame();
        Engine.Run(GestureTime - 3 * Engine.FrameTime);
    }

    static void TouchObject(string message)
    {
        var touch = GameObject.Find("Touch");
        if (touch != null)
            touch.SendMessage(message, null);
    }

    /// <summary>
    /// Leaving the game and coming back: the message, as the engine sends it, to every active object.
    /// </summary>
    static void Broadcast(string message, bool value)
    {
        foreach (var go in UnityEngine.Object.FindObjectsOfType<GameObject>())
            go.SendMessage(message, value);
    }

    /// <summary>
    /// The topmost (last made) active button named or labelled so; else a GUI object of that name,
    /// which gets OnMouseDown and then OnMouseUp.
    /// </summary>
    static void Click(string name)
    {
        Button found = null;
        foreach (var button in UnityEngine.Object.FindObjectsOfType<Button>())
        {
            var labels = button.GetComponentsInChildren<Text>(false);
            if (button.enabled && (button.name == name || (labels.Length > 0 && labels[0].text == name)))
                found = button;
        }
        if (found != null)
        {
            found.onClick.Invoke();
            Engine.Frame();
            return;
        }
        var target = GameObject.Find(name);
        if (target == null)
        {
            Console.WriteLine("nothing to click: " + name);
            return;
        }
        target.SendMessage("OnMouseDown", null);
        Engine.Frame();
        target.SendMessage("OnMouseUp", null);
        Engine.Frame();
    }

    /// <summary>
    /// The contact that physics would report between A and B (the player when left out): trigger
    /// messages where either collider is a trigger, else collision messages, sent to both.
    /// </summary>
    static void Contact(string names, string phase)
    {
        var player = UnityEngine.Object.FindObjectOfType<Player>();
        GameObject a = GameObject.Find(names), b = player != null ? player.gameObject : null;
        // Names may hold spaces: else the first split that names two objects.
        for (int i = names.IndexOf(' '); a == null && i > 0; i = names.IndexOf(' ', i + 1))
        {
            b = GameObject.Find(names.Substring(i + 1));
            a = b != null ? GameObject.Find(names.Substring(0, i)) : null;
        }
        Collider colliderA = a != null ? a.GetComponent<Collider>() : null;
        Collider colliderB = b != null ? b.GetComponent<Collider>() : null;
        if (colliderA == null || colliderB == null || !colliderA.enabled || !colliderB.enabled)
        {
            Console.WriteLine("no contact: " + names);
            return;
        }
        if (colliderA.isTrigger || colliderB.isTrigger)
        {
            a.SendMessage("OnTrigger" + phase, colliderB);
            b.SendMessage("OnTrigger" + phase, colliderA);
        }
        else
        {
            a.SendMessage("OnCollision" + phase, new Collision(b));
            b.SendMessage("OnCollision" + phase, new Collision(a));
        }
        Engine.Frame();
    }

    /// <summary>
    /// The texts on screen: each active Text and GUIText.
    /// </summary>
    public static void PrintTexts()
    {
        foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            if (text.enabled && text.text != "")
                Console.WriteLine("  " + text.name + ": " + text.text);
        }
        foreach (var text in UnityEngine.Object.FindObjectsOfType<GUIText>())
        {
            if (text.enabled && text.text != "")
                Console.WriteLine("  " + text.name + ": " + text.text);
        }
    }
}
