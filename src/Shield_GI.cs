/*
 * When fired, plays the shield sound, lengthens the owner's item shield by value2 of the current
 * level setting, does the same for trap immunity under the offensive reforge, adds a further
 * Sirena fairy extension, then destroys itself.
 */
using UnityEngine;

public class Shield_GI : GameplayItemBase 
{ 
    public override void _OnFire ()
    {
        owner.playerControl.PlayAudio ( SfxIds.ITEM_SHIELD_ACTIVE );
		owner.characterData.itemShield.ExtendTime ( itemData.currentLevelSetting.value2, true );

        if (itemData.isReforge && itemData.reforge == (int)ItemReforgeIndex.OFFENSIVE_REFORGE)
            owner.characterData.trapImmunity.ExtendTime(itemData.currentLevelSetting.value2, true);

        if (owner.currentFairyId == (int)FairyEffectManager.Fairy.SIRENA)
        {
            // The fairy amount is passed with false, unlike the base extension above.
            owner.characterData.itemShield.ExtendTime(FairyEffectManager.GetFairyEffect(owner), false);
            if (itemData.isReforge && itemData.reforge == (int)ItemReforgeIndex.OFFENSIVE_REFORGE)
                owner.characterData.trapImmunity.ExtendTime(FairyEffectManager.GetFairyEffect(owner), false);
        }

        // Destroying the item only after all extensions are applied.
        Destroy ( gameObject );
    }
}
