/*
 * AdsButton is a floating free-reward button, and Ads_FlowController holds the dialogs its tap
 * flow opens. A tap asks the server through AdmobView whether a reward is ready and whether it
 * needs a video. A video reward shows the ad, then claims the reward in OnAdClosed only if the
 * minimum watch time passed. A plain reward is claimed at once with AdmobClaim after the player
 * confirms. AdsController.lastShowAds, lastWatchAds and onAdClosed are static state shared across
 * these steps.
 */
using Data;
using API.Admob;
using System;
using UnityEngine;



public class AdsButton : UIComponent
{
    public Button button;

    public Transform talkRoot;
    public Transform textRoot;

    Label label;
    Color labelColor = Common.HexToColor("#45362b");

    public float targetY = -420;

    float moveRange = 20;

    public void Setup()
    {
        // Builds the caption once; Commit applies the chained text settings.
        label = AddLabel(textRoot).SetText(Translate.T("ui.ads.freeReward")).SetSize(7.5f).SetTextAnchor(TextAnchor.MiddleCenter).SetColor(labelColor).SetDrawOrder(1, DrawLayerIds.DEFAULT);
        label.Commit();

        // The button starts half of moveRange above its placed y and ping-pongs to half below it,
        // every 2 seconds, so it bobs over 20 units around the original spot; e.g. y 0 starts at
        // 10 and swings between 10 and -10.
        var v3 = base.transform.localPosition;
        base.transform.localPosition = new Vector3(v3.x, v3.y + moveRange / 2, v3.z);

        iTween.MoveTo(gameObject, iTween.Hash("y", v3.y - moveRange / 2, "time", 2f, "looptype", iTween.LoopType.pingPong, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad));
    }

    public override void OnWalkIn(float offset)
    {
        // Slides in from x 460 at offset 0 to x -10 at offset 1.
        localX = Mathf.Lerp(460f, -10f, offset);
    }

    public override void OnWalkOut(float offset)
    {
        localX = Mathf.Lerp(460, -10, offset);
    }

    public override void OnButtonTap(Button button)
    {
        // The local ad availability is sent with the request; the server's reply in result.isAds
        // then picks the flow.
        bool isAds = AdsController.isAvailible();
        new AdmobView(isAds, (result) =>
        {
            // Any successful reply stamps lastShowAds and hides the button; on an error only the
            // error dialog appears and the button stays.
            AdsController.lastShowAds = (int)Common.timestamp;
            gameObject.SetActive(false);
            if (result.isAds)
            {
                //callUi
                Ads_FlowController.AskWatchVideoDialog(result.reward, (reward) =>
                {
                    // lastWatchAds stamps the moment the video was started, and the close listener
                    // carries the confirmed reward into OnAdClosed.
                    AdsController.ShowAds();
                    AdsController.lastWatchAds = (int)Common.timestamp;

                    AdsController.onAdClosed = () => { this.OnAdClosed(reward); };
                });
            }
            else
            {
                //callUi
                Ads_FlowController.AskRewardDialog(result.reward, (reward) =>
                {
                    // Without a video, confirming the dialog goes straight to the claim request.
                    new AdmobClaim(reward, () =>
                    {
                        Ads_FlowController.RewardSuccess(reward);
                    }, (errorCode) =>
                    {
                        Ads_FlowController.ShowErrorDialog();
                    }
                    ).Request();
                });
            }
        }, (errorCode) =>
        {
            Ads_FlowController.ShowErrorDialog();
        }).Request();
    }

    /// <summary>
    /// Runs when the ad closes; the listener is cleared first so it does not stay attached for a
    /// later ad.
    /// </summary>
    public void OnAdClosed(Reward reward)
    {
        AdsController.ClearOnCloseListener();

        // If the minimum watch seconds from config were not met, nothing is claimed and no dialog
        // appears.
        if (AdsController.isWatchAdsValid(Game.Config.adsMinWatchSecond))
        {
            new AdmobClaim(reward, () =>
            {
                Ads_FlowController.RewardSuccess(reward);
            }, (errorCode) =>
            {
                Ads_FlowController.ShowErrorDialog();
            }).Request();
        }
    }

}

public class Ads_FlowController
{
    /// <summary>
    /// Confirming calls onConfirm with the same reward that was shown; the cancel button adds no
    /// callback here.
    /// </summary>
    public static void AskRewardDialog(Reward reward, Action<Reward> onConfirm)
    {
        DialogSetting dialogSetting = new DialogSetting();
        dialogSetting.SetTitle("@dialog.ads.freeReward.title");
        dialogSetting.SetSubTitle(reward.generalRewardName);
        dialogSetting.SetObject(reward.GetDialogObject());
        dialogSetting.SetDialogIcon("UI_Icon_GiftUnbox");
        dialogSetting.SetCancelButton();
        dialogSetting.AddButton("@button.ok", () => onConfirm(reward));
        DialogController.Show(dialogSetting);
    }

    /// <summary>
    /// Same layout as AskRewardDialog except for the video title key.
    /// </summary>
    public static void AskWatchVideoDialog(Reward reward, Action<Reward> onConfirm)
    {
        DialogSetting dialogSetting = new DialogSetting();
        dialogSetting.SetTitle("@dialog.ads.videoFreeReward.title");
        dialogSetting.SetSubTitle(reward.generalRewardName);
        dialogSetting.SetObject(reward.GetDialogObject());
        dialogSetting.SetDialogIcon("UI_Icon_GiftUnbox");
        dialogSetting.SetCancelButton();
        dialogSetting.AddButton("@button.ok", () => onConfirm(reward));
        DialogController.Show(dialogSetting);
    }

    /// <summary>
    /// Plays the unbox sound and shows the reward's own title and description; onComplete is
    /// optional and every call in this file leaves it null.
    /// </summary>
    public static void RewardSuccess(Reward reward, Action onComplete = null)
    {
        DialogSetting dialogSetting = new DialogSetting();
        dialogSetting.SetTitle(reward.dialogTitle);
        dialogSetting.SetSubTitle(reward.dialogDescription);
        dialogSetting.SetObject(reward.GetDialogObject());
        dialogSetting.SetDialogIcon("UI_Icon_GiftUnbox");
        dialogSetting.AddButton("@button.ok", onComplete);
        AudioManager.sfx.Play(SfxIds.UI_UNBOX);
        DialogController.Show(dialogSetting);
    }

    /// <summary>
    /// One generic API-reject dialog is used for every failed view or claim request.
    /// </summary>
    public static void ShowErrorDialog()
    {
        DialogSetting dialogSetting = new DialogSetting();
        dialogSetting.SetTitle("@error.apireject.title");
        dialogSetting.AddButton("@button.ok");
        DialogController.Show(dialogSetting);
    }
}
