/*
 * Builds the friend request screen. OnPreLoading lays out the back button, the picked-request
 * label and the list panel, gives the panel ShowSelected as its pick callback, and refreshes
 * before calling the base, so the list is filled before the view walks in. RuntimeData calls
 * Refresh again when new requests arrive while this view is current.
 */
using UnityEngine;
using System;

/// <summary>
/// The friend requests: the list, the request that was picked last, and a button back to HOME.
/// </summary>
public class Social_FriendRequests_View : View
{
    public Social_FriendRequests_ListPanel listPanel;
    public GrowButton backButton;
    Label selectedLabel;

    protected override ViewIndex _GetViewIndex()
    {
        return ViewIndex.SOCIAL_FRIENDREQUESTS;
    }

    public override void OnPreLoading(Action onComplete)
    {
        backButton.SetText("@button.back", Color.white, 8)
            .SetBackgroundSprite("GrowButton_Yellow", "GrowButton_YellowHover")
            .SetSize(160, 70)
            .Commit();
        backButton.localX = -canvasWidth / 2f + 100f;
        backButton.localY = canvasHeight / 2f - 50f;
        selectedLabel = AddLabel(transform).SetSize(6f);
        selectedLabel.localY = canvasHeight / 2f - 50f;
        listPanel.localY = -50f;
        // Setup must come before the first Refresh. The list's height leaves 100 units of the
        // canvas for the top row.
        listPanel.Setup(canvasHeight - 100f, ShowSelected);
        Refresh();

        base.OnPreLoading(onComplete);
    }

    /// <summary>
    /// Shows the requests in the runtime data, and the picked one while it is among them.
    /// </summary>
    public void Refresh()
    {
        listPanel.Refresh();
        Data.Friend friend;
        // When the picked id is not a current requester, friend stays null and the label is
        // cleared.
        Game.runtimeData.friendRequests.TryGetValue(Game.runtimeData.viewPref_socialFriendRequestListSelectedUserId, out friend);
        ShowSelected(friend);
    }

    void ShowSelected(Data.Friend friend)
    {
        selectedLabel.SetText(friend == null ? string.Empty : Translate.T("ui.social.friendrequest.selected", "@name", friend.name)).Commit();
    }

    public override void OnButtonEvent(Button button, ButtonEventId buttonEventId, TouchEvent touchEvent)
    {
        listPanel.OnButtonEvent(button, buttonEventId, touchEvent);
        // The panel gets every event first; the base then turns taps into OnButtonTap.
        base.OnButtonEvent(button, buttonEventId, touchEvent);
    }

    public override void OnButtonTap(Button button)
    {
        if (button == backButton)
        {
            ViewController.SwitchView(ViewIndex.HOME);
        }
    }
}
