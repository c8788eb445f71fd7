/*
 * Renders one row of the friend-request list, in one of two forms chosen by its data: a request
 * row with the sender's name, search key, level icon and avatar, or a single reject-all row. Reset
 * reads the row's data, creates the labels on first use, switches between the two root objects and
 * then sets the draw order. Avatar and level icon are created lazily and kept for reuse when the
 * row is recycled. Taps accept or reject one request, or open a confirmation dialog that rejects
 * every pending request.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Social_FriendRequests_ListObject : ListAreaItemObject
{
	public bool isRejectAll = false;
	
	public Transform[] labelContainers_Ts;
	public Transform avatarContainer_T;
	private UserAvatar _avatar;
	public Button acceptButton;
	public Button rejectButton;
	public Button rejectAllButton;

	public Transform normalRoot;
	public Transform rejectAllRoot;

	private Social_FriendRequests_ListData friendListData;

	public tk2dBaseSprite mainBackgroundSprite;
	public tk2dSprite typeSprite;

	public Transform levelJoint_T;
	private GameLevelIcon _levelIcon;

	private Color mainColor = Common.HexToColor("#645645");
	private Color subColor = Common.HexToColor("#837058");
	private Color lightColor = new Color(0.95f, 0.95f, 0.95f, 1f);

	private Label[] labels = new Label[10];
	
	private UserAvatar avatar
	{
		get
		{
			if ( _avatar == null )
			{
				_avatar = UserAvatar.Create(avatarContainer_T, 1.0f);
			}
			return _avatar;
		}
	}

	/// <summary>
	/// Creates only the first three label slots, once each, so repeated Reset calls on a recycled
	/// row reuse the same labels.
	/// </summary>
	private void SetupLabel()
	{
		if ( labels[0] == null )
		{
			labels[0] = AddLabel(labelContainers_Ts[0]).SetSize(5.8f).SetTextAnchor(TextAnchor.MiddleLeft).SetColor(mainColor).SetBold(true);
		}

		if ( labels[1] == null )
		{
			labels[1] = AddLabel(labelContainers_Ts[1]).SetSize(5.2f).SetTextAnchor(TextAnchor.MiddleLeft).SetColor(subColor);
		}

		if ( labels[2] == null )
		{
			labels[2] = AddLabel(labelContainers_Ts[2]).SetSize(6.0f).SetTextAnchor(TextAnchor.MiddleLeft).SetColor(mainColor);
		}
	}

	/// <summary>
	/// Layers the row's parts above its sprites: with 510, the level icon gets 520, the avatar 530
	/// and the labels 540; empty label slots are skipped.
	/// </summary>
	public int drawOrder
	{
		set
		{
			spritesDrawOrder = value;
			avatar.drawOrder = value + 20;
			for (int i = 0; i < labels.Length; i++)
			{
				if ( labels[i] != null )
				{
					labels[i].drawOrder = value + 30;
				}
			}
			levelIcon.drawOrder = value + 10;
		}
	}

	private GameLevelIcon levelIcon
	{
		get
		{
			if ( _levelIcon == null )
			{
				_levelIcon = GameLevelIcon.Create(levelJoint_T);
			}
			return _levelIcon;
		}
	}

	public override void Reset()
	{
		SetupLabel();

		// The cast throws if the list was built with another data type; the panel only builds
		// Social_FriendRequests_ListData.
		this.friendListData = (Social_FriendRequests_ListData)listData;
		// The reject-all row carries a null friend, so only this branch may touch
		// friendListData.friend.
		if ( friendListData.isRejectAll == false )
		{
			normalRoot.gameObject.SetActive(true);
			rejectAllRoot.gameObject.SetActive(false);
			labels[0].SetText(friendListData.friend.name).Commit();
			typeSprite.SetSprite("badgeUid");
			labels[1].SetText(friendListData.friend.searchKeyObject.name).Commit();

			levelIcon.Setup(friendListData.friend);
			avatar.SetAvatar(friendListData.friend);

			if ( friendListData.isSelected )
			{
				mainBackgroundSprite.SetSprite("ListObjectPanel_1Selected");
			}
			else
			{
				mainBackgroundSprite.SetSprite("ListObjectPanel_1");
			}
		}
		else
		{
			normalRoot.gameObject.SetActive(false);
			rejectAllRoot.gameObject.SetActive(true);
			labels[2].SetText(Translate.T("ui.social.friendrequest.rejectAll")).Commit();
		}

		// Setting drawOrder goes through the avatar and levelIcon getters, so both are created
		// even on the reject-all row.
		drawOrder = 510;

		base.Reset();
	}

	public override void OnButtonTap(Button button)
	{
		if ( button == acceptButton )
		{
			// Handles only the tapped row's friend and passes no completion callback.
			friendListData.friend.AcceptFriendRequest(null);
		}
		else if ( button == rejectButton )
		{
			friendListData.friend.RejectFriendRequest(null);
		}
		else if ( button == rejectAllButton )
		{
			RejectAll();
		}

		base.OnButtonTap(button);
	}

	private void RejectAll()
	{
		DialogSetting dialogSetting = new DialogSetting();
		dialogSetting.SetTitle("@dialog.social.friendrequest.rejectAll.title");
		dialogSetting.SetSubTitle("@dialog.social.friendrequest.rejectAll.description");
		dialogSetting.SetCancelButton(null);
		dialogSetting.SetDialogIcon("UI_Icon_FriendRequest_Reject", 1f);
		dialogSetting.AddButton
		(
			new DialogSetting.ButtonSetting
			(
				"@ui.social.friendrequest.rejectAll",
				() =>
				{
					// Takes every entry of friendRequests, not the filtered list the panel shows,
					// and ToList copies them into a new list before the request is sent.
					List<Data.BaseUser> friendRequests = Game.runtimeData.friendRequests.Values.Cast<Data.BaseUser>().ToList();
					// The follow-up dialog is shown only when this callback runs, after the reject
					// request completes.
					new API.Friend.RequestReject(friendRequests, () =>
					{
						DialogSetting _dialogSetting = new DialogSetting();
						_dialogSetting.SetTitle("@dialog.social.friendrequest.rejectAll.title");
						_dialogSetting.SetSubTitle("@dialog.social.friendrequest.rejectAll.description.ok");
						_dialogSetting.SetDialogIcon("UI_Icon_FriendRequest_Reject", 1f);
						_dialogSetting.AddButton("@button.ok", null, true);
						DialogController.Show(_dialogSetting);
					}).Request(true);
				},
				"GrowButton_Reject",
				"GrowButton_RejectHover",
				new Color(1f, 1f, 1f, 1f),
				true
			)
		);
		DialogController.Show(dialogSetting);
	}
}
