using System;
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
                input.Text = line.Trim().Substring(5);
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
    /// What a UI button does: sends the method to the active object with that name or path.
    /// </summary>
    public static void Click(string objectName, string method)
    {
        GameObject target = GameObject.Find(objectName);
        if (target == null)
        {
            Console.WriteLine("No active object " + objectName);
            return;
        }
        target.SendMessage(method);
        Runner.Step();
    }

    /// <summary>
    /// A finger drag of 200 pixels over a few frames from the middle of the screen (a finger going
    /// up or down drifts a few pixels sideways, as a real one does). The scene's
    /// full-screen slide buttons get SlideOnDown and SlideOnUp, as their press and release.
    /// </summary>
    public static void Swipe(string direction)
    {
        Vector3 start = new Vector3(360, 640, 0);
        Vector3 move = direction == "left" ? new Vector3(-200, 0, 0)
            : direction == "right" ? new Vector3(200, 0, 0)
            : direction == "up" ? new Vector3(5, 200, 0) : new Vector3(5, -200, 0);
        Input.SetMouse(true, start);
        SendToAll("SlideOnDown");
        Runner.Step();
        for (int i = 1; i <= 4; i++)
        {
            Input.SetMouse(true, start + move * (i / 4f));
            Runner.Step();
        }
        Input.SetMouse(false, start + move);
        SendToAll("SlideOnUp");
        Runner.Step();
    }

    static void SendToAll(string method)
    {
        foreach (MonoBehaviour behaviour in UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)))
        {
            if (behaviour.GetType().GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic) != null)
            {
                behaviour.SendMessage(method);
            }
        }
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
            // A box slid away to 1000 units or more has left the screen.
            Vector3 at = shown.transform.position;
            if (!string.IsNullOrEmpty(what) && Mathf.Abs(at.x) < 1000 && Mathf.Abs(at.y) < 1000)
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
