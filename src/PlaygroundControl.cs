using System.Collections;
using System.Linq;
using UnityEngine;
using Data;

/// <summary>
/// The race of a match: a racer for each player on the straight track, the stage's ad board, the
/// item controller and the HUD. It counts down, lets them run, has the AI racers fire their items
/// and use their skills when they can, and ends the race when the user crosses the finish line of
/// the config's track length, with the ranks.
/// </summary>
public class PlaygroundControl : iMono
{
    public PlayerControl mainPlayerControl;
    public Match match;
    public GameplayItemController gameplayItemController;
    public bool isRunning { get; private set; }
    StageAdsBoard stageAdsBoard;

    public void Setup(Match match)
    {
        this.match = match;
        foreach (Player player in match.players)
        {
            PlayerControl.Create(player, transform);
        }
        mainPlayerControl = match.me.playerControl;

        stageAdsBoard = new GameObject("StageAdsBoard").AddComponent<StageAdsBoard>();
        stageAdsBoard.transform.parent = transform;

        gameplayItemController = new GameObject("GameplayItemController").AddComponent<GameplayItemController>();
        gameplayItemController.transform.parent = transform;
        gameplayItemController.playgroundControl = this;

        match.gameplayInterface = Gameplay_Interface.Create(Game.GetActivity().hudController_T);
        StartCoroutine(CountDown());
    }

    /// <summary>
    /// A counter a second, the last one as the race starts.
    /// </summary>
    IEnumerator CountDown()
    {
        for (int i = 0; i < match.gameplayInterface.counterPrefab.Length; i++)
        {
            if (i > 0)
            {
                yield return new WaitForSeconds(1f);
            }
            match.gameplayInterface.ShowCounter(i);
        }
        foreach (Player player in match.players)
        {
            player.characterData.ResetAccelearation();
        }
        isRunning = true;
    }

    void FixedUpdate()
    {
        if (isRunning)
        {
            foreach (Player ai in match.players.FindAll(player => player.isAI && player.isOnTrack))
            {
                if (ai.characterData.haveItem && ai.characterData.canFireItem)
                {
                    gameplayItemController.RpcPlayerFireItem(ai);
                    ai.characterData.RemoveItem(false);
                }
                gameplayItemController.RpcPlayerUseSkill(ai);
            }
        }

        if (isRunning && mainPlayerControl.physicsControl.localX >= Game.Config.trackLength)
        {
            EndRace("@dialog.gameplay.result.title", string.Join("\n", match.orderedPlayers.Select((player, index) => (index + 1) + ". " + player.name)));
        }
    }

    /// <summary>
    /// Stops every racer, shows the end on the mini-map and the dialog; OK leaves for HOME.
    /// </summary>
    public void EndRace(string title, string description)
    {
        isRunning = false;
        foreach (Player player in match.players)
        {
            player.isOnTrack = false;
            match.gameplayInterface.AddMiniMapEvent(player, MiniMapEvent.END_GAME);
        }

        DialogSetting dialogSetting = new DialogSetting();
        dialogSetting.SetTitle(title);
        dialogSetting.SetSubTitle(description);
        dialogSetting.AddButton("@button.ok", () =>
        {
            Clear();
            ViewController.SwitchView(ViewIndex.HOME);
        });
        DialogController.Show(dialogSetting);
    }

    void Clear()
    {
        StopAllCoroutines();
        foreach (Player player in match.players)
        {
            DestroyObject(player.playerControl.gameObject);
        }
        DestroyObject(stageAdsBoard.gameObject);
        DestroyObject(gameplayItemController.gameObject);
        DestroyObject(match.gameplayInterface.gameObject);
        match = null;
        mainPlayerControl = null;
    }

    public void PlayerActionFire()
    {
        if (isRunning && mainPlayerControl.player.isOnTrack)
        {
            mainPlayerControl.physicsControl.Jump();
        }
    }

    /// <summary>
    /// The user's current item goes off once it is ready and the racer can fire it.
    /// </summary>
    public void PlayerItemFire()
    {
        Player me = mainPlayerControl.player;
        if (isRunning && me.isOnTrack && me.characterData.haveItem && me.characterData.canFireItem)
        {
            gameplayItemController.RpcPlayerFireItem(me);
        }
    }

    /// <summary>
    /// The user's skill goes off at full MP.
    /// </summary>
    public void PlayerUseSkill()
    {
        if (isRunning && mainPlayerControl.player.isOnTrack)
        {
            gameplayItemController.RpcPlayerUseSkill(mainPlayerControl.player);
        }
    }

    /// <summary>
    /// The emote shows over the user's racer for two seconds.
    /// </summary>
    public void PlayerEmotionSend(int emotionId)
    {
        Transform emotion = Common.InstantiateAt<Transform>(RSProductionData.Get().emotionPresetDict[emotionId].gameplayPrefab, mainPlayerControl.visableObjectControl.effectContainer);
        emotion.localPosition = new Vector3(0f, 3f, 0f);
        Common.RunDelayAction(() => DestroyObject(emotion.gameObject), 2f);
    }
}
