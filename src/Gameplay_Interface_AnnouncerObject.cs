/*
 * Gameplay_Interface_AnnouncerObject is one entry in the announcer list. It shows the item owner's
 * avatar, the event sprite and a stack of target avatars. Setup fills the entry from the item data
 * and keeps its guid. AddTarget adds a target avatar and refreshes eventCounter and
 * lastUpdateTime. SetToPosition moves the entry into slot 0 to 3 and derives its y, scale, alpha
 * and draw order from the slot.
 */
using System.Collections.Generic;
using UnityEngine;

public class Gameplay_Interface_AnnouncerObject : UIComponent
{
    /// <summary>
    /// Holds the event count passed in by the last Setup or AddTarget.
    /// </summary>
    public int eventCounter = 0;
    [HideInInspector]
    public string guid = string.Empty;

    public tk2dSprite panelSprite;
    public tk2dSprite eventSprite;

    private UserAvatar mainAvatar;
    public Transform mainAvatarContainer_T;


    private List<UserAvatar> subAvatars = new List<UserAvatar>();
    public Transform subAvatarContainer_T;


    public Transform mainJoint_T;
    public Transform subJoint_T;

    private int currentPosition = -1;

    public ITime lastUpdateTime = new ITime();

    private float _alpha = 0;
    public float alpha
    {
        get { return _alpha; }
        set
        {
            _alpha = value;
            panelSprite.color = new Color(1, 1, 1, value);
            // The event sprite stays tinted gray at half brightness while fading along with the
            // rest of the entry.
            eventSprite.color = new Color(0.5f, 0.5f, 0.5f, value);
            if (mainAvatar != null) mainAvatar.alpha = value;
            if (subAvatars != null)
            {
                foreach (var a in subAvatars)
                {
                    a.alpha = value;
                }
            }
        }
    }

    private float _drawOrder;

    public int drawOrder
    {
        set
        {
            // Layers are value for the panel, value+1 for the event sprite and main avatar, then 5
            // apart for each target. For example, slot 2 gives 20, 21, 21, then 21, 26 and 31 for
            // three targets.
            panelSprite.SortingOrder = value;
            eventSprite.SortingOrder = value + 1;

            mainAvatar.drawOrder = value + 1;

            if (subAvatars != null)
            {
                int subCounter = 0;
                foreach (var a in subAvatars)
                {
                    a.drawOrder = value + 1 + subCounter * 5;
                    subCounter++;
                }
            }
        }
    }




    public void Setup(Data.PlayerItemData playerItemData, int eventCounter)
    {
        guid = playerItemData.guid;

        eventSprite.SetSprite(playerItemData.announcerSpriteName);

        mainAvatar = UserAvatar.Create(mainAvatarContainer_T, 0.75f);
        mainAvatar.SetAvatar(playerItemData.owner);

        this.eventCounter = eventCounter;
    }

    public void AddTarget(Data.Player player, int eventCounter)
    {
        var sub = UserAvatar.Create(subAvatarContainer_T, 0.75f);
        sub.SetAvatar(player);

        subAvatars.Add(sub);

        this.eventCounter = eventCounter;

        lastUpdateTime = new ITime();

        SortingSubAvater();
    }

    public void SortingSubAvater()
    {
        // The first-added target gets the largest offset. With three targets they sit at (20,-10),
        // (10,-5) and (0,0), and the newest is at the origin.
        var toatalCounter = subAvatars.Count;
        int counter = 0;
        foreach (var a in subAvatars)
        {
            counter++;
            a.localX = (toatalCounter - counter) * 10;
            a.localY = (toatalCounter - counter) * -5;
        }

        ResetDrawOrder();
    }

    public void SetToPosition(int position)
    {
        if (currentPosition == position) return;
        // Slots outside 0 to 3 are clamped.
        position = Mathf.Clamp(position, 0, 3);

        currentPosition = position;
        ResetDrawOrder();

        iTween.Stop(mainJoint_T.gameObject);

        // For slot n the target y is -100n, and scale and alpha are 0.9^n. For example, slot 2
        // gives y -200, scale and alpha 0.81. Slot 3 gives y -300, scale 0.729, alpha 0.
        var fromPosition = localY;
        var toPosition = currentPosition * -100;

        var fromScale = subJoint_T.localScale.x;
        var toScale = Mathf.Pow(0.9f, currentPosition);

        var fromAlpha = alpha;
        var toAlpha = Mathf.Pow(0.9f, currentPosition);
        if (position == 3) toAlpha = 0;

        // The move tween runs on mainJoint_T, which is why that object's tween is stopped above,
        // so a new slot change restarts from the current values.
        Common.iTweenChange(mainJoint_T.gameObject, 0.3f
            , (offset) =>
            {
                localY = Easing.EaseOutCubic(fromPosition, toPosition, offset);

                var scale = Easing.EaseOutCubic(fromScale, toScale, offset);
                subJoint_T.localScale = new Vector3(scale, scale, scale);
                alpha = Easing.EaseOutCubic(fromAlpha, toAlpha, offset);
            }
        );
    }

    private void ResetDrawOrder()
    {
        // Each slot takes 10 sorting orders; slot 0 starts at 0.
        drawOrder = currentPosition * 10;
    }

    public override void OnWalkIn(float offset)
    {
        alpha = offset;
        base.OnWalkIn(offset);
    }

    public override void OnWalkOut(float offset)
    {
        // Multiplies by the current alpha each frame, so the fade compounds. For example, 1 at
        // offset 0.5 gives 0.5, and offset 0.6 next gives 0.2.
        alpha = alpha * (1 - offset);
        base.OnWalkOut(offset);
    }




}
