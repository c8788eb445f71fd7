/*
 * Shows the local player's skill meter and two item slots, and drives the item roll animation.
 * Create loads the panel from the pool, wires the click callbacks and runs Setup, which fixes
 * sorting orders, hides both item icons and scales the particle systems. Refresh is meant to be
 * called repeatedly. Each call redraws the MP bar only when the ratio changes, syncs the item
 * icons through currentMainItemId and currentSpareItemId, toggles the skill icon, and calls
 * rolling() every rollingInterval seconds. rolling() swaps random icons while an item isn't ready
 * and sets those same ids, so that Refresh shows the real icon once the roll ends.
 */
using UnityEngine;
using System;

using Library;
using Data;

public class Gameplay_Interface_ItemSkillPanel : UIComponent
{
    [HideInInspector]
    public Gameplay_Interface gameplayInterface;
    public Action onSkillButtonClicked;
    public Action onItemButtonClicked;

    public AudioSource itemRolling_AS;
    public AudioClip itemRollDone_Clip;

    public ParticleSystem mainItemSmokePS;
    public ParticleSystem spareItemSmokePS;

    public ParticleSystem mainItemRollingCiclePS;
    public ParticleSystem mainItemRollingSparkPS;

    public ParticleSystem spareItemRollingCiclePS;
    public ParticleSystem spareItemRollingSparkPS;

    public tk2dSprite panelSprite;
    public tk2dSprite panelBaseSprite;
    public Renderer mpBar_R;
    public Renderer mpBar2_R;

    public Button itemButton;
    public Button skillButton;

    public tk2dSprite mainItemSprite;
    public tk2dSprite spareItemSprite;
    public tk2dSprite skillItemSprite;

    /// <summary>
    /// Time since the last rolling() call. Refresh resets it to 0 after each call, so a random icon
    /// is shown about every 0.08 s.
    /// </summary>
    float rollingCounter = 0f;
    bool isSkillOn;
    bool isRollingMainItem = false;
    bool isRollingSpareItem = false;
    /// <summary>
    /// Index of the last random icon, so GetRandomItem never shows the same icon twice in a row. It
    /// starts at 0, which Random.Range(1, 11) can't return.
    /// </summary>
    int lastRolling = 0;

    /// <summary>
    /// -1 means no icon is shown, or a roll is running. rolling() sets 0 when a roll ends with the
    /// slot empty, so the next Refresh sees an id of 0 or more and hides the icon.
    /// </summary>
    int currentMainItemId = -1;
    int currentSpareItemId = -1;

    float rollingInterval = 0.08f;

    static Color Bar1_Color = new Color32(252, 225, 0, 255);
    static Color Bar2_Color = new Color32(9, 255, 0, 255);
    static Color Bar3_Color = new Color32(0, 180, 255, 255);
    static Color Bar4_Color = new Color32(172, 0, 255, 255);
    static Color Bar5_Color = new Color32(225, 175, 255, 255);
    static Color Bar6_Color = new Color32(255, 255, 255, 255);

    public PlaygroundControl playgroundControl { get { return gameplayInterface.playgroundControl; } }
    public Match match { get { return gameplayInterface.match; } }
    public PlayerControl myPlayerControl { get { return gameplayInterface.myPlayerControl; } }
    public Player me { get { return gameplayInterface.me; } }

    public static Gameplay_Interface_ItemSkillPanel Create(Gameplay_Interface gameplayInterface, Action onItemButtonClicked, Action onSkillButtonClicked)
    {
        // The fields must be assigned before Setup, because Setup reads gameplayInterface for
        // canvasHeight and for the player's skill icon.
        Gameplay_Interface_ItemSkillPanel panel = UIComponentPool.Load<Gameplay_Interface_ItemSkillPanel>(PrefabID.Gameplay_Interface_ItemSkillPanel_Prefab, gameplayInterface.mainJoint_T);
        panel.gameplayInterface = gameplayInterface;
        panel.onSkillButtonClicked = onSkillButtonClicked;
        panel.onItemButtonClicked = onItemButtonClicked;

        panel.Setup();

        return panel;
    }

    void Setup()
    {
        localX = 0;
        // Places the panel one canvas height down from the joint's origin.
        localY = -gameplayInterface.canvasHeight;

        // Layering, from back to front: base 48, first MP bar 49, panel 50, second MP bar 50. The
        // bars sit between the base and the panel frame.
        panelBaseSprite.SortingOrder = 48;
        panelSprite.SortingOrder = 50;

        mpBar_R.sortingLayerName = panelSprite.GetComponent<Renderer>().sortingLayerName;
        mpBar_R.sortingOrder = 49;

        mpBar2_R.sortingLayerName = panelSprite.GetComponent<Renderer>().sortingLayerName;
        mpBar2_R.sortingOrder = 50;

        mainItemSprite.color = new Color(1, 1, 1, 0);
        spareItemSprite.color = new Color(1, 1, 1, 0);

        skillItemSprite.SetSprite(me.currentCharacter.skillPreset.iconSpriteName);
        // Starts with the greyed icon and isSkillOn false, so the first Refresh turns the skill on
        // if MP is already full.
        SkillOff();

        // The particles go on the item sprites' sorting layer at order 100, in front of the icons.
        // The spare slot's systems are scaled by half, to match its smaller icon.
        SetParticle(mainItemSmokePS, mainItemSprite.GetComponent<Renderer>().sortingLayerName, 100, mainItemSmokePS.gameObject.transform.lossyScale.x);
        SetParticle(mainItemRollingCiclePS, mainItemSprite.GetComponent<Renderer>().sortingLayerName, 100, mainItemRollingCiclePS.gameObject.transform.lossyScale.x);
        SetParticle(mainItemRollingSparkPS, mainItemSprite.GetComponent<Renderer>().sortingLayerName, 100, mainItemRollingSparkPS.gameObject.transform.lossyScale.x);

        SetParticle(spareItemSmokePS, spareItemSprite.GetComponent<Renderer>().sortingLayerName, 100, spareItemSmokePS.gameObject.transform.lossyScale.x * 0.5f);
        SetParticle(spareItemRollingCiclePS, spareItemSprite.GetComponent<Renderer>().sortingLayerName, 100, spareItemRollingCiclePS.gameObject.transform.lossyScale.x * 0.5f);
        SetParticle(spareItemRollingSparkPS, spareItemSprite.GetComponent<Renderer>().sortingLayerName, 100, spareItemRollingSparkPS.gameObject.transform.lossyScale.x * 0.5f);

        // The audio setting is read only here, so a change during the match doesn't reach this
        // source.
        itemRolling_AS.mute = !PPs.baseData.playerSetting_IsAudioOn;
    }

    void SetParticle(ParticleSystem ps, string sortingLayerName, int sortingOrder, float scale = 1.0f)
    {
        // Multiplies the current values, so each call compounds. Setup calls it once per system.
        ps.startSize = ps.startSize * scale;
        ps.startSpeed = ps.startSpeed * scale;
        ps.GetComponent<Renderer>().sortingLayerName = sortingLayerName;
        ps.GetComponent<Renderer>().sortingOrder = sortingOrder;
    }

    /// <summary>
    /// Starts at -1, so the first Refresh draws the bar for any real ratio.
    /// </summary>
    float _currentMpRatio = -1;
    public void Refresh()
    {
        if (_currentMpRatio != myPlayerControl.player.characterData.currentMpRatio)
        {
            _currentMpRatio = myPlayerControl.player.characterData.currentMpRatio;
            RefreshSkillBar(_currentMpRatio);
        }

        // Main slot. An empty slot hides the icon once and then keeps the id at -1. A ready item
        // is shown only when its id differs from the shown one. While rolling, rolling() keeps the
        // id at -1, so the real icon appears on the first Refresh after the item is ready.
        if (me.characterData.haveItem == false)
        {
            if (currentMainItemId >= 0)
            {
                currentMainItemId = -1;
                mainItemSprite.color = new Color(1, 1, 1, 0);
            }
        }
        else
        {
            if (me.characterData.currentItem.isItemReady && me.characterData.currentItem.itemId != currentMainItemId)
            {
                currentMainItemId = me.characterData.currentItem.itemId;
                mainItemSprite.color = new Color(1, 1, 1, 1);
                mainItemSprite.SetSprite(me.characterData.currentItem.spriteName);
            }
        }

        // Spare slot. A shown icon is hidden when the spare item is gone or has a different id.
        // With no icon shown, it appears once the spare item is ready.
        if (currentSpareItemId >= 0)
        {
            if (me.characterData.spareItem == null || me.characterData.spareItem.itemId != currentSpareItemId)
            {
                currentSpareItemId = -1;
                spareItemSprite.color = new Color(1, 1, 1, 0);
            }
        }
        else
        {
            if (me.characterData.spareItem != null && me.characterData.spareItem.isItemReady)
            {
                currentSpareItemId = me.characterData.spareItem.itemId;
                spareItemSprite.color = new Color(1, 1, 1, 1);
                spareItemSprite.SetSprite(me.characterData.spareItem.spriteName);
            }
        }

        // isSkillOn keeps the icon colour from being set again on every call. It changes only when
        // isMpMax flips.
        if (isSkillOn)
        {
            if (me.characterData.isMpMax == false)
                SkillOff();
        }
        else
        {
            if (me.characterData.isMpMax)
                SkillOn();
        }

        // Throttles rolling(). For example, at 60 fps (about 0.0167 s a frame) the counter passes
        // 0.08 on the fifth frame.
        rollingCounter += Time.deltaTime;
        if (rollingCounter >= rollingInterval)
        {
            rolling();
            rollingCounter = 0;
        }

        //效果展示
        if (me.characterData.currentItem != null && me.characterData.currentItem.isDesmondSkill)
        {
            // The smoke burst consumes the isDesmondSkill flag. Setting isRollEffect true here
            // keeps the roll-completed burst below from also firing for this item.
            mainItemSmokePS.Emit(15);
            me.characterData.currentItem.isDesmondSkill = false;
            me.characterData.currentItem.isRollEffect = true;
        }
        if (me.characterData.spareItem != null && me.characterData.spareItem.isDesmondSkill)
        {
            spareItemSmokePS.Emit(15);
            me.characterData.spareItem.isDesmondSkill = false;
            me.characterData.spareItem.isRollEffect = true;
        }

        // Fires once per item. The first Refresh that sees the item ready without isRollEffect
        // plays the burst and the sound, then sets the flag so they don't repeat.
        if (me.characterData.currentItem != null && me.characterData.currentItem.isItemReady && !me.characterData.currentItem.isRollEffect)
        {
            mainItemRollingCiclePS.Emit(1);
            mainItemRollingSparkPS.Emit(20);
            me.characterData.currentItem.isRollEffect = true;
            itemRolling_AS.PlayOneShot(itemRollDone_Clip);

            me.playerControl.visableObjectControl.PlayEffect_ItemRollCompleted();
        }
        if (me.characterData.spareItem != null && me.characterData.spareItem.isItemReady && !me.characterData.spareItem.isRollEffect)
        {
            spareItemRollingCiclePS.Emit(1);
            spareItemRollingSparkPS.Emit(15);
            me.characterData.spareItem.isRollEffect = true;
            itemRolling_AS.PlayOneShot(itemRollDone_Clip);

            me.playerControl.visableObjectControl.PlayEffect_ItemRollCompleted();
        }
    }

    /// <summary>
    /// Up to 1.0 one bar fills by cutoff. Above 1.0 the ratio is split by MathLib.SeperateFloat:
    /// the whole part picks the colour pair and the fraction fills the second bar over a full
    /// first bar.
    /// </summary>
    void RefreshSkillBar(float ratio)
    {
        if (ratio <= 1.0f)
        {
            mpBar_R.material.color = Bar1_Color;
            // The cutoff is 1 - ratio, clamped to 0.02..0.98. For example, ratio 0.3 gives 0.7,
            // and ratio 0 gives 1, clamped to 0.98.
            mpBar_R.material.SetFloat("_Cutoff", Mathf.Clamp(1.0f - ratio, 0.02f, 0.98f));
            mpBar2_R.gameObject.SetActive(false);
        }
        else
        {
            mpBar2_R.gameObject.SetActive(true);

            int wholePart;
            float fraction;
            MathLib.SeperateFloat(ratio, out wholePart, out fraction);

            // For example, ratio 2.4 splits into 2 and 0.4. The first bar takes Bar2_Color, and
            // the second bar takes Bar3_Color with cutoff 1 - 0.4 = 0.6.
            switch (wholePart)
            {
                case 1:
                    mpBar_R.material.color = Bar1_Color;
                    mpBar2_R.material.color = Bar2_Color;
                    break;
                case 2:
                    mpBar_R.material.color = Bar2_Color;
                    mpBar2_R.material.color = Bar3_Color;
                    break;
                case 3:
                    mpBar_R.material.color = Bar3_Color;
                    mpBar2_R.material.color = Bar4_Color;
                    break;
                case 4:
                    mpBar_R.material.color = Bar4_Color;
                    mpBar2_R.material.color = Bar5_Color;
                    break;
                case 5:
                    mpBar_R.material.color = Bar5_Color;
                    mpBar2_R.material.color = Bar6_Color;
                    break;
                // Whole parts of 6 and above, and any other value, show both bars in the last
                // colour.
                default:
                    mpBar_R.material.color = Bar6_Color;
                    mpBar2_R.material.color = Bar6_Color;
                    break;
            }

            // Clamp(0) yields 0.02, the lowest cutoff used, because the first bar always shows
            // full in this branch.
            mpBar_R.material.SetFloat("_Cutoff", Mathf.Clamp(0 , 0.02f, 0.98f));
            mpBar2_R.material.SetFloat("_Cutoff", Mathf.Clamp(1.0f - fraction, 0.02f, 0.98f));
        }
    }

    public void SkillOn()
    {
        isSkillOn = true;
        skillItemSprite.color = new Color(1, 1, 1, 1);
    }

    public void SkillOff()
    {
        isSkillOn = false;
        skillItemSprite.color = new Color(0.3f, 0.3f, 0.3f, 1);
    }

    /// <summary>
    /// For each slot, an item that isn't ready marks the slot as rolling, forces the id to -1 and
    /// shows a random icon. A ready item only clears the rolling flag. A missing item ends the roll
    /// with id 0 so that Refresh hides the icon.
    /// </summary>
    public void rolling()
    {
        if (me.characterData.currentItem != null)
        {
            if (me.characterData.currentItem.isItemReady)
            {
                if (isRollingMainItem)
                    isRollingMainItem = false;
            }
            else
            {
                isRollingMainItem = true;
                currentMainItemId = -1;
                mainItemSprite.color = new Color(1, 1, 1, 1);
                ItemData raceItem = new ItemData(RaceItem.pickRaceItem(myPlayerControl.physicsControl.rank, false), 1, 0, null);
                mainItemSprite.SetSprite(GetRandomItem().spriteName);
            }
        }
        else
        {
            if (isRollingMainItem)
            {
                isRollingMainItem = false;
                currentMainItemId = 0;
            }
        }

        if (me.characterData.spareItem != null)
        {
            if (me.characterData.spareItem.isItemReady)
            {
                if (isRollingSpareItem)
                    isRollingSpareItem = false;
            }
            else
            {
                isRollingSpareItem = true;
                currentSpareItemId = -1;
                spareItemSprite.color = new Color(1, 1, 1, 1);
                spareItemSprite.SetSprite(GetRandomItem().spriteName);
            }
        }
        else
        {
            if (isRollingSpareItem)
            {
                isRollingSpareItem = false;
                currentSpareItemId = 0;
            }
        }

        // loop is set after Play, and it is cleared when neither slot is rolling. This lets the
        // clip that is playing finish rather than stop at once.
        if (isRollingMainItem || isRollingSpareItem)
        {
            if (!itemRolling_AS.isPlaying)
            {
                itemRolling_AS.Play();
                itemRolling_AS.loop = true;
            }
        }
        else
            itemRolling_AS.loop = false;
    }

    ItemData GetRandomItem()
    {
        // The loop redraws until the value differs from lastRolling. Random.Range with ints
        // excludes the upper bound, so results are 1 to 10.
        int result = lastRolling;
        while (result == lastRolling)
        {
            result = UnityEngine.Random.Range(1, 11);
        }
        lastRolling = result;

        // Only the spriteName of this throwaway ItemData is used by callers.
        return new ItemData(result, 1, 0, null);
    }

    public void OnTouchDown(Button button)
    {
        // Buttons are matched by reference. Any other button is ignored.
        if (button == itemButton)
            onItemButtonClicked();
        else if (button == skillButton)
            onSkillButtonClicked();
    }
}
