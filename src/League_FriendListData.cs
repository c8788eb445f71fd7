/*
 * List item data holding a BaseUser, with a fixed height of 100 and the width given at
 * construction.
 */
using UnityEngine;
using Data;

public class League_FriendListData : ListAreaItemData
{
    public League_FriendListData(BaseUser baseUser, float width)
    {
        this.baseUser = baseUser;
        this.width = width;
    }

    public BaseUser baseUser;
    private float width;
    override public float GetWidth()
    {
        return width;
    }
    override public float GetHeight()
    {
        return 100f;
    }
}
