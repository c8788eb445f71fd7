/*
 * Holds one player's in-race character state: stats built from the character's level settings plus
 * StatBonusManager bonuses, MP, two item slots, and timed effects that change speed or block item
 * hits. Speed grows from a start time on the Photon network clock set by ResetAccelearation. It is
 * capped at maxSpeed and then multiplied by the active effects in GetStateBouns. Items enter the
 * spare slot through GetItem and move to the main slot when currentItem is read. GetPackage and
 * SetPackage turn this state into a colon-separated string and back, using the same slot order.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using Data;

public class CharacterData
{
    public CharacterData(Data.Player player)
    {
        this.player = player;
        // The character reference is taken once here, so if player.currentCharacter is later set
        // to another object, this instance keeps the old one.
        this.character = player.currentCharacter;
    }

    #region Member Variables

    /// <summary>
    /// 纯粹的起始速度数值
    /// </summary>
    public float startingSpeed
    {
        // The bonus is added to the level value, e.g. a start speed of 5 with a bonus of 0.5 gives
        // 5.5; acceleration and maxSpeed below work the same way.
        get { return character.levelSetting.startSpeed
                    +StatBonusManager.GetStateBouns(StatBonusManager.Type.CHARACTER_BONUS_STARTSPEED, player); }
    }

    /// <summary>
    /// 纯粹的加速度数值
    /// </summary>
    public float acceleration
    {
        get { return character.levelSetting.acceleration+ StatBonusManager.GetStateBouns(StatBonusManager.Type.CHARACTER_BONUS_ACCELERATION, player); }
    }

    /// <summary>
    /// 纯粹的最大速度数值
    /// </summary>
    public float maxSpeed
    {
        get { return character.levelSetting.maxSpeed + StatBonusManager.GetStateBouns(StatBonusManager.Type.CHARACTER_BONUS_MAXSPEED, player); }
    }

    /// <summary>
    /// 二跳垂直追加力数值(第一次值)
    /// </summary>
    public float jumpUpForce1
    {
        get {
            float force = Game.Config.playerJump1Upforce;
            // Here the bonus is a fraction: a config force of 10 with a bonus of 0.2 gives 10 *
            // 1.2 = 12, and a bonus of 0 leaves the config value unchanged.
            force = force * (1 + StatBonusManager.GetStateBouns(StatBonusManager.Type.CHARACTER_BONUS_JUMP_FORCE, player));

            return force;
        }
    }

    /// <summary>
    /// 二跳垂直追加力数值（第二次数值）
    /// </summary>
    public float jumpUpForce2
    {
        get
        {
            float force = Game.Config.playerJump2Upforce;
            // The same jump bonus as the first jump scales the second jump's config force.
            force = force * (1 + StatBonusManager.GetStateBouns(StatBonusManager.Type.CHARACTER_BONUS_JUMP_FORCE, player));

            return force;
        }
    }

    /// <summary>
    ///  纯粹的力量数值
    /// </summary>
    public float flatPower
    {
        get {
            return character.levelSetting.power;
        }
    }

    /// <summary>
    /// 纯粹的耐力数值
    /// </summary>
    public float flatEndurance
    {
        get { return character.levelSetting.endurance; }
    }

    /// <summary>
    /// 包括天赋加成在内的当前力量数值
    /// </summary>
    public float currentPower
    {
        get { return flatPower + StatBonusManager.GetStateBouns(StatBonusManager.Type.CHARACTER_BONUS_POWER, player); }
    }

    /// <summary>
    /// 包括天赋加成在内的当前耐力数值
    /// </summary>
    public float currentEndurance
    {
        get
        {
            return flatEndurance + StatBonusManager.GetStateBouns(StatBonusManager.Type.CHARACTER_BONUS_ENDURANCE, player);
        }
    }

    public float trapImmunityTime
    {
        // The bonus is added to the configured immunity time.
        get { return Game.Config.trapImmunityTime + StatBonusManager.GetStateBouns(StatBonusManager.Type.CHARACTER_BONUS_TRAP_IMMUNITY, player); }
    }

    /// <summary>
    /// MP is capped at maxMp, or at maxMp times the fairy effect value while fairy 24 is equipped;
    /// e.g. maxMp 100 with effect 1.5 allows up to 150. Only reads and the setter clamp the value,
    /// so the backing field can hold more, since AddMp and SetPackage write to it directly.
    /// </summary>
    public float currentMp
    {
        get
        {
            if (player.currentFairyId == 24)
            {
                return Mathf.Clamp(_currentMp, 0, character.maxMp * FairyEffectManager.GetFairyEffect(player));
            }
            else {
                return Mathf.Clamp(_currentMp, 0, character.maxMp);
            }

        }

        private set
        {
            if (player.currentFairyId == 24)
            {
                _currentMp = Mathf.Clamp(value, 0, character.maxMp*FairyEffectManager.GetFairyEffect(player));
            }
            else
            {
                _currentMp = Mathf.Clamp(value, 0, character.maxMp);
            }

        }
    }

    public float currentMpRatio
    {
        // This divides by the plain maxMp, so under the raised fairy cap the ratio can exceed 1
        // (150 / 100 = 1.5).
        get { return currentMp / character.maxMp; }
    }

    public bool isMpMax
    {
        // This compares against the plain maxMp, so with fairy 24 the skill unlocks at maxMp even
        // when the raised cap is higher.
        get { return (currentMp >= character.maxMp); }
    }

    public bool isMpHalf
    {
        get { return (currentMp/character.maxMp >= 0.5f); }
    }

    public float currentSpeed
    {
        // Base speed times the effect multiplier, e.g. 8 * 1.3 = 10.4, so currentSpeed can go past
        // maxSpeed.
        get { return (float)(baseSpeed*GetStateBouns()); }
    }

    private double baseSpeed
    {
        // Before ResetAccelearation runs, the start time is double.MaxValue, so elapsed time is
        // hugely negative and Max(0, ...) holds speed at startingSpeed when acceleration is
        // positive. With a start of 5, acceleration 2 and 1.5 s elapsed, speed is 5 + 3 = 8; after
        // 3 s the value 11 is cut to a max of 10.
        get { return System.Math.Min(startingSpeed + System.Math.Max(0, acceleration * accelearateDuration), maxSpeed); }
    }

    public float speedRatio
    {
        // The effect multiplier can push this ratio above 1.
        get { return currentSpeed / maxSpeed; }
    }

    #endregion

    #region Type Definations

    /// <summary>
    /// Five extra stat values held as anti-cheat obscured floats. They accumulate through the Add
    /// methods and round-trip through a '#'-separated string.
    /// </summary>
    public class ExtraStat
    {
        public ExtraStat() { }

        public ObscuredFloat startingSpeed = 0f;
        public ObscuredFloat maxSpeed = 0f;
        public ObscuredFloat acceleration = 0f;
        public ObscuredFloat power = 0f;
        public ObscuredFloat endurance = 0f;

        public void AddStartingSpeed(float startingSpeed)
        {
            this.startingSpeed += startingSpeed;
        }

        public void AddMaxSpeed(float maxSpeed)
        {
            this.maxSpeed += maxSpeed;
        }

        public void AddAcceleration(float acceleration)
        {
            this.acceleration += acceleration;
        }

        public void AddPower(float power)
        {
            this.power += power;
        }

        public void AddEndurance(float endurance)
        {
            this.endurance += endurance;
        }

        public void SetPackage(string package)
        {
            string[] datas = package.Split('#');

            // A string that does not split into exactly five parts leaves every value unchanged. A
            // part that fails to parse becomes 0, because TryParse sets its output to 0 on
            // failure.
            if (datas.Length == 5)
            {
                float[] results = new float[5];

                float.TryParse(datas[0], out results[0]);
                float.TryParse(datas[1], out results[1]);
                float.TryParse(datas[2], out results[2]);
                float.TryParse(datas[3], out results[3]);
                float.TryParse(datas[4], out results[4]);

                startingSpeed = results[0];
                maxSpeed = results[1];
                acceleration = results[2];
                power = results[3];
                endurance = results[4];
            }
        }

        public string GetPackage()
        {
            // The order must match the indices SetPackage reads (0 to 4). Using '#' keeps this
            // string from clashing with the ':' separators of the outer CharacterData package.
            return startingSpeed.ToString() + '#' + maxSpeed.ToString() + '#' + acceleration.ToString() + '#' + power.ToString() + '#' + endurance.ToString();
        }
    }

    public ExtraStat extraStat = new ExtraStat();

    #endregion

    public void ResetAccelearation()
    {
        // Starts acceleration from the current Photon network time, so speed drops back to
        // startingSpeed and climbs again.
        accelearateStartTime = PhotonNetwork.time;
    }

    public void MaxAccelearation()
    {
       // Backdates the start by 50 seconds. For example, with acceleration 0.2 and a gap of 8
       // between start and max speed, 0.2 * 50 = 10 covers the gap and speed is at max at once.
       accelearateStartTime = PhotonNetwork.time - 50;
    }

    public void ResetCC()
    {
        // Ends each listed effect that is active. lizShield, invincible, trapImmunity,
        // slowImmunity, jumpt2Restrict, knockDown and knockBack are left running.
        if (itemShield.isActivated) itemShield.Expire();
        if (itemBoots.isActivated)  itemBoots.Expire();
        if (fireSpitter.isActivated) fireSpitter.Expire();
        if (obstructFast.isActivated) obstructFast.Expire();
        if (obstructSlow.isActivated) obstructSlow.Expire();
        if (kapuSpeedUp.isActivated) kapuSpeedUp.Expire();
        if (kapuSpeedDown.isActivated) kapuSpeedDown.Expire();
        if (pagoSpeedUp.isActivated) pagoSpeedUp.Expire();
        if (hide.isActivated) hide.Expire();
        if (fairyBoost.isActivated) fairyBoost.Expire();
    }

    #region Skill & Item Related

    /// <summary>
    /// 角色是否有道具
    /// </summary>
    public bool haveItem
    {
        get
        {
            // Reading currentItem here can move the spare item into an empty main slot.
            return (currentItem != null);
        }
    }

    /// <summary>
    /// 角色是否可以使用技能
    /// </summary>
    public bool canUseSkill
    {
        get
        {
            // A skill needs MP at maxMp and one of the four movement states; every other action
            // state returns false.
            if (!isMpMax) return false;

            switch (player.playerControl.currentActionManagerType)
            {
                case ActionManager.Type.RUNNING:
                case ActionManager.Type.JUMP:
                case ActionManager.Type.JUMP2:
                case ActionManager.Type.FREEFALL:
                    return true;
                default:
                    return false;
            }
        }
    }

    /// <summary>
    /// 角色是否可以使用道具
    /// </summary>
    public bool canFireItem
    {
        get
        {
            // Reading currentItem can move the spare item into the main slot before readiness is
            // checked.
            if (!currentItem.isItemReady)
            {
                return false;
            }

            if (player == null)
                return false;
            switch (player.playerControl.currentActionManagerType)
            {
                case ActionManager.Type.RUNNING:
                case ActionManager.Type.JUMP:
                case ActionManager.Type.JUMP2:
                case ActionManager.Type.FREEFALL:
                    return true;
                default:
                    return false;
            }
        }
    }

    /// <summary>
    /// 当前可用道具
    /// </summary>
    public Data.UserItemData currentItem
    {
        get
        {
            // Reading has a side effect: when the main slot is empty and a spare exists, the spare
            // moves to main and the spare slot is cleared. With both slots empty the result is
            // null.
            if (_mainItem != null)
            {
                return _mainItem;
            }
            if (_spareItem != null)
            {
                _mainItem = _spareItem;
                _spareItem = null;
                return _mainItem;
            }
            return null;
        }
    }

    /// <summary>
    /// 背包中的物品（未生效）
    /// </summary>
    public Data.UserItemData spareItem
    {
        get
        {
            return _spareItem;
        }
    }

    /// <summary>
    /// 减速（加速道具持续时间）
    /// </summary>
    public float slowAndFastDuration
    {
        // The 0.1 floor keeps the duration positive even if the config value is zero or negative;
        // the two durations below use the same floor.
        get { return Mathf.Max(0.1f, Game.Config.baseSlowAndFastDuration); }
    }

    /// <summary>
    /// 眩晕持续时间
    /// </summary>
    public float knockDownDuration
    {
        get { return Mathf.Max(0.1f, knockDown.timeLeft); }
    }

    /// <summary>
    /// 击退持续时间
    /// </summary>
    public float knockBackDuration 
    { 
        get 
        {
            return Mathf.Max(0.1f, knockBack.timeLeft);
        }
    }

    //潜水持续时间
    public float diveDuration 
    {
        get 
        {

            float duration = Game.Config.baseDiveDuration;

            // Fairy 21 scales the dive time, e.g. 3 * 1.5 = 4.5 seconds.
            if (player.currentFairyId == 21)
            {
                duration = duration * FairyEffectManager.GetFairyEffect(player);
            }
                return Mathf.Max(0.1f, duration); 
        }
    }

    /// <summary>
    /// 角色是否可以被道具命中
    /// </summary>
    public bool canPlayerHitByItem
    {
        get
        {
            // Any one of the five protections makes the player immune to item hits.
            if (isGoldShield)
            {
                return false;
            }

            if (lizShield.isActivated)
            {
                return false;
            }

            if (invincible.isActivated)
            {
                return false;
            }

            if (itemShield.isActivated)
            {
                return false;
            }

            if (hide.isActivated)
            {
                return false;
            }

            return true;
        }
    }

    #endregion

    #region MP Related

    /// <summary>
    /// 消耗Mp，发动技能 
    /// </summary>
    public void ReleaseMp()
    {
        // Normally using a skill empties MP; with fairy 24 only one plain maxMp is spent from the
        // capped MP, so MP stored above maxMp is kept.
        if (player.currentFairyId != 24)
        {
            _currentMp = 0;
        }
        else
        {
            // Example: maxMp 100 with a fairy cap of 150 and MP at 150 leaves 50; with MP at 100
            // it leaves 0.
            _currentMp = currentMp - character.maxMp;
        }
    }

    public void AddMp(MpResourceType mpType)
    {
        switch (mpType)
        {
            case MpResourceType.GEM:
                // MP gained is the config amount times the bonus value, not 1 + bonus, e.g. 5 *
                // 1.2 = 6. collectedCoins grows by the rounded config amount (5) whatever the
                // bonus is.
                _currentMp += Game.Config.mpFromGem * StatBonusManager.GetStateBouns(StatBonusManager.Type.MP_FROM_COINS, player);
                collectedCoins += Mathf.RoundToInt(Game.Config.mpFromGem);
                break;
            case MpResourceType.DIAMOND:
                _currentMp += Game.Config.mpFromDiamond * StatBonusManager.GetStateBouns(StatBonusManager.Type.MP_FROM_COINS, player);
                collectedCoins += Mathf.RoundToInt(Game.Config.mpFromDiamond);
                break;
            case MpResourceType.TALENT_24:
                // Adds the talent's value1 only when talent 24 is learnt; otherwise this does
                // nothing.
                if (player.userTalentManager.talentDataDict[24].isLearnt)
                {
                    _currentMp += player.userTalentManager.talentDataDict[24].currentLevelSetting.value1;
                }
                break;
        }
    }

    #endregion

    public void ReplaceCurrentItem(Data.UserItemData userItem)
    {
        // Only an occupied main slot is replaced. With the main slot empty the call does nothing,
        // even if a spare item exists.
        if (_mainItem != null)
        {
            _mainItem = userItem;
        }
    }

    private double GetStateBouns()
    {
        // The multiplier starts at 1 and each active effect adds its amount. For example,
        // obstructSlow without slowImmunity plus itemBoots gives 1 - 0.5 + 0.5 = 1, and
        // fireSpitter on top makes 1.3. slowImmunity cancels only obstructSlow and kapuSpeedDown.
        double state = 1;
        if (obstructSlow.isActivated && !slowImmunity.isActivated) 
        {
            state -= 0.5;
        }

        if (obstructFast.isActivated)
        {
            state += 0.5;
        }

        if (itemBoots.isActivated)
        {
            state += 0.5;
        }

        if (fireSpitter.isActivated)
        {
            state += 0.3f;
        }

        if (kapuSpeedDown.isActivated && !slowImmunity.isActivated)
        {
            // Preset values are added as they are, so the Kapu slowdown value has to be negative
            // to lower speed.
            state += RSProductionData.Get().skillPresetDict[CharacterId.KAPU].value1;
        }

        if (kapuSpeedUp.isActivated)
        {
            state += RSProductionData.Get().skillPresetDict[CharacterId.KAPU].value2;
        }

        if (pagoSpeedUp.isActivated)
        {
            state += RSProductionData.Get().skillPresetDict[CharacterId.PAGO].value2;
        }

        if (fairyBoost.isActivated)
        {
            state += 0.2f;
        }
        return state;
    }

    public ObscuredBool isGoldShield = false;

    /// <summary>
    /// SetPackage replaces these effect objects with new instances, so a reference kept from before
    /// a package load still points to the old object.
    /// </summary>
    public CrowdControl_Base lizShield = new CrowdControl_Base();
    public CrowdControl_Base kapuSpeedUp = new CrowdControl_Base();
    public CrowdControl_Base kapuSpeedDown = new CrowdControl_Base();
    public CrowdControl_Base pagoSpeedUp = new CrowdControl_Base();
    public CrowdControl_Base itemShield = new CrowdControl_Base();
    public CrowdControl_Base itemBoots = new CrowdControl_Base();
    public CrowdControl_Base obstructSlow = new CrowdControl_Base();
    public CrowdControl_Base obstructFast = new CrowdControl_Base();
    public CrowdControl_Base trapImmunity = new CrowdControl_Base();
    public CrowdControl_Base slowImmunity = new CrowdControl_Base();
    public CrowdControl_Base fireSpitter = new CrowdControl_Base();
    public CrowdControl_Base invincible = new CrowdControl_Base();
    public CrowdControl_Base jumpt2Restrict = new CrowdControl_Base();
    public CrowdControl_Base hide = new CrowdControl_Base();
    public CrowdControl_Base fairyBoost = new CrowdControl_Base();
    public CrowdControl_Base knockDown = new CrowdControl_Base();
    public CrowdControl_Base knockBack = new CrowdControl_Base();

    [HideInInspector]
    public bool isJump1 = false;

    [HideInInspector]
    public bool isJump2 = false;


    private Data.Player player;
    private Data.Character character;


    private ObscuredFloat _currentMp = 0f;

    public ObscuredInt collectedCoins = 0;

    /// <summary>
    /// double.MaxValue marks acceleration as not started; see baseSpeed.
    /// </summary>
    private ObscuredDouble accelearateStartTime = double.MaxValue;

    private Data.UserItemData _spareItem;
    private Data.UserItemData _mainItem;

    private ObscuredDouble accelearateDuration
    {
        // Seconds on the Photon clock since the acceleration start; negative before
        // ResetAccelearation runs.
        get { return (PhotonNetwork.time - accelearateStartTime); }
    }

    public string GetPackage()
    {
        // Slot order: 0 start time, 1 MP, 2 extraStat, 3 main item id, 4 spare item id, 5 to 19
        // effects. SetPackage reads the same indices, so the two methods must change together.
        // knockDown and knockBack are not packed.
        string[] datas = new string[20];

        datas[0] = this.accelearateStartTime.ToString();
        datas[1] = this.currentMp.ToString();
        datas[2] = extraStat.GetPackage();
        // An empty slot is written as "0", which SetPackage reads back as no item.
        datas[3] = (_mainItem == null) ? "0" : _mainItem.itemId.ToString();
        datas[4] = (_spareItem == null) ? "0" : _spareItem.itemId.ToString();
        datas[5] = itemShield.GetPackage();
        datas[6] = itemBoots.GetPackage();
        datas[7] = obstructSlow.GetPackage();
        datas[8] = obstructFast.GetPackage();
        datas[9] = trapImmunity.GetPackage();
        datas[10] = fireSpitter.GetPackage();
        datas[11] = jumpt2Restrict.GetPackage();
        datas[12] = slowImmunity.GetPackage();
        datas[13] = invincible.GetPackage();
        datas[14] = lizShield.GetPackage();
        datas[15] = kapuSpeedUp.GetPackage();
        datas[16] = kapuSpeedDown.GetPackage();
        datas[17] = pagoSpeedUp.GetPackage();
        datas[18] = hide.GetPackage();
        datas[19] = fairyBoost.GetPackage();
       
        return string.Join(":", datas);
    }

    public void SetPackage(string package)
    {
        string[] datas = package.Split(':');
        

        // A package that does not split into exactly 20 parts is ignored entirely.
        if (datas.Length == 20)
        {
            double accTime = 0;
            float mp = 0f;

            // Start time and MP are overwritten only when they parse. MP goes straight into the
            // backing field without clamping.
            if (double.TryParse(datas[0], out accTime))
            {
                this.accelearateStartTime = accTime;
            }

            if (float.TryParse(datas[1], out mp))
            {
                this._currentMp = mp;
            }

            extraStat.SetPackage(datas[2]);

          

            // Each effect is rebuilt from its own package string on every load.
            itemShield      = new CrowdControl_Base(datas[5]);
            itemBoots       = new CrowdControl_Base(datas[6]);
            obstructSlow    = new CrowdControl_Base(datas[7]);
            obstructFast    = new CrowdControl_Base(datas[8]);
            trapImmunity    = new CrowdControl_Base(datas[9]);
            fireSpitter     = new CrowdControl_Base(datas[10]);
            jumpt2Restrict  = new CrowdControl_Base(datas[11]);
            slowImmunity    = new CrowdControl_Base(datas[12]);
            invincible      = new CrowdControl_Base(datas[13]);
            lizShield       = new CrowdControl_Base(datas[14]);
            kapuSpeedUp     = new CrowdControl_Base(datas[15]);
            kapuSpeedDown   = new CrowdControl_Base(datas[16]);
            pagoSpeedUp     = new CrowdControl_Base(datas[17]);
            hide            = new CrowdControl_Base(datas[18]);
            fairyBoost      = new CrowdControl_Base(datas[19]);



            int mainItem = -1, spareItem = -1;
            // TryParse sets 0 on failure and overwrites the -1, so an unparsable id or 0 clears
            // the slot.
            Int32.TryParse(datas[3], out mainItem);
            Int32.TryParse(datas[4], out spareItem);
            if (mainItem > 0)
            {
                // An existing item object with the same id is kept, so its state survives repeated
                // loads; a different id builds a fresh UserItemData.
                if (_mainItem == null || (_mainItem != null && _mainItem.itemId != mainItem))
                {
                    _mainItem = new Data.UserItemData(player, mainItem);                    
                }
            }
            else {
                _mainItem = null;
            }


            if(spareItem > 0)
            {
                if (_spareItem == null || (_spareItem != null && _spareItem.itemId != spareItem))
                {
                    _spareItem = new Data.UserItemData(player, spareItem);
                }
            }
            else {
                _spareItem = null;
            }


        }
        
    }

    

    public Data.UserItemData GetItem(int itemId)
    {
        // The new item goes into the spare slot and replaces any spare already there. It moves to
        // main the next time currentItem is read while main is empty.
        _spareItem = new Data.UserItemData(player, itemId);
        if(player.userTalentManager.talentDataDict[7].isLearnt)
        {
            // While talent 7 is learnt, each pickup adds its value1 to extraStat.power, so the
            // bonus accumulates.
            extraStat.AddPower(player.userTalentManager.talentDataDict[7].currentLevelSetting.value1);
        }
        
        AddMp(MpResourceType.TALENT_24);

        return _spareItem;
    }

    public void RemoveItem(bool both = false)
    {
        // Keeping the spare unless both is set lets the next currentItem read promote it.
        _mainItem = null;

        if (both) { _spareItem = null; }
    }

}

public enum MpResourceType
{
    DIAMOND, GEM, TALENT_24
}
