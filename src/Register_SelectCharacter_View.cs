/*
 * Builds a title and one button per character preset, laid out in a row centred on x = 0, and
 * records the character id of each button. Tapping one of those buttons writes its id into the
 * RegisterData passed in as the view's "data" parameter and sends API.User.Register. In the
 * request's callback, the view sets up the character platform from the user's current character,
 * then switches to HOME.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// A new account picks its character, one button each. The server records the pick, and the game
/// goes on to the home screen with that character on the platform.
/// </summary>
public class Register_SelectCharacter_View : View
{
    readonly Dictionary<Button, CharacterId> characterButtons = new Dictionary<Button, CharacterId>();

    protected override ViewIndex _GetViewIndex()
    {
        return ViewIndex.REGISTER_SELECTCHARACTER;
    }

    public override void OnPreLoading(Action onComplete)
    {
        Label titleLabel = Label.Create(transform);
        titleLabel.SetText("@ui.register.selectCharacter.title").SetSize(11).Commit();
        titleLabel.localY = 220;

        CharacterSettingPreset[] presets = RSProductionData.Get().characterSettingPresets;
        for (int i = 0; i < presets.Length; i++)
        {
            GrowButton button = GrowButton.Create(transform);
            button.SetText("@" + presets[i].nameTK, Color.white, 9)
                .SetBackgroundSprite("GrowButton_Yellow", "GrowButton_YellowHover")
                .SetSize(240, 90)
                .Commit();
            // Spaces the buttons 260 apart around 0. With 3 presets the offsets are -260, 0 and
            // 260; with 2 they are -130 and 130, which leaves 20 between the 240-wide buttons.
            button.localX = (i - (presets.Length - 1) / 2f) * 260;
            characterButtons.Add(button, presets[i].characterId);
        }

        base.OnPreLoading(onComplete);
    }

    public override void OnButtonTap(Button button)
    {
        CharacterId characterId;
        if (!characterButtons.TryGetValue(button, out characterId))
        {
            return;
        }

        Data.RegisterData registerData = _viewData.GetParam<Data.RegisterData>("data");
        registerData.characterId = characterId;
        new API.User.Register(registerData, () =>
        {
            Game.GetActivity().characterPlatformControl.Setup(Game.runtimeData.user.currentCharacter.outlookSet);
            ViewController.SwitchView(ViewIndex.HOME);
        }).Request();
    }
}
