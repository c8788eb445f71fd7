/// <summary>
/// One row of the friend request list: a request, or the reject-all row.
/// </summary>
public class Social_FriendRequests_ListData : ListAreaItemData
{
    public int index;
    public Data.Friend friend;
    public bool isRejectAll;

    /// <summary>
    /// The request whose requester the player picked last.
    /// </summary>
    public bool isSelected
    {
        get { return !isRejectAll && friend.searchKey == Game.runtimeData.viewPref_socialFriendRequestListSelectedUserId; }
    }

    public override float GetWidth()
    {
        return 680f;
    }

    public override float GetHeight()
    {
        return 100f;
    }
}
