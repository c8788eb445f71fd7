/*
 * Plays the landing and login flows from a fresh start, checking the screen, the saved account
 * data and the accounts and users the server keeps. StartToButtons leaves the game at the three
 * login buttons, and AccountLogin and StartWithAccountBob build on it. PlatformCharacter reads the
 * character last dressed on the home platform, so it only holds once a login has reached HOME.
 */
using System.Linq;
using Facebook.Unity;
using GameServerStandIn;
using UnityEngine;
using Xunit;

/// <summary>The landing and login flows, from the start, against the server stand-in.</summary>
public class LoginTests
{
    static CharacterId PlatformCharacter
    {
        // Reads lastOutlookSet, so it reports the character last applied on the platform, not the
        // one held on the server.
        get { return Game.GetActivity().characterPlatformControl.characterPlatform.characterObject.lastOutlookSet.characterId; }
    }

    [Fact]
    public void FirstStartRunsTheStepsThenShowsTheThreeLoginButtons()
    {
        GameRun.Start();
        // At 2.5 seconds the startup steps are still running; three seconds later the buttons are
        // shown.
        Assert.Contains("Signing in...", GameRun.Do("wait 2.5", "screen"));
        string screen = GameRun.Do("wait 3", "screen");
        Assert.Contains("[Login with Facebook]", screen);
        Assert.Contains("[Guest Login]", screen);
        Assert.Contains("[Account Login]", screen);
    }

    [Fact]
    public void GuestLoginMakesAnAccountThenPicksACharacterAndReachesHome()
    {
        GameRun.StartToButtons();
        Assert.Contains("Play as a Guest?", GameRun.Do("tap Guest Login", "wait 1", "screen"));
        Assert.Contains("view: REGISTER_SELECTCHARACTER", GameRun.Do("tap Play as Guest", "wait 2", "screen"));
        // Picking Kapu stores character 3 on the user of the saved uid.
        Assert.Contains("view: HOME", GameRun.Do("tap Kapu", "wait 2", "screen"));

        // A fresh AccountData reads what the login saved.
        Data.AccountData saved = new Data.AccountData();
        Assert.True(saved.haveLoginData);
        Assert.Equal(3, GameRun.State.Users[saved.uid].CharacterId);
        Assert.Equal(CharacterId.KAPU, PlatformCharacter);
        Assert.True(Game.GetActivity().characterPlatformControl.characterPlatform.gameObject.activeInHierarchy);
    }

    [Fact]
    public void CancellingTheGuestDialogBringsTheButtonsBack()
    {
        GameRun.StartToButtons();
        // Cancelling the dialog creates no account on the server.
        string screen = GameRun.Do("tap Guest Login", "wait 1", "tap cancelButton", "wait 1", "screen");
        Assert.DoesNotContain("dialog:", screen);
        Assert.Contains("[Guest Login]", screen);
        Assert.Empty(GameRun.State.Accounts);
    }

    static string AccountLogin(string name, string password)
    {
        // Each field is tapped to focus it before typing.
        return GameRun.Do("tap Account Login", "wait 1", "tap Account name", "type " + name, "tap Password", "type " + password, "tap Login", "wait 2", "screen");
    }

    [Fact]
    public void AccountLoginWithANewNameOpensThatAccount()
    {
        GameRun.StartToButtons();
        // An unknown name with a password creates that account on the server rather than failing.
        Assert.Contains("view: REGISTER_SELECTCHARACTER", AccountLogin("alice", "secret1"));
        Account account = GameRun.State.Accounts.Values.Single();
        Assert.Equal("alice", account.AccName);
        Assert.Equal("secret1", account.AccPwd);
        Assert.Equal("alice", PPs.userData.accName);
    }

    /// <summary>From the start to the buttons, with an account "bob_1" of password "pass" on the server.</summary>
    static Account StartWithAccountBob()
    {
        GameRun.StartToButtons();
        // The account is created straight in server state, so the client knows nothing of it until
        // it logs in.
        Account account = GameRun.State.CreateAccount();
        account.AccName = "bob_1";
        account.AccPwd = "pass";
        return account;
    }

    [Fact]
    public void AccountLoginWithANameAndItsPasswordSignsIntoThatAccount()
    {
        Account account = StartWithAccountBob();
        // With character 4 already set, the login skips character selection, goes home and shows
        // PAGO.
        GameRun.State.Users[account.Uid].CharacterId = 4;
        Assert.Contains("view: HOME", AccountLogin("bob_1", "pass"));
        Assert.Equal(account.Uid, PPs.userData.currentUid);
        Assert.Equal(CharacterId.PAGO, PlatformCharacter);
    }

    [Fact]
    public void AccountLoginWithAWrongPasswordSaysSoAndBringsTheButtonsBack()
    {
        StartWithAccountBob();
        Assert.Contains("Wrong Password", AccountLogin("bob_1", "other"));
        Assert.Contains("[Account Login]", GameRun.Do("tap OK", "wait 1", "screen"));
    }

    [Fact]
    public void AccountLoginWithAnInvalidNameSaysSoWithoutAsking()
    {
        GameRun.StartToButtons();
        // The space in the name fails the client's check, so no account is made on the server.
        Assert.Contains("Invalid Account", AccountLogin("a b", "pass"));
        Assert.Empty(GameRun.State.Accounts);
    }

    [Fact]
    public void FacebookLoginSignsInTheStandInUsersAccount()
    {
        GameRun.StartToButtons();
        Assert.Contains("view: REGISTER_SELECTCHARACTER", GameRun.Do("tap Login with Facebook", "wait 2", "screen"));
        // The server account keeps the token that FB's sign-in handed over.
        Assert.Equal(FB.StandIn.token, GameRun.State.Accounts.Values.Single().FacebookToken);
    }

    [Fact]
    public void AFailedFacebookSignInShowsTheFacebookErrorDialog()
    {
        GameRun.StartToButtons();
        // Set before tapping, so the sign-in fails and no account is made.
        FB.StandIn.signInFails = true;
        Assert.Contains("Facebook Login Failed", GameRun.Do("tap Login with Facebook", "wait 2", "screen"));
        Assert.Empty(GameRun.State.Accounts);
    }

    [Fact]
    public void AStartWithASavedAccountGoesStraightHome()
    {
        GameRun.StartToButtons();
        GameRun.Do("tap Guest Login", "wait 1", "tap Play as Guest", "wait 2", "tap Liz", "wait 2");
        // Restart Game reloads with the saved account, so no buttons appear and home shows Liz;
        // the racing ad and ad hoc textures are loaded on the way.
        string screen = GameRun.Do("tap Restart Game", "wait 6", "screen");
        Assert.Contains("view: HOME", screen);
        Assert.DoesNotContain("[Guest Login]", screen);
        Assert.Equal(CharacterId.LIZ, PlatformCharacter);
        Assert.True(Game.runtimeData.racingAdsTexture != null);
        Assert.True(Game.runtimeData.adHocs.Single().texture != null);
    }
}
