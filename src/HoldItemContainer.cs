/*
 * Shows the player's current item as a small model spinning on a joint. Each physics tick
 * FixedUpdate spins mainJoint_T about the vertical axis and keeps the shown model in step with
 * characterData, adding one when a ready item is held and destroying it when the item is gone or
 * its id changes. For players other than the local one, the DISGUISE talent shows a generic box
 * instead of the real item.
 */
using Data;
using UnityEngine;

public class HoldItemContainer : iMono
{
    public PlayerControl playerControl;
    private GameObject holdingItem;
    public Transform mainJoint_T;
    public GameObject theBoxPrefab;
    /// <summary>
    /// Starts at -1 before any item is shown; compared with the held item's id to detect a swap.
    /// </summary>
    private int currentItemId = -1;

    /// <summary>
    /// Spin in degrees per second, scaled by Time.deltaTime each tick.
    /// </summary>
    public float rotation = 160f;

    private bool isHoldingItem
    {
        get
        {
            return holdingItem != null;
        }
    }

    public static HoldItemContainer Create(PlayerControl playerControl, Transform parent)
    {
        HoldItemContainer holdItemContainer = PrefabLoader.Load<HoldItemContainer>(PrefabID.HoldItemContainer_Prefab, parent);
        holdItemContainer.playerControl = playerControl;
        return holdItemContainer;
    }

    public void RemoveItem(bool isInstant = true)
    {
        if (null != holdingItem)
        {
            DestroyObject(holdingItem.gameObject);
        }
    }

    public void AddItem(ItemData itemData)
    {
        currentItemId = itemData.itemId;
        //check talent
        if (playerControl.player.userTalentManager.talentDataDict[(int)TalentId.DISGUISE].isLearnt
            && !playerControl.player.isMe)
        {
            // Other players see a box, but the owner always sees the real item.
            holdingItem = Instantiate(theBoxPrefab);
        }
        else
        {
            holdingItem = Instantiate(itemData.holdingItemPrefab);
        }
        holdingItem.transform.parent = mainJoint_T;
        holdingItem.transform.localPosition = Vector3.zero;
        // Quarter scale relative to the joint.
        holdingItem.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
        holdingItem.transform.localEulerAngles = Vector3.zero;
    }

    public void Hide(bool toHide)
    {
        if (null != mainJoint_T)
        {
            mainJoint_T.gameObject.SetActive(!toHide);
        }
    }

    void FixedUpdate()
    {
        if (null == playerControl)
        {
            return;
        }

        mainJoint_T.Rotate(0, rotation * Time.deltaTime, 0);
        // Zeroing x and z after the spin keeps the joint upright whatever rotation it picked up.
        mainJoint_T.eulerAngles = new Vector3(0, mainJoint_T.eulerAngles.y, 0);

        if (playerControl.player.characterData.haveItem
            && playerControl.player.characterData.currentItem.isItemReady)
        {
            if (!isHoldingItem)
            {
                AddItem(playerControl.player.characterData.currentItem);
            }
            else
            {
                if (currentItemId != playerControl.player.characterData.currentItem.itemId)
                {
                    // A swap only destroys the old model; the new one is added on a later tick,
                    // once the destroyed object compares equal to null.
                    RemoveItem(true);
                }
            }
        }
        else
        {
            if (isHoldingItem)
            {
                RemoveItem(true);
            }
        }
    }
}
