/*
 * Base for skills that are fired with a PlayerSkillData, which backs the owner property, before
 * the subclass's _OnFire runs.
 */
using Data;
using System.Collections.Generic;
using UnityEngine;

public abstract class GameplaySkillBase : iMono
{
    protected PlayerSkillData playerSkillData = default(PlayerSkillData);

    protected List<Player> ignoredPlayers = new List<Player>();

    protected Player owner
    {
        get
        {
            return playerSkillData.player;
        }
    }

    protected Match match
    {
        get
        {
            return Match.GetCurrentMatch();
        }
    }

    public void OnFire(PlayerSkillData playerSkillData)
    {
        this.playerSkillData = playerSkillData;
        // A new list on every fire keeps players ignored by an earlier use from carrying over.
        ignoredPlayers = new List<Player>();
        gameObject.GetAllChilds<AudioSource>( true ).ForEach( audioSource => audioSource.mute = !PPs.baseData.playerSetting_IsAudioOn );
        // Runs last, so subclasses already see the new owner, the empty ignore list and the audio
        // mute setting.
        _OnFire();
    }

    public abstract void _OnFire();
}
