/*
 * Draws one player's marker on the mini map: a border sprite and an avatar mesh whose vertex
 * colours are tinted. Setup picks the border and loads the avatar, either a downloaded profile
 * picture or the character's preset texture. UpdatePosition reacts only to rank changes: it
 * restacks markers by rank, puts the local player on top, and tweens the scale. OnEventUpdate
 * plays a colour and spin tween on eventHandler, or, for END_GAME, a collapse. It uses a different
 * tween target from UpdatePosition, so the two don't cancel each other.
 */
using UnityEngine;

using Library;
using Data;

public class Gameplay_Interface_MiniMapPlayerLocator : UIComponent
{
    public GameObject eventHandler;
    public Transform mainJoint_T;
    public tk2dSprite border_Sprite;
    public Transform avatarJoint_T;
    public MeshRenderer avatar_R;
    public MeshFilter mesh_MF;

    public Gradient eventGradient;

    private Color[] meshColors = new Color[0];
    public Color meshColor
    {
        set
        {
            // The array is sized from the mesh's vertex count on the first set, then reused on
            // later sets.
            if (meshColors.Length == 0)
                meshColors = new Color[mesh_MF.mesh.vertexCount];
            
            for (int i = 0; i < meshColors.Length; i++)
            {
                meshColors[i] = value;
            }

            mesh_MF.mesh.colors = meshColors;
        }
    }

    string downloadUrl = string.Empty;
    public void Setup(Player player)
    {
        border_Sprite.SetSprite(player.isMe ? "MiniMap_PlayerLocator_BorderMe" : "MiniMap_PlayerLocator_BorderOther");
        meshColor = new Color(0.5f, 0.5f, 0.5f);

        if (player.facebook.isFacebookConnected)
        {
            string url = FacebookController.GetProfilePicUrl(player.facebook.facebookUid, new Vector2(100, 100));
            // Stores the latest requested URL. A callback for an older request no longer matches
            // and is dropped, so a slow download can't overwrite a newer avatar.
            downloadUrl = url;

            TextureDownloader.GetTexture(url, new Vector2(100,100),
                delegate (bool isDone, TextureDownloader.TextureCache textureCache)
                {
                    if (textureCache.downloadUrl == downloadUrl)
                        SetAvatar(textureCache.texture);
                }
            );
        }
        else
        {
            // Clearing the URL makes any pending download callback mismatch, so the preset texture
            // stays.
            downloadUrl = string.Empty;
            SetAvatar(RSProductionData.Get().characterSettingPresetDict[player.currentCharacter.characterId].avatarIconTexture);
        }
    }

    void SetAvatar(Texture2D texture)
    {
        avatar_R.material.mainTexture = texture;
    }

    public int drawOrder
    {
        set
        {
            avatar_R.sortingOrder = value;
            // The border is drawn one order above the avatar, so it frames the picture.
            border_Sprite.SortingOrder = value + 1;
        }
    }

    int currentPosition = -1;
    public void UpdatePosition(Player player)
    {
        int newPosition = player.playerControl.physicsControl.rank;
        if (currentPosition == newPosition)    //距离不变不更新
            return;

        currentPosition = newPosition;
        // For example, rank 1 gives (5-1)*5+10 = 30 and rank 5 gives 10. The local player's 35 is
        // above rank 1.
        drawOrder = (5 - newPosition) * 5 + 10;

        if (player.isMe)
            drawOrder = 35;


        // Stops any scale tween still running. fromScale is read afterwards, so an interrupted
        // tween continues from its current size.
        iTween.Stop(mainJoint_T.gameObject);
        var fromScale = mainJoint_T.localScale.x;
        // For example, rank 0 gives 0.85 and rank 1 gives 0.95 * 0.85 = 0.8075.
        var toScale = Mathf.Pow(0.95f, currentPosition) * 0.85f;
        Common.iTweenChange(mainJoint_T.gameObject, 0.3f,
            delegate (float offset)
            {
                var scale = Easing.EaseOutBack(fromScale, toScale, offset);
                mainJoint_T.localScale = new Vector3(scale, scale, scale);
            }
        );
    }

    public void OnEventUpdate(MiniMapEvent miniMapEvent)
    {
        var rotationZFrom = 0.0f;
        var rotationZTo = 0.0f;
        var rotationYFrom = 0.0f;
        var rotationYTo = 0.0f;

        // Item hits spin the avatar two turns on Z, traps spin it the other way, and death flips
        // the whole marker twice on Y. Other events keep all rotations at 0 but still play the
        // gradient.
        switch (miniMapEvent)
        {
            case MiniMapEvent.HIT_BY_ITEM:
                rotationZTo = 720.0f;
                break;
            case MiniMapEvent.TRAP:
                rotationZTo = -720.0f;
                break;
            case MiniMapEvent.DEAD:
                rotationYTo = 720.0f;
                break;
        }

        //刷新毛玻璃顔色
        iTween.Stop(eventHandler);
        if (miniMapEvent == MiniMapEvent.END_GAME)
        {
            border_Sprite.color = new Color(0.5f, 0.5f, 0.5f);
            meshColor = new Color(0.5f, 0.5f, 0.5f);
            mainJoint_T.localEulerAngles = Vector3.zero;
            avatarJoint_T.localEulerAngles = Vector3.zero;
            Common.iTweenChange(eventHandler, 0.25f,
                delegate (float offset)
                {
                    // Over 0.25 s the marker squeezes to 0.3 wide and 2 tall and rises 100 units.
                    mainJoint_T.localScale = new Vector3(Easing.EaseInBack(1.0f, 0.3f, offset), Easing.EaseInBack(1.0f, 2.0f, offset), 1.0f);
                    mainJoint_T.localPosition = new Vector3(0, Easing.EaseInBack(0.0f, 100.0f, offset), 0);
                }
            );
        }
        else
        {
            Common.iTweenChange(eventHandler, 1.0f,
                delegate (float offset)
                {
                    border_Sprite.color = eventGradient.Evaluate(offset);
                    meshColor = eventGradient.Evaluate(offset);

                    avatarJoint_T.localEulerAngles = new Vector3(0, 0, Easing.Linear(rotationZFrom, rotationZTo, offset));

                    mainJoint_T.localEulerAngles = new Vector3(0, Easing.Linear(rotationYFrom, rotationYTo, offset), 0);
                }
            );
        }

    }
}
