/*
 * Builds and refreshes the scrolling friend-request list. Setup must run before Refresh, because
 * Refresh creates the list area from the setting Setup stores. Each Refresh rebuilds the row data
 * from the filtered requests, putting a reject-all row first whenever any exist. Tapping a request
 * row stores its search key, redraws the visible rows and reports the friend to the callback;
 * double-tapping opens a dialog for that friend.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Social_FriendRequests_ListPanel : UIComponent
{
	private List<Social_FriendRequests_ListData> friendListDatas = new List<Social_FriendRequests_ListData>();
	private Action<Data.Friend> onSelectedFriend;
	
	public Transform mainJoint_T;
	private ListArea listArea;
	private float listHeight;
	private ListArea.Setting listSetting;
	
	private Color mainColor = Common.HexToColor("#645645");
	
	public void Setup(float listHeight, Action<Data.Friend> onSelectedFriend)
	{
		this.onSelectedFriend = onSelectedFriend;

		listSetting = new ListArea.Setting()
		{
			direction = Direction.VERTICAL,
			canvasSize = new Vector2(720, listHeight),
			scrollBar = null,
			padding = new RectOffset(20, 20, 5, 5),
			itemPrefabId = PrefabID.Social_FriendRequests_ListItem_Prefab,
			onListItemTapped = OnItemSelected,
			onListItemDoubleTapped = (index, d, o) =>
			{
				Social_FriendRequests_ListData friendListData = (Social_FriendRequests_ListData)d;
				if ( friendListData.isRejectAll == false )
				{
					// The index is the position in friendListDatas, not the data's own index
					// field.
					DialogController.Show(friendListDatas[index].friend);
				}
			},
		};
	}

	private void RefreshListData()
	{
		// Replaced on every refresh, so the rows always mirror the current filtered requests.
		friendListDatas = new List<Social_FriendRequests_ListData>();

		if ( Game.runtimeData.filteredFriendRequests.Count > 0 )
		{
			friendListDatas.Add
			(
				new Social_FriendRequests_ListData()
				{
					index = -1,
					friend = null,
					isRejectAll = true,
				}
			);
		}
		
		// With two requests A and B, the list is [reject-all (index -1), A (0), B (1)], and
		// tapping B yields list position 2, which maps to friendListDatas[2].
		int i = 0;
		Game.runtimeData.filteredFriendRequests.ForEach
		(
			(friend) =>
			{
				friendListDatas.Add
				(
					new Social_FriendRequests_ListData()
					{
						index = i,
						friend = friend,
						isRejectAll = false,
					}
				);
				i++;
			}
		);
	}
	
	public void Refresh()
	{
		RefreshListData();
		
		// Created only once; later refreshes rebuild the same list area.
		if (listArea == null)
		{
			listArea = ListArea.Create(listSetting, mainJoint_T);
		}
		listArea.Build(friendListDatas.ToArray());
		listArea.topMask.GetComponent<Renderer>().sortingOrder = 500;
		listArea.bottomMask.GetComponent<Renderer>().sortingOrder = 500;
	}
	
	void OnItemSelected(int index, ListAreaItemData itemData, ListAreaItemObject itemObject)
	{
		Social_FriendRequests_ListData friendListData = (Social_FriendRequests_ListData)itemData;
		if ( friendListData.isRejectAll == false )
		{
			Data.BaseUser user = friendListDatas[index].friend;
			Game.runtimeData.viewPref_socialFriendRequestListSelectedUserId = user.searchKey;

			listArea.GetCurrentListObjects().ForEach
			(
				(listObject) =>
				{
					// Reset redraws each visible row, including its selected or plain background.
					listObject.Reset();
				}
			);

			onSelectedFriend(friendListDatas[index].friend);
		}
	}
	
	public override void OnButtonEvent(Button button, ButtonEventId buttonEventId, TouchEvent touchEvent)
	{
		// Events arriving before the first Refresh are ignored.
		if (listArea != null)
		{
			listArea.OnButtonEvent(button, buttonEventId, touchEvent);
		}
	}
}
