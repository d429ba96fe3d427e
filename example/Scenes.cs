using UnityEngine;

/// <summary>
/// The build's scenes: each name with the set-up that its scene file would give.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Runner.RegisterScene("UIScene", MenuScene.SetUp);
        Runner.RegisterScene("PlayGameScene", PlayScene.SetUp);
    }
}
