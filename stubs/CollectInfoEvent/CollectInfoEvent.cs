// Stand-in for the CollectInfoEvent analytics SDK: each event prints one line.
using System;

/// <summary>Sends the game's events, with their key and value strings, to the analytics service.</summary>
public static class CollectInfoEvent
{
    public enum EventType
    {
        SignIn,
        Upgrade_aoteman,
        OneKeyFullLevel_aoteman,
        Purchase_Strength,
        Purchase_DoubleCoin_forever,
        Purchase_AoteJiaZu_package,
        Purchase_NewPlayer_package,
        Purchase_Gold_,
        Purchase_Jewel_,
        Purchase_light_,
    }

    public static void SendEvent(EventType eventType, params string[] values)
    {
        Console.WriteLine(("Analytics: " + eventType + " " + string.Join(" ", values)).TrimEnd());
    }

    /// <summary>Sends the event named with count appended (Purchase_Gold_ and 100 make Purchase_Gold_100).</summary>
    public static void SendEventWithCount(EventType eventType, string count, params string[] values)
    {
        Console.WriteLine(("Analytics: " + eventType + count + " " + string.Join(" ", values)).TrimEnd());
    }
}
