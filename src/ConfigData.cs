/*
 * ScriptableObject holding global gameplay and network tuning values: knock effects, durations, MP
 * gains, jump physics, ads, the jewel config and the track layout.
 */
using UnityEngine;

public class ConfigData : ScriptableObject
{
    public int httpTimeOut;

    public float knockDownStartSpeed;
    public float knockDownSpeedDeline;

    public float knockBackStartSpeed;
    public float knockBackUpForce;
    public float knockBackSpeedDeline;

    public float trapImmunityTime;

    public float baseSlowAndFastDuration;
    public float baseKnockDownDuration;
    public float baseKnockBackDuration;
    public float baseDiveDuration;

    public float mpFromGem;
    public float mpFromDiamond;

    public float playerConstantGravity;
    public float playerJump1Upforce;
    public float playerJump1Gravity;
    public float playerJump2Upforce;
    public float playerJump2Gravity;

    public float playerItemReadyTime;
    public int maxInvitation;
    public JewelConfig jewelConfig;
    public float gemPerSecond;
    public int adsPerMinute;
    public int fairyEffectLv1;
    public int fairyEffectLv2;
    /// <summary>
    /// Defaults to 4 when the asset does not set it.
    /// </summary>
    public int adsMinWatchSecond = 4;

    // The race's straight track: its length and where its gems and item boxes lie along it.
    public float trackLength;
    /// <summary>
    /// Both position arrays start empty, so an unset asset gives a track with no gems or item
    /// boxes.
    /// </summary>
    public float[] gemPositions = new float[0];
    public float[] itemBoxPositions = new float[0];
}
