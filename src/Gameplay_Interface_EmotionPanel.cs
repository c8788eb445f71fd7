/*
 * Gameplay_Interface_EmotionPanel is a row of emotion buttons at the bottom of the canvas. Setup
 * creates one icon per emotion preset, places them 100 units apart and centres the row.
 * OnTouchDown passes a tapped icon's emotion id to the callback, at most once per 0.35 seconds.
 */
using System;
using System.Collections.Generic;

public class Gameplay_Interface_EmotionPanel : UIComponent
{
    public UnityEngine.Transform MainJoint_T;
    private Action<int> onEmotionButtonClick;

    public List<Gameplay_Interface_EmotionIcon> emotionIcons = new List<Gameplay_Interface_EmotionIcon>();

    public ITime coolDown = new ITime();

    /// <summary>
    /// Creates the panel under the specified joint.
    /// </summary>
    /// <param name="mainJoint_T">Parent.</param>
    /// <returns></returns>
    public static Gameplay_Interface_EmotionPanel Create(UnityEngine.Transform mainJoint_T, Action<int> onEmotionButtonClick)
    {
        var _this = UIComponentPool.Load<Gameplay_Interface_EmotionPanel>(PrefabID.Gameplay_Interface_EmotionPanel_Prefab, mainJoint_T);
        _this.onEmotionButtonClick = onEmotionButtonClick;
        _this.Setup();
        return _this;
    }

    private void Setup()
    {
        coolDown = new ITime();

        var emotionCounter = 0;
        emotionIcons = new List<Gameplay_Interface_EmotionIcon>();
        foreach (var data in RSProductionData.Get().emotionPresets)
        {
            var icon = Gameplay_Interface_EmotionIcon.Create(MainJoint_T);
            icon.Setup(data.id);

            // For example, 4 presets at canvas width 1280 put icons at x 0 to 300 and the panel at
            // 640 - 200 = 440.
            icon.localX = 100 * emotionCounter;
            emotionIcons.Add(icon);
            emotionCounter++;
        }

        localY = -canvasHeight;
        localX = canvasWidth / 2 - (emotionIcons.Count * 100) / 2;
    }

    public void OnTouchDown(Button button)
    {
        var emotionIcon = button.GetComponent<Gameplay_Interface_EmotionIcon>();
        // Non-emotion buttons are ignored. A tap counts only if more than 0.35 s have passed on
        // the coolDown stamp, which each accepted tap replaces.
        if (emotionIcon != null && coolDown.GetSecondFromNow() > 0.35f)
        {
            onEmotionButtonClick(emotionIcon.emotionId);
            coolDown = new ITime();
        }
    }

    // override
    public override void OnWalkInOut(float offset)
    {
        base.OnWalkInOut(offset);

        foreach (var a in emotionIcons)
        {
            // Icon sprites follow the walk offset as their alpha.
            a.spritesAlpha = offset;
        }
    }

    public int drawOrder
    {
        set
        {
            foreach (var a in emotionIcons)
            {
                a.drawOrder = value;
            }
        }
    }
}
