using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// What the server told this run of the game.
/// </summary>
public class RuntimeData
{
    public Data.User user;
    public List<AdHoc> adHocs;
    public string racingAdsUrl;
    public Texture2D racingAdsTexture;
    public Dictionary<int, Data.Friend> friendRequests = new Dictionary<int, Data.Friend>();
    public List<Data.Friend> filteredFriendRequests = new List<Data.Friend>();
    public int viewPref_socialFriendRequestListSelectedUserId;

    public void UpdateUser(ApiJson.GameApi.User userJson)
    {
        user = new Data.User(userJson);
    }

    /// <summary>
    /// The friend requests as the server last sent them, by the requester's search key. The friend
    /// requests view, when it is on screen, shows them again.
    /// </summary>
    public void UpdateFriendRequests(List<Dictionary<string, object>> friendRequestsJson)
    {
        friendRequests = new Dictionary<int, Data.Friend>();
        filteredFriendRequests = new List<Data.Friend>();
        foreach (Dictionary<string, object> friendJson in friendRequestsJson)
        {
            Data.Friend friend = new Data.Friend(friendJson);
            friendRequests[friend.searchKey] = friend;
            filteredFriendRequests.Add(friend);
        }

        Social_FriendRequests_View view = ViewController.current as Social_FriendRequests_View;
        if (view != null)
        {
            view.Refresh();
        }
    }
}
