/*
 * Drives the friend requests view with GameRun's scripted taps, waits and screen dumps. Each test
 * then checks the rendered screen text, the list row components under the current view and the
 * user state kept by the server that GameRun starts. Every view test begins with Open, which
 * starts at HOME with a chosen number of requests and moves to the view; Rows, Tap and
 * ServerRequests only make sense after that. Whenever any request exists, row 0 is the reject-all
 * row, so request rows start at index 1.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The friend requests view, opened from HOME, against the server stand-in.</summary>
public class FriendRequestTests
{
    /// <summary>HOME with the given number of requests from racers 1001, 1002..., then the view.</summary>
    static string Open(int requests)
    {
        // The setting seeds the server with that many requests before HOME loads, so Open(3) gives
        // requests from 1001, 1002 and 1003.
        GameRun.StartAtHome("friendRequests=" + requests);
        return GameRun.Do("tap Friend Requests", "wait 1", "screen");
    }

    static List<Social_FriendRequests_ListObject> Rows
    {
        // Passing false leaves out inactive children, so only rows that are shown are counted;
        // after the wait in Tap, a removed request's row is gone from this list.
        get { return ViewController.current.GetComponentsInChildren<Social_FriendRequests_ListObject>(false).ToList(); }
    }

    static Social_FriendRequests_ListData ListData(Social_FriendRequests_ListObject row)
    {
        // The cast expects every row, the reject-all row included, to carry
        // Social_FriendRequests_ListData.
        return (Social_FriendRequests_ListData)row.listData;
    }

    static string Tap(Button button)
    {
        // The button object is tapped directly rather than by its label, because every row has its
        // own accept and reject buttons. The one-second wait lets the answer arrive and the list
        // rebuild before the screen is read.
        UnityHost.Tap(button.gameObject);
        return GameRun.Do("wait 1", "screen");
    }

    static List<int> ServerRequests
    {
        // Reads user 1, the signed-in player in these tests, straight from server state, so it
        // shows what the server kept rather than what the view shows.
        get { return GameRun.State.Users[1].FriendRequests.Select(r => r.Uid).ToList(); }
    }

    [Fact]
    public void OpeningListsRejectAllFirstThenEachRequestWithItsNameKeyLevelAndAvatar()
    {
        string screen = Open(3);
        Assert.Contains("view: SOCIAL_FRIENDREQUESTS", screen);
        List<Social_FriendRequests_ListObject> rows = Rows;
        // Three requests plus the reject-all row.
        Assert.Equal(4, rows.Count);
        Assert.True(ListData(rows[0]).isRejectAll);
        Assert.Equal(new[] { "Racer1001", "Racer1002", "Racer1003" }, rows.Skip(1).Select(r => ListData(r).friend.name));
        Assert.True(screen.IndexOf("[Reject All]") < screen.IndexOf("[Racer1001]"));
        // Carriage returns are stripped so the match holds for either line ending; each request
        // row shows name, key and level on successive indented lines.
        Assert.Contains("[Racer1002]\n  [1002]\n  [Lv.3]", screen.Replace("\r", ""));
        // Racer1002 races as Kapu.
        Assert.Equal("UI_Icon_Kapu", rows[2].GetComponentInChildren<UserAvatar>().avatarSprite.spriteName);
        Assert.Empty(UnityHost.exceptions);
    }

    [Fact]
    public void WithNoRequestsTheListIsEmptyAndBackReturnsHome()
    {
        string screen = Open(0);
        // With zero requests no reject-all row is built either, so Rows is empty rather than
        // holding one row.
        Assert.Empty(Rows);
        Assert.DoesNotContain("Reject All", screen);
        Assert.Contains("view: HOME", GameRun.Do("tap Back", "wait 1", "screen"));
    }

    [Fact]
    public void TappingARowSelectsItAndTellsTheViewAndASecondTapOpensTheProfile()
    {
        Open(3);
        string screen = GameRun.Do("tap Racer1002", "screen");
        Assert.Contains("Selected: Racer1002", screen);
        // The selected uid lives in runtimeData, so it outlasts the row objects when the list
        // rebuilds.
        Assert.Equal(1002, Game.runtimeData.viewPref_socialFriendRequestListSelectedUserId);
        // Only the tapped row, the second request, gets the Selected background; the other rows
        // keep the plain panel.
        Assert.Equal(new[] { "ListObjectPanel_1", "ListObjectPanel_1Selected", "ListObjectPanel_1" },
            Rows.Skip(1).Select(r => r.mainBackgroundSprite.spriteName));

        // A second tap on the row that is already selected opens the profile dialog instead of
        // selecting it again.
        screen = GameRun.Do("tap Racer1002", "screen");
        Assert.Contains("dialog:\n  Racer1002\n  Lv.3   1002\n  [OK]", screen.Replace("\r", ""));
        Assert.Empty(UnityHost.exceptions);
    }

    [Fact]
    public void TappingTheRejectAllRowSelectsNothing()
    {
        Open(3);
        Tap(Rows[0]);
        // 0 stands for no selection.
        Assert.Equal(0, Game.runtimeData.viewPref_socialFriendRequestListSelectedUserId);
        Assert.DoesNotContain("Selected:", GameRun.Do("screen"));
    }

    [Fact]
    public void AcceptingMakesAFriendAndRejectingDoesNotAndEachLeavesTheList()
    {
        Open(3);
        GameRun.Do("tap Racer1001");
        // Accepting removes Racer1001 and the list rebuilds, so in the next step Rows[1] is
        // Racer1002; the selection is cleared as well.
        string screen = Tap(Rows[1].acceptButton);
        Assert.DoesNotContain("Racer1001", screen);
        Assert.DoesNotContain("Selected:", screen);
        Assert.Equal(new[] { 1001 }, GameRun.State.Users[1].Friends);

        screen = Tap(Rows[1].rejectButton);
        Assert.DoesNotContain("Racer1002", screen);
        Assert.Contains("[Racer1003]", screen);
        // 1001 was accepted and 1002 rejected, so only 1003 is left, both on the server and in
        // filteredFriendRequests.
        Assert.Equal(new[] { 1003 }, ServerRequests);
        Assert.Equal(new[] { 1001 }, GameRun.State.Users[1].Friends);
        Assert.Equal(new[] { 1003 }, Game.runtimeData.filteredFriendRequests.Select(f => f.searchKey));
        Assert.Empty(UnityHost.exceptions);
    }

    [Fact]
    public void ARequestThatTheServerNoLongerHasStaysUntilTheNextAnswer()
    {
        Open(2);
        // The first request is removed on the server only, so the view still shows it; accepting
        // it then brings no dialog and no friend, and the row stays.
        GameRun.State.Users[1].FriendRequests.RemoveAt(0);
        string screen = Tap(Rows[1].acceptButton);
        Assert.DoesNotContain("dialog:", screen);
        Assert.Contains("[Racer1001]", screen);
        Assert.Empty(GameRun.State.Users[1].Friends);

        // Rows[2] is still Racer1002. Rejecting it brings a fresh answer without 1001 or 1002, so
        // the list empties.
        Assert.DoesNotContain("Racer", Tap(Rows[2].rejectButton));
    }

    [Fact]
    public void RejectAllAsksFirstThenRejectsEveryRequestAndEmptiesTheList()
    {
        Open(3);
        Assert.Contains("Reject every friend request?", Tap(Rows[0].rejectAllButton));
        // Cancelling the confirm dialog leaves all four rows in place.
        GameRun.Do("tap cancelButton", "wait 1");
        Assert.Equal(4, Rows.Count);

        Tap(Rows[0].rejectAllButton);
        string screen = GameRun.Do("tap Reject All", "wait 1", "screen");
        Assert.Contains("All requests were rejected.", screen);
        Assert.Empty(Rows);
        Assert.Empty(ServerRequests);
        Assert.Empty(GameRun.State.Users[1].Friends);
        Assert.Empty(UnityHost.exceptions);
    }

    [Fact]
    public void LeagueListDataHoldsAFriendAtItsWidthAndAFixedHeight()
    {
        Data.Friend friend = new Data.Friend(new Dictionary<string, object> { { "uid", 7L }, { "name", "Ann" } });
        // GetWidth returns the width given to the constructor, while GetHeight is 100 whatever the
        // width.
        League_FriendListData data = new League_FriendListData(friend, 320f);
        Assert.Same(friend, data.baseUser);
        Assert.Equal(320f, data.GetWidth());
        Assert.Equal(100f, data.GetHeight());
    }
}
