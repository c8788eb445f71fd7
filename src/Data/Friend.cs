namespace Data
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A player who asked to be a friend. Accepting or rejecting goes through the server, which
    /// answers the requests that are left.
    /// </summary>
    public class Friend : BaseUser
    {
        public Friend(Dictionary<string, object> json)
            : base(json)
        {
        }

        public void AcceptFriendRequest(Action onComplete)
        {
            new API.Friend.RequestAccept(this, onComplete).Request();
        }

        public void RejectFriendRequest(Action onComplete)
        {
            new API.Friend.RequestReject(new List<BaseUser>() { this }, onComplete).Request();
        }
    }
}
