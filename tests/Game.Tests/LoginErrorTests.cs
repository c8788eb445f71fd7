/*
 * Makes the server that GameRun starts give each login error through settings such as ban,
 * maintenance or revoke, then drives the game and checks the screen text. GuestLogin runs from the
 * login buttons through the guest dialog, so each error appears where a guest login would have
 * finished. LoginRuleTests calls the ban parsing and account rules directly. It also checks that
 * GetAll follows a changed API address and takes presets and translations from the server.
 */
using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;

/// <summary>The server's error replies during login, each produced by the server stand-in's state.</summary>
public class LoginErrorTests
{
    static string GuestLogin(params string[] settings)
    {
        GameRun.StartToButtons(settings);
        // Two seconds after confirming, the server's reply has been shown.
        return GameRun.Do("tap Guest Login", "wait 1", "tap Play as Guest", "wait 2", "screen");
    }

    [Fact]
    public void APermanentBanShowsTheBannedDialog()
    {
        string screen = GuestLogin("ban=1");
        Assert.Contains("Account Banned", screen);
        Assert.Contains("This account has been banned.", screen);
    }

    [Fact]
    public void ATemporaryBanShowsItsDateAndDays()
    {
        // "1:3" bans user 1 for 3 days; the message's date is the server's ban start, formatted
        // through ITime the way the client does it.
        string screen = GuestLogin("ban=1:3");
        Assert.Contains("Account Suspended", screen);
        string date = new ITime(GameRun.State.Bans[1].BannedStart).ToDateTimeString();
        Assert.Contains("This account is suspended for 3 days from " + date + ".", screen);
    }

    [Fact]
    public void MaintenanceOpensItsPageAndRestartLoadsAgainAfterFiveSeconds()
    {
        GameRun.Start("maintenance=true");
        Assert.Contains("Server Maintenance", GameRun.Do("wait 2", "screen"));
        string screen = GameRun.Do("tap Details", "screen");
        // No login has happened, so the maintenance page is opened with uid 0, an empty session
        // and the screen size.
        Assert.Contains("web view: " + GameRun.Server.Address + "/notice/maintenance?uid=0&session=&lang=en&w=1136&h=640", screen);
        // Tapping the web view object closes it.
        Assert.DoesNotContain("web view:", GameRun.Do("tap uniWebViewObject_Prefab(Clone)", "wait 0.1", "screen"));

        GameRun.Do("tap Restart");
        // Maintenance is turned off after Restart so that the reload succeeds; at 4.9 seconds the
        // game is still waiting, and it loads once five seconds have passed.
        GameRun.State.Maintenance = false;
        Assert.Contains("Loading...", GameRun.Do("wait 4.9", "screen"));
        string loaded = GameRun.Do("wait 5", "screen");
        Assert.Contains("[Guest Login]", loaded);
        // The reload goes straight to the buttons without the game data loading step.
        Assert.DoesNotContain("Loading game data...", loaded);
    }

    [Fact]
    public void AnExpiredVersionOpensTheUpdatePage()
    {
        // A minimum build of 2 leaves the running build below it.
        GameRun.Start("minBuildVersion=2");
        Assert.Contains("Update Required", GameRun.Do("wait 2", "screen"));
        Assert.Contains("web view: " + GameRun.Server.Address + "/notice/version?", GameRun.Do("tap Update", "screen"));
    }

    [Fact]
    public void AUidSecretFailureCanClearTheAccount()
    {
        string screen = GuestLogin("revoke=1");
        Assert.Contains("Login Failed", screen);
        Assert.Contains("Clear the account saved", GameRun.Do("tap Clear Account", "wait 1", "screen"));
        Assert.Contains("[Guest Login]", GameRun.Do("tap Clear", "wait 2", "screen"));
        // Clearing removes the saved uid and secret, so a fresh AccountData finds no login data.
        Assert.False(new Data.AccountData().haveLoginData);
    }

    [Fact]
    public void AUidSecretFailureCanRestartTheLogin()
    {
        GuestLogin("revoke=1");
        // Clearing the revoke on the server lets the restarted login go through to character
        // selection.
        GameRun.State.RevokedUids.Clear();
        Assert.Contains("view: REGISTER_SELECTCHARACTER", GameRun.Do("tap Restart", "wait 2", "screen"));
    }

    [Fact]
    public void AnAccountNameThatNoLongerMatchesIsAUidSecretFailure()
    {
        GameRun.StartToButtons();
        GameRun.Do("tap Account Login", "wait 1", "tap Account name", "type carol", "tap Password", "type pass", "tap Login", "wait 2");
        // Changing the password on the server makes the saved account's login fail after the
        // restart, and it shows as the same uid secret failure.
        GameRun.State.Accounts.Values.Single().AccPwd = "changed";
        Assert.Contains("Login Failed", GameRun.Do("tap Restart Game", "wait 6", "screen"));
    }

    [Fact]
    public void NewAccountRetriesWhileTheServerIsBusyAndReportsAFailure()
    {
        // The server answers busy twice and the client keeps retrying; five seconds later the
        // account exists and selection is shown.
        GuestLogin("newAccountRetries=2");
        Assert.Contains("view: REGISTER_SELECTCHARACTER", GameRun.Do("wait 5", "screen"));
        string screen = GuestLogin("newAccountFail=true");
        Assert.Contains("Account Not Created", screen);
        Assert.Contains("[Guest Login]", GameRun.Do("tap OK", "wait 1", "screen"));
    }
}

/// <summary>The rules that login rests on.</summary>
public class LoginRuleTests
{
    [Fact]
    public void BannedDetailTellsPermanentFromTemporaryBans()
    {
        ApiJson.GameApi.BannedDetail permanent = new ApiJson.GameApi.BannedDetail("{\"isPermanent\":true,\"bannedStart\":0,\"days\":0}");
        Assert.True(permanent.isPermanent);
        ApiJson.GameApi.BannedDetail temporary = new ApiJson.GameApi.BannedDetail("{\"isPermanent\":false,\"bannedStart\":1700000000,\"days\":7}");
        Assert.False(temporary.isPermanent);
        // bannedStart is kept as an ITime with the same timestamp.
        Assert.Equal(1700000000, temporary.bannedStartITime.timestamp);
        Assert.Equal(7, temporary.days);
    }

    [Fact]
    public void AccountDataIsValidOnlyWithinItsNameAndPasswordRules()
    {
        // Names of 4 and of 16 characters pass while 3 fails; a space fails in either field, and
        // so does a 17-character password.
        Assert.True(Data.AccountData.isAccValid("abcd", "1234"));
        Assert.True(Data.AccountData.isAccValid("Name_16_chars_ok", "p@ss!"));
        Assert.False(Data.AccountData.isAccValid("abc", "1234"));
        Assert.False(Data.AccountData.isAccValid("name with space", "1234"));
        Assert.False(Data.AccountData.isAccValid("abcd", "12 34"));
        Assert.False(Data.AccountData.isAccValid("abcd", "12345678901234567"));
        // Login data needs both a nonzero uid and a nonempty secret.
        Assert.False(new Data.AccountData(0, "secret").haveLoginData);
        Assert.False(new Data.AccountData(5, "").haveLoginData);
        Assert.True(new Data.AccountData(5, "secret").haveLoginData);
    }

    [Fact]
    public void GetAllTakesAChangedApiAddressAndAsksAgainThere()
    {
        GameRun.Start();
        // A second server on another port; the first server's GetAll answer then names it as the
        // API address.
        GameServer moved = GameServer.Start(GameRun.Server.Address.Replace("47291", "47292"));
        try
        {
            GameRun.State.ApiServerAddress = moved.Address;
            Assert.Contains("[Guest Login]", GameRun.Do("wait 6", "screen"));
            Assert.Equal(moved.Address, RSProductionData.Get().apiServerAddress);
            GameRun.Do("tap Guest Login", "wait 1", "tap Play as Guest", "wait 2");
            // The new account is made only on the moved server, none on the first.
            Assert.Single(moved.State.Accounts);
            Assert.Empty(GameRun.State.Accounts);
        }
        finally
        {
            moved.Stop();
        }
    }

    [Fact]
    public void GetAllUpdatesTheCharacterPresetsFromTheServer()
    {
        GameRun.Start();
        // The price is changed on the server after the start, and the GetAll answer two seconds
        // later carries it into the presets under KAPU.
        GameRun.State.Characters[2].Price = 1234;
        GameRun.Do("wait 2");
        Assert.Equal(1234, RSProductionData.Get().characterSettingPresetDict[CharacterId.KAPU].price);
    }

    [Fact]
    public void TheServersTranslationsReplaceTheBuiltInTexts()
    {
        // The setting overrides one key's text in the server's translations.
        GameRun.StartToButtons("translation=ui.landing.guestlogin=Play as Guest Now");
        Assert.Contains("[Play as Guest Now]", GameRun.Do("screen"));
    }
}
