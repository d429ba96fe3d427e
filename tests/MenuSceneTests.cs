using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The menu scene's start, its boxes and the back key, through the host's scene set-up.
/// </summary>
public class MenuSceneTests : EngineTest
{
    static readonly Vector3 StartGameShown = new Vector3(0, -300, 0);

    /// <summary>
    /// Loads "UIScene" as the program does, and confirms the daily sign-in when asked.
    /// </summary>
    internal static void StartMenu(bool signIn)
    {
        Scenes.Register();
        Runner.LoadScene("UIScene");
        Runner.Step();
        if (signIn)
        {
            Host.Click("SigninBox", "OnClick");
            Host.Click("SigninBox", "SureButton");
            Runner.RunSeconds(1);
        }
    }

    static Vector3 StartGamePosition()
    {
        return UIController.Instance.mainInterface.StartGame.localPosition;
    }

    [Fact]
    public void FirstRunSignsInBeforeTheMainMenuAndLaterRunsDoNot()
    {
        StartMenu(false);
        Assert.NotNull(GameObject.Find("SigninBox/signinItemParent"));
        Host.Execute("key escape");
        Assert.Null(GameObject.Find("QuitGameBoxControl"));
        Assert.NotEqual(StartGameShown, StartGamePosition());

        Host.Click("SigninBox", "OnClick");
        Host.Click("SigninBox", "SureButton");
        Runner.RunSeconds(1);
        Assert.Null(GameObject.Find("SigninBox/signinItemParent"));
        Assert.Equal(StartGameShown, StartGamePosition());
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
        Host.Execute("key escape");
        Assert.Equal(UIBoxType.QuitGameBox, UIController.Instance.curBoxType);
        Runner.RunSeconds(1);
        Host.Execute("key escape");
        Runner.RunSeconds(1);
        Assert.Null(GameObject.Find("QuitGameBoxControl"));
        Assert.Equal(UIBoxType.MainInterface, UIController.Instance.curBoxType);

        Host.Click("MainInterfaceControl", "StartWujingModeOnClick");
        Runner.RunSeconds(1);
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
    public void EndlessModeGoesFromTheHeroBoxToThePlayScene()
    {
        StartMenu(true);
        Runner.RegisterScene("PlayGameScene", () => { });
        Host.Click("MainInterfaceControl", "StartWujingModeOnClick");
        Runner.RunSeconds(2);
        Host.Click("ModelBox", "StartGameOnClick");
        Assert.Equal("PlayGameScene", Application.loadedLevelName);
        Assert.Null(UnityEngine.Object.FindObjectOfType<UIController>());
    }

    [Fact]
    public void EveryBoxInitialisesOnceAndShows()
    {
        StartMenu(true);
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            // The sign-in box, shown at the start, is left out: it would ask again.
            foreach (UIBoxType boxType in Enum.GetValues(typeof(UIBoxType)))
            {
                if (boxType != UIBoxType.SigninBox)
                {
                    GameObject.Find("UIController").SendMessage("Show", boxType);
                    Runner.RunSeconds(1);
                }
            }
            GameObject.Find("UIController").SendMessage("Show", UIBoxType.ShopBox);
            Runner.RunSeconds(1);
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.DoesNotContain("Exception", log.ToString());
        Assert.Equal(6, UIController.Instance.shopBox.ItemContainerTran.childCount);
    }
}
