using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// The player's commands: what a finger, the back key and the screen do on a phone.
/// </summary>
public static class Host
{
    /// <summary>
    /// Runs one command line: wait S, click OBJECT METHOD, swipe DIRECTION, key escape, text WORDS,
    /// screen, quit.
    /// </summary>
    public static void Execute(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        Console.WriteLine("> " + line.Trim());
        switch (words[0])
        {
            case "wait":
                Runner.RunSeconds(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "click":
                Click(words[1], words[2]);
                break;
            case "swipe":
                Swipe(words[1]);
                break;
            case "key":
                Input.SetKey(KeyCode.Escape, true);
                Runner.Step();
                Input.SetKey(KeyCode.Escape, false);
                Runner.Step();
                break;
            case "text":
                tk2dUITextInput input = UnityEngine.Object.FindObjectOfType<tk2dUITextInput>();
                if (input == null)
                {
                    Console.WriteLine("No text input on the screen");
                    break;
                }
                // Nothing typed empties the field.
                input.Text = words.Length > 1 ? line.Trim().Substring(5) : "";
                break;
            case "screen":
                Console.Write(Screen());
                break;
            case "quit":
                Runner.Quit = true;
                break;
            default:
                Console.WriteLine("Unknown command: " + words[0]);
                break;
        }
    }

    /// <summary>
    /// What a UI button does: a touch on the active object with that name or path, which sends the
    /// method to it or, where it has no such method, to the nearest object above it that has (as a
    /// box's button sends to the box's owner). A finger reaches only what a UI camera takes
    /// touches from.
    /// </summary>
    public static void Click(string objectName, string method)
    {
        GameObject target = GameObject.Find(objectName);
        if (target == null)
        {
            Console.WriteLine("No active object " + objectName);
            return;
        }
        if (!Touchable(target))
        {
            Console.WriteLine(objectName + " takes no touch now");
            return;
        }
        Receiver(target.transform, method).SendMessage(method);
        Runner.Step();
    }

    /// <summary>
    /// A finger reaches an active object whose collider, where it has one, is on, and whose layer
    /// is in the raycast mask of a UI camera (the cameras all look at the same screen).
    /// </summary>
    static bool Touchable(GameObject target)
    {
        Collider collider = target.GetComponent<Collider>();
        if (!target.activeInHierarchy || (collider != null && !collider.enabled))
        {
            return false;
        }
        foreach (tk2dUICamera camera in UnityEngine.Object.FindObjectsOfType(typeof(tk2dUICamera)))
        {
            if ((camera.FilteredMask & (1 << target.layer)) != 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The object or the nearest one above it with a script that has the method.
    /// </summary>
    static Transform Receiver(Transform target, string method)
    {
        for (Transform t = target; t != null; t = t.parent)
        {
            foreach (MonoBehaviour behaviour in t.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (behaviour.transform == t && behaviour.GetType().GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic) != null)
                {
                    return t;
                }
            }
        }
        return target;
    }

    /// <summary>
    /// A finger drag of 200 pixels over a few frames from the middle of the screen (a finger going
    /// up or down drifts a few pixels sideways, as a real one does). The full-screen slide areas
    /// (objects named "SlideArea") that the finger touches as it goes down send SlideOnDown and
    /// SlideOnUp, as their press and release, to the script above them.
    /// </summary>
    public static void Swipe(string direction)
    {
        Vector3 start = new Vector3(360, 640, 0);
        Vector3 move = direction == "left" ? new Vector3(-200, 0, 0)
            : direction == "right" ? new Vector3(200, 0, 0)
            : direction == "up" ? new Vector3(5, 200, 0) : new Vector3(5, -200, 0);
        List<Transform> areas = new List<Transform>();
        foreach (Transform area in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
        {
            if (area.name == "SlideArea" && Touchable(area.gameObject))
            {
                areas.Add(Receiver(area, "SlideOnDown"));
            }
        }
        Input.SetMouse(true, start);
        areas.ForEach(area => area.SendMessage("SlideOnDown"));
        Runner.Step();
        for (int i = 1; i <= 4; i++)
        {
            Input.SetMouse(true, start + move * (i / 4f));
            Runner.Step();
        }
        Input.SetMouse(false, start + move);
        areas.ForEach(area => area.SendMessage("SlideOnUp"));
        Runner.Step();
    }

    /// <summary>
    /// Each active object on the screen that shows something: its path, then its sprite name or
    /// text.
    /// </summary>
    public static string Screen()
    {
        StringBuilder text = new StringBuilder();
        foreach (Component shown in UnityEngine.Object.FindObjectsOfType(typeof(Component)))
        {
            string what = shown is tk2dBaseSprite ? ((tk2dBaseSprite)shown).CurrentSpriteName
                : shown is tk2dTextMesh ? ((tk2dTextMesh)shown).text
                : shown is EasyFontTextMesh ? ((EasyFontTextMesh)shown).text
                : shown is TextMesh ? ((TextMesh)shown).text : null;
            Color color = shown is tk2dBaseSprite ? ((tk2dBaseSprite)shown).color
                : shown is TextMesh ? ((TextMesh)shown).color : Color.white;
            // The screen is 640 by 960 units round the UI cameras' centre; what has faded to nothing
            // is not seen.
            Vector3 at = shown.transform.position;
            if (!string.IsNullOrEmpty(what) && Mathf.Abs(at.x) < 320 && Mathf.Abs(at.y) < 480 && color.a > 0)
            {
                text.Append(Path(shown.transform)).Append(": ").Append(what.Replace("\n", " ")).Append('\n');
            }
        }
        return text.ToString();
    }

    static string Path(Transform t)
    {
        return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
    }
}
