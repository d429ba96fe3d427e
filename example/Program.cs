using System;
using System.Text;
using UnityEngine;

/// <summary>
/// The host's part: what the Unity player does on a phone. It registers the two scenes, loads
/// "UIScene" and then reads commands from standard input, one a line, stepping frames between them.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        Scenes.Register();
        Runner.LoadScene("UIScene");
        Runner.Step();
        string line;
        while (!Runner.Quit && (line = Console.ReadLine()) != null)
        {
            Host.Execute(line);
        }
    }
}
