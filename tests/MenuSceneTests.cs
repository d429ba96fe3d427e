/*
 * Starts the menu scene with StartMenu and checks how the sign-in gates the main menu, how the
 * back key walks down the open boxes, and how the endless button leads into a run. Object lookups,
 * UIController's current box and the start button's position show each state. StartGamePosition
 * equals StartGameShown only once the main menu's buttons are in place.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The menu scene's start, its boxes and the back key, through the host's scene set-up.
/// </summary>
public class MenuSceneTests : EngineTest
{
    static readonly Vector3 StartGameShown = new Vector3(0, -300, 0);

    static Vector3 StartGamePosition()
    {
        return UIController.Instance.mainInterface.StartGame.localPosition;
    }

    [Fact]
    public void FirstRunSignsInBeforeTheMainMenuAndLaterRunsDoNot()
    {
        StartMenu(false);
        Assert.NotNull(GameObject.Find("SigninBox/signinItemParent"));
        // Before the sign-in the back key opens no quit box, and the start button is not yet in
        // place.
        Host.Execute("key escape");
        Assert.Null(GameObject.Find("QuitGameBoxControl"));
        Assert.NotEqual(StartGameShown, StartGamePosition());

        Host.Click("SigninBox", "OnClick");
        Host.Click("SigninBox", "SureButton");
        Runner.RunSeconds(1);
        Assert.Null(GameObject.Find("SigninBox/signinItemParent"));
        Assert.Equal(StartGameShown, StartGamePosition());
        // Claiming the first sign-in starts the streak at 1 and brings the buttons in.
        Assert.Equal(1, PlayerData.Instance.GetSignInTimes());

        // Back from a run the same day: no sign-in, the buttons come in at once.
        Runner.LoadScene("UIScene");
        Runner.RunSeconds(1);
        Assert.Null(GameObject.Find("SigninBox/signinItemParent"));
        Assert.Equal(StartGameShown, StartGamePosition());
    }

    [Fact]
    public void BackKeyClosesTheBoxShownAndReturnsToTheOneUnder()
    {
        StartMenu(true);
        // The settings box has no class: the main menu stays the box shown.
        Host.Click("MainInterfaceControl", "SettingBtOnClick");
        // With the settings box open, the back key still opens the quit box straight over the main
        // menu.
        Host.Execute("key escape");
        Assert.Equal(UIBoxType.QuitGameBox, UIController.Instance.curBoxType);
        Runner.RunSeconds(1);
        Host.Execute("key escape");
        Runner.RunSeconds(1);
        Assert.Null(GameObject.Find("QuitGameBoxControl"));
        Assert.Equal(UIBoxType.MainInterface, UIController.Instance.curBoxType);

        Host.Click("MainInterfaceControl", "StartWujingModeOnClick");
        Runner.RunSeconds(1);
        // The money bar's coin button opens the shop over the hero box; the back key closes the
        // shop, then the hero box.
        Host.Click("MoneyBox", "AddGoldenOnClick");
        Runner.RunSeconds(1);
        Host.Execute("key escape");
        Runner.RunSeconds(1);
        Assert.Equal(UIBoxType.ModelBox, UIController.Instance.curBoxType);
        Host.Execute("key escape");
        Runner.RunSeconds(1);
        Assert.Equal(UIBoxType.MainInterface, UIController.Instance.curBoxType);
        Assert.Null(GameObject.Find("ModelBox"));
    }

    [Fact]
    public void EndlessModeGoesFromTheHeroBoxIntoARun()
    {
        StartMenu(true);
        Host.Click("MainInterfaceControl", "StartWujingModeOnClick");
        Runner.RunSeconds(2);
        Host.Click("ModelBox", "StartGameOnClick");
        Assert.Equal("PlayGameScene", Application.loadedLevelName);
        // The menu's UIController does not remain after the scene change.
        Assert.Null(UnityEngine.Object.FindObjectOfType<UIController>());

        // The intro, then the run with its HUD.
        Runner.RunSeconds(1);
        Assert.NotNull(GameObject.Find("GameStartBox"));
        Assert.Null(GameObject.Find("PlayerUI"));
        Runner.RunSeconds(9);
        Assert.Null(GameObject.Find("GameStartBox"));
        Assert.Contains("PlayerUI/ScoreCount: ", Host.Screen());
        Assert.True(GameData.Instance.isStartRun);
    }
}
