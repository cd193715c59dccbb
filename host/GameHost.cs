// The start: plays the engine's part for the game's scripts. It builds each scene's objects in
// code as the engine would load them, runs frames, feeds the player's input from commands and
// prints what the player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

public class GameHost
{
    /// <summary>
    /// The fixed step handed to Time.Step once per frame is 1/30 s, so "frames 30" passes Time.Step
    /// a total of one second.
    /// </summary>
    const float FrameSeconds = 1f / 30f;
    readonly TextWriter output;
    /// <summary>
    /// Behaviours that have had their OnEnable and Start; RunFrames uses it to start components
    /// that appear after a scene load once only, and LoadScene empties it because the old objects
    /// are destroyed.
    /// </summary>
    readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
    /// <summary>
    /// Set by LoadScene only for the "game" scene and cleared on every other load; Show prints its
    /// position only when it is non-null.
    /// </summary>
    public Transform skater;
    /// <summary>
    /// Once true, Run reads no further commands and RunFrames stops stepping; RunFrames sets it
    /// when a script requests a level index that has no scene here.
    /// </summary>
    public bool ended = false;

    public GameHost(TextWriter output)
    {
        this.output = output;
    }

    /// <summary>
    /// Runs one command per line until the input ends or ended is set, then sends OnApplicationQuit
    /// to every behaviour still present.
    /// </summary>
    public void Run(TextReader commands)
    {
        string line;
        while (!ended && (line = commands.ReadLine()) != null)
        {
            Execute(line);
        }
        SendToAll("OnApplicationQuit");
    }

    public void Execute(string line)
    {
        // Splits into at most three words so that "set" keeps everything after the field name as
        // its value, spaces included: "set twitterMessage HELLO THERE" gives the value "HELLO
        // THERE".
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines, and lines whose first word starts with #, are skipped as comments in the
        // command script.
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return;
        }
        switch (words[0])
        {
            case "scene": LoadScene(words[1]); break;
            case "set": SetSetting(words[1], words.Length > 2 ? words[2] : string.Empty); break;
            case "call": CallSetting(words[1]); break;
            // From here on, scripts that read Application.isEditor see false; no command sets it
            // back.
            case "device": Application.isEditor = false; break;
            case "frames": RunFrames(int.Parse(words[1])); break;
            case "key": Input.PressKey(Enum.Parse<KeyCode>(words[1])); break;
            case "click": Input.Click(Number(words[1]), Number(words[2])); break;
            case "drag": Input.Drag(Number(words[1]), Number(words[2])); break;
            case "touch":
                // A touch needs four arguments, more than the three-word split above allows, so
                // the line is split again with no limit: "touch 0 Began 120 80" gives finger 0,
                // phase Began, x 120, y 80.
                string[] touch = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                Input.AddTouch(int.Parse(touch[1]), Enum.Parse<TouchPhase>(touch[2]), Number(touch[3]), Number(touch[4]));
                break;
            case "show": Show(); break;
            // An unknown first word throws out of Run. A command that is missing an argument
            // throws IndexOutOfRangeException when words[1] or words[2] is read.
            default: throw new ArgumentException("unknown command: " + line);
        }
    }

    static float Number(string text)
    {
        // The invariant culture makes "0.5" parse the same on any machine, whatever its locale.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    // Optional parameters take their defaults.
    static void CallSetting(string methodName)
    {
        MethodInfo method = typeof(GlobalSettings).GetMethod(methodName);
        // The target is null because GlobalSettings is static, and each parameter gets its
        // declared default, so "call SaveUserData" runs SaveUserData(false).
        method.Invoke(null, Array.ConvertAll(method.GetParameters(), p => p.DefaultValue));
    }

    static void SetSetting(string name, string value)
    {
        FieldInfo field = typeof(GlobalSettings).GetField(name);
        // Strings are kept as typed, except that the two characters \n become a newline, so
        // multi-line text fits on one command line. Other types go through Convert.ChangeType:
        // "set soundVolume 50" stores the int 50, and "set fasterMode true" stores true.
        object converted = field.FieldType == typeof(string) ? value.Replace("\\n", "\n")
            : Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture);
        field.SetValue(null, converted);
    }

    public void RunFrames(int count)
    {
        // Stops partway through the count if a level request ended the run.
        for (int i = 0; i < count && !ended; i++)
        {
            Time.Step(FrameSeconds);
            // Starts any enabled behaviour not yet in started, such as a component a script added
            // at run time, before this frame's Updates. HashSet.Add returns false for one already
            // there, so each is started once. A disabled behaviour waits until it is enabled.
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.enabled && started.Add(behaviour))
                {
                    Send(behaviour, "OnEnable");
                    Send(behaviour, "Start");
                }
            }
            // Behaviours is fetched again so that the ones started above, and any objects created
            // during their Start, also get Update in this frame.
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.enabled)
                {
                    Send(behaviour, "Update");
                }
            }
            Input.ClearFrame();
            // The request is read and reset to -1 so it is served once, and a scene loads only
            // after every Update of the frame. 0 loads splash, 2 loads game, any other
            // non-negative index ends the run with a message, and a negative value means no
            // request.
            int level = Application.requestedLevel;
            Application.requestedLevel = -1;
            if (level == 0)
            {
                LoadScene("splash");
            }
            else if (level == 2)
            {
                LoadScene("game");
            }
            else if (level >= 0)
            {
                output.WriteLine("LoadLevel(" + level + "): scene " + level + " is not part of this code; the run ends");
                ended = true;
            }
        }
    }

    static MonoBehaviour[] Behaviours()
    {
        // The cast builds a new array, so objects created or destroyed while a caller loops over
        // it do not change that loop.
        return Array.ConvertAll(UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)), o => (MonoBehaviour)o);
    }

    static void Send(MonoBehaviour behaviour, string message)
    {
        // Looks up the message by name among public and private instance methods, as Unity
        // messages may be private. Only a parameterless match is invoked, and a behaviour without
        // the method is passed over.
        MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (method != null && method.GetParameters().Length == 0)
        {
            method.Invoke(behaviour, null);
        }
    }

    void SendToAll(string message)
    {
        foreach (MonoBehaviour behaviour in Behaviours())
        {
            Send(behaviour, message);
        }
    }

    /// <summary>
    /// Returns the first GameObject whose name matches exactly, or null. If several share the name,
    /// the one returned depends on the order FindObjectsOfType gives.
    /// </summary>
    public GameObject Find(string name)
    {
        foreach (UnityEngine.Object found in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
        {
            if (found.name == name)
            {
                return (GameObject)found;
            }
        }
        return null;
    }

    /// <summary>
    /// Prints every visible TextMesh, the skater's position and where each clickable object
    /// (collider or GUITexture) is on screen.
    /// </summary>
    public void Show()
    {
        foreach (UnityEngine.Object found in UnityEngine.Object.FindObjectsOfType(typeof(TextMesh)))
        {
            TextMesh text = (TextMesh)found;
            // Lists only TextMeshes whose renderer reports visible and whose text is not empty.
            // Newlines print as " / " so each item stays on one output line.
            if (text.renderer.isVisible && text.text != string.Empty)
            {
                output.WriteLine(text.name + ": " + text.text.Replace("\n", " / "));
            }
        }
        if (skater != null)
        {
            output.WriteLine("skater: " + skater.position);
        }
        foreach (UnityEngine.Object found in UnityEngine.Object.FindObjectsOfType(typeof(GUITexture)))
        {
            GUITexture button = (GUITexture)found;
            // A button is listed by the centre of its screen rect: a rect at x 2, y 2, 44 wide and
            // 40 high prints as "click 24 22".
            Rect rect = button.GetScreenRect();
            if (button.enabled)
            {
                PrintClickable(button.name, new Vector3(rect.x + rect.width / 2, rect.y + rect.height / 2, 0));
            }
        }
        foreach (UnityEngine.Object found in UnityEngine.Object.FindObjectsOfType(typeof(Collider)))
        {
            Collider collider = (Collider)found;
            // A collider is listed where the first enabled camera sees it in front (z > 0) and
            // inside the screen. The break keeps it to one line even if several cameras see it,
            // and a collider that no camera shows is not printed.
            foreach (UnityEngine.Object camera in UnityEngine.Object.FindObjectsOfType(typeof(Camera)))
            {
                Vector3 screen = ((Camera)camera).WorldToScreenPoint(collider.transform.position);
                if (((Camera)camera).enabled && screen.z > 0 && screen.x >= 0 && screen.x < Screen.width && screen.y >= 0 && screen.y < Screen.height)
                {
                    PrintClickable(collider.name, screen);
                    break;
                }
            }
        }
    }

    void PrintClickable(string name, Vector3 screen)
    {
        // Truncates to whole pixels and uses the click command's own form, so a printed line can
        // be copied into the command script.
        output.WriteLine("click " + (int)screen.x + " " + (int)screen.y + ": " + name);
    }

    public void LoadScene(string name)
    {
        // The old scene's behaviours get OnDisable while their objects still exist.
        SendToAll("OnDisable");
        foreach (UnityEngine.Object found in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
        {
            UnityEngine.Object.Destroy(found);
        }
        // Clearing started means nothing from the old scene counts as started; the new scene's
        // behaviours are added below.
        started.Clear();
        skater = null;
        if (name == "splash")
        {
            Scenes.BuildSplash();
        }
        else if (name == "game")
        {
            skater = Scenes.BuildGame();
        }
        else if (name == "editor")
        {
            Scenes.BuildEditor();
        }
        else
        {
            // An unknown name throws after the old scene has already been destroyed.
            throw new ArgumentException("unknown scene: " + name);
        }
        // Two passes give every built behaviour its OnEnable before any Start runs, so each Start
        // can rely on all OnEnables having run. Each behaviour is also added to started so that
        // RunFrames does not start it again.
        MonoBehaviour[] behaviours = Behaviours();
        foreach (MonoBehaviour behaviour in behaviours)
        {
            started.Add(behaviour);
            Send(behaviour, "OnEnable");
        }
        foreach (MonoBehaviour behaviour in behaviours)
        {
            Send(behaviour, "Start");
        }
    }
}
