/*
 * Drives the on-screen look of one player: it loads the character model, follows the physics body
 * each frame, and in FixedUpdate polls the player's character data to start or stop shield, gold
 * shield, speed-up, invincibility, footstep and hide visuals. Other code calls the public
 * PlayEffect_ methods to play one-off sounds and particle prefabs. Every effect is spawned under
 * effectContainer and lifted to a height chosen per character. The private effect fields hold
 * running instances so each looping effect is created once and removed when its item ends. Both
 * update loops do nothing until Setup has loaded characterObject, and they read the public
 * playerControl field, which Setup does not assign.
 */
using UnityEngine;
using Data;

public class PlayerVisableObjectControl : iMono {
	public AudioSource speaker;
	public PlayerControl playerControl;
	[HideInInspector]
	public Transform gameplayItemContainer_T;
	[HideInInspector]
	public CharacterObject characterObject;
	public Transform effectContainer;
	public PlayerFaiyControl faiyControl;
	public HoldItemContainer itemContainer;
	public GameObject trailEffect;

	private ShieldPS goldSheildPS;
	private ShieldPS shieldPS;
	private GameObject speedUpPS;
	private FootStep footStepController;
	private bool _isHiding;
	private float damping = 60;
	/// <summary>
	/// Starts at the 0.15 threshold so the first fixed step of running plays a footstep at once.
	/// </summary>
	private float lastFootStepTime = 0.15f;

	public void Setup(PlayerControl playerControl) {
		characterObject = CharacterLoader.Load(playerControl, transform, AnimationType.IN_GAME);
		characterObject.transform.localEulerAngles = new Vector3(0f, 90f, 0f);

		// ItemContainer
		itemContainer = HoldItemContainer.Create(playerControl, characterObject.characterLower.itemContainer);

		// 트레일
		if (characterObject.lastOutlookSet.effect != null) {
			AddTrailEffect(characterObject.lastOutlookSet.effect);
		}
	}

	void Update() {
		if(characterObject == null )
			return;

		if( playerControl.player == null )
			return;

		// The local player copies the physics position exactly, while remote players are smoothed
		// toward it.
		if( playerControl.player.isMe)
		{
			transform.position = playerControl.physicsControl.transform.position;
		}
		else
		{
			Vector3 position = transform.position;
			Vector3 goal = playerControl.physicsControl.transform.position;
			// Damping of 60 per second gives 60 × 0.0167 ≈ 1 at 60 fps, so the view nearly snaps
			// to the goal; at 120 fps it gives 0.5, closing half the gap each frame.
			float timeFactor = Mathf.Clamp(damping * Time.deltaTime, 0, 1);
			position = new Vector3(Mathf.Lerp(position.x, goal.x, timeFactor),
				Mathf.Lerp(position.y, goal.y, timeFactor),
				Mathf.Lerp(position.z, goal.z, timeFactor));
			transform.position = position;
		}
	}

	void FixedUpdate() {
		if( characterObject == null )
			return;
		
		if( playerControl.player == null )
			return;

		CheckShield();
		CheckInvincible();
		CheckSpeedUp();
		CheckFootStep();
		CheckHide();
	}

	void CheckShield() {
		// A null shieldPS means no shield effect is showing, so the effect is loaded only on the
		// step the item becomes active and dropped when it expires.
		if (shieldPS == null) {
			if (playerControl.player.characterData.itemShield.isActivated) {
				shieldPS = LoadAndPlaySelfEffect<ShieldPS>(gameEffects.shield_Active);

				// Refore2
				if (playerControl.player.itemDataDict[(int)ItemType.Shield].isReforge && playerControl.player.itemDataDict[(int)ItemType.Shield].reforge == (int)ItemReforgeIndex.OFFENSIVE_REFORGE) {
					Data.Match match = Data.Match.GetCurrentMatch();
					Data.PlayerItemData itemData = new Data.PlayerItemData(match, playerControl.player, (int)ItemType.Shield);
					shieldPS.OnFire(itemData);
				}

				shieldPS.Activate();
			}
		}
		else {
			if (playerControl.player.characterData.itemShield.isExpired) {
				shieldPS.Deactive();
				shieldPS = null;
			}
		}

		// The gold shield is tracked apart from the item shield and simply follows the
		// isGoldShield flag.
		if (goldSheildPS == null)
		{
			if ((bool)playerControl.player.characterData.isGoldShield)
			{
				goldSheildPS = LoadAndPlaySelfEffect<ShieldPS>(gameEffects.goldShield_Active);
				goldSheildPS.Activate();
			}
		}
		else
		{
			if (!(bool)playerControl.player.characterData.isGoldShield)
			{
				goldSheildPS.Deactive();
				goldSheildPS = null;
			}

		}
	}

	/// <summary>
	/// Does nothing when no item shield effect is active.
	/// </summary>
	public void ExplodeShield() {
		if (shieldPS != null) {
			shieldPS.Explode();
		}
	}

	void CheckInvincible() {
		// Checked every fixed step: a yellow rim while invincible, black otherwise.
		if( playerControl.player.characterData.invincible.isActivated) {
			characterObject.SetRim(new Color(1f, 0.95f, 0f));
		}
		else
		{
			characterObject.SetRim(new Color(0f, 0f, 0f));
		}
	}

	void CheckSpeedUp() {
		// SpeedUp
		if( speedUpPS == null ) {
			if(playerControl.player.characterData.itemBoots.isActivated) {
				// ** BOOTS_REFORGE1 **
				if (playerControl.player.itemDataDict[(int)ItemType.SpeedUpBoots].isReforge && playerControl.player.itemDataDict[(int)ItemType.SpeedUpBoots].reforge == 1) {
					speedUpPS = LoadAndPlaySelfEffect(gameEffects.speedUpBoots_Reforge1_Active);
				}
				else {
					speedUpPS = LoadAndPlaySelfEffect(gameEffects.speedUpBoots_Active);
				}
			}
		}
		else {
			// The reference is not cleared here; Unity's overloaded null check reports a destroyed
			// object as null, so a later activation is caught by the branch above.
			if(playerControl.player.characterData.itemBoots.isExpired) {
				GameObject.DestroyObject(speedUpPS);
			}
		}
	}

	void CheckFootStep() {
		if( footStepController == null ) {
			// The footstep controller is loaded once at the container root and reused for every
			// step.
			footStepController = LoadAndPlaySelfEffect<FootStep>(gameEffects.player_Run, true);
		}

		// Steps play only while running at 95% speed or more. With a 0.02 s fixed step the timer
		// reads 0.16 after eight additions, so a step fires every eight calls, about every 0.16 s.
		if (playerControl.currentActionManagerType == ActionManager.Type.RUNNING && playerControl.player.characterData.speedRatio >= 0.95f) {
			if (lastFootStepTime >= 0.15f) {
				lastFootStepTime = 0f;
				footStepController.Fire();
			}
			lastFootStepTime += Time.deltaTime;
		}
		else {
			// Resetting to zero means the first step after running resumes waits a full 0.15 s.
			lastFootStepTime = 0f;
		}
	}

	void CheckHide() {
		// _isHiding makes this edge-triggered, so the hide effect plays once when hiding starts
		// and once when it ends.
		if( playerControl.player.characterData.hide.isActivated && !_isHiding) {
			PlayEffect_Hide(true);
			_isHiding = true;
		}
		if (!playerControl.player.characterData.hide.isActivated && _isHiding) {
			PlayEffect_Hide(false);
			_isHiding = false;
		}
	}

	public void AddTrailEffect(OutlookData.PartsData effect) {
		if (effect != null) {
			// The trail model is loaded with CharacterId.NONE and then placed at the character's
			// chest height by SetEffect.
			trailEffect = ModelLoader.Load(effect.GetModelPrefabPath(CharacterId.NONE));
			SetEffect(trailEffect.transform);
		}
	}

	public void RemoveTrailEffect() {
		if(trailEffect != null) {
			Destroy(trailEffect);
		}
	}

	public void PlayEffect_SpeedUpBootsActive(Data.ItemData itemData) {
		playerControl.PlayAudio (SfxIds.ITEM_BOOTS_SPEEDUP);

		// ** BOOTS_REFORGE1 **
		if (itemData.isReforge && itemData.reforge == 1) {
			LoadAndPlaySelfEffect(gameEffects.speedUpBoots_Reforge1_Fire, true);
		}
		else {
			LoadAndPlaySelfEffect(gameEffects.speedUpBoots_Fire, true);
		}
	}

	public void PlayEffect_ShieldBlocked() {
		playerControl.PlayAudio (SfxIds.ITEM_SHIELD_BLOCK);
		LoadAndPlaySelfEffect(gameEffects.shield_Blocked);
	}

	public void PlayEffect_HitByArrow() {
		playerControl.PlayAudio (SfxIds.ITEM_MAGICARROW_HIT);
		LoadAndPlaySelfEffect(gameEffects.magicArrow_Hit);
	}

	public void PlayEffect_HitByAxe() {
		playerControl.PlayAudio (SfxIds.ITEM_AXE_HIT);
		LoadAndPlaySelfEffect(gameEffects.axe_Hit);
	}

	public void PlayEffect_HitByBomb() {
		LoadAndPlaySelfEffect(gameEffects.hit_Burn);
	}

	public void PlayEffect_HitByFireSpitter() {
		playerControl.PlayAudio (SfxIds.ITEM_FIRESPITTER_HIT);
		LoadAndPlaySelfEffect(gameEffects.hit_Burn);
	}

	public void PlayEffect_HitByFireSpitterReforge01() {
		playerControl.PlayAudio (SfxIds.ITEM_FIRESPITTER_HIT);
		LoadAndPlaySelfEffect(gameEffects.finalMissile_Hit);
	}

	public void PlayEffect_HitByLighten(Data.ItemData itemData) {
		// ** LIGHTENTSTIK_REFORGE1 **
		if (itemData.isReforge && itemData.reforge == 1) {
			LoadAndPlaySelfEffect(gameEffects.Lightning_Reforge1_Hit);
		}
		else if (itemData.isReforge && itemData.reforge == 2) {
			LoadAndPlaySelfEffect(gameEffects.Lightning_Hit);
			LoadAndPlaySelfEffect(gameEffects.Lightning_Paralyze);
		}
		else {
			LoadAndPlaySelfEffect(gameEffects.Lightning_Hit);
		}
	}

	public void PlayEffect_FireByLighten() {
		LoadAndPlaySelfEffect(gameEffects.Lightning_Fire, true);
	}

	public void PlayEffect_HitByManEatingFlower() {
		playerControl.PlayAudio (SfxIds.ITEM_FLOWER_HIT);
		LoadAndPlaySelfEffect(gameEffects.manEatingFlower_Hit, true);
	}
	
	public void PlayEffect_HitByRocket() {
		LoadAndPlaySelfEffect (gameEffects.hit_Burn);
	}
	
	public void PlayEffect_HitByFinalMissile() {
		LoadAndPlaySelfEffect (gameEffects.finalMissile_Hit);
	}
	
	public void PlayEffect_OctopusFire() {
		// Heights here sit above the head, unlike the chest heights in LoadAndPlaySelfEffect; a
		// character not listed keeps 0.
		float effectHight = 0f;
		
		switch (playerControl.player.currentCharacter.characterId) {
			case CharacterId.DESMOND:
				{
					{
						effectHight = 4f;	
					}break;
				}
			case CharacterId.LIZ:
				{
					{
						effectHight = 4f;	
					}break;
				}
			case CharacterId.KAPU:
				{
					{
						effectHight = 3.5f;	
					}break;
				}
			case CharacterId.PAGO:
				{
					{
						effectHight = 4.5f;	
					}break;
				}
		}
		
		// Position is set after loading, overriding the chest height LoadAndPlaySelfEffect
		// applied.
		Effect_OctopusUp OctopusUp = LoadAndPlaySelfEffect <Effect_OctopusUp>(gameEffects.octopus_Up);
		OctopusUp.transform.localPosition = new Vector3(0f, effectHight, 0f);
		OctopusUp.Fire(playerControl.player);
	}
	
	public void PlayEffect_OctopusRecieve() {
		// Same head-height table as PlayEffect_OctopusFire, used for the incoming effect.
		float effectHight = 0f;
		
		switch (playerControl.player.currentCharacter.characterId) {
			case CharacterId.DESMOND:
				{
					{
						effectHight = 4f;	
					}break;
				}
			case CharacterId.LIZ:
				{
					{
						effectHight = 4f;	
					}break;
				}
			case CharacterId.KAPU:
				{
					{
						effectHight = 3.5f;	
					}break;
				}
			case CharacterId.PAGO:
				{
					{
						effectHight = 4.5f;	
					}break;
				}
		}
		
		Effect_OctopusDown OctopusDown = LoadAndPlaySelfEffect <Effect_OctopusDown>(gameEffects.octopus_Down);
		OctopusDown.transform.localPosition = new Vector3(0f, effectHight, 0f);
		OctopusDown.Fire(playerControl.player);
	}

	/// <summary>
	/// Jump and land sounds play only for the local player, but the particles play for everyone.
	/// </summary>
	public void PlayEffect_Jump(bool isSecond = false) {
		if (!isSecond) {
			if(playerControl.player.isMe) {
				playerControl.PlayAudio(SfxIds.FX_JUMP_01);
			}
			LoadAndPlaySelfEffect(gameEffects.player_Jump1, true);
		} else {
			if (playerControl.player.isMe) {
				playerControl.PlayAudio (SfxIds.FX_JUMP_02);
			}
			LoadAndPlaySelfEffect(gameEffects.player_Jump2, true);
		}
	}

	public void PlayEffect_Land() {
		if(playerControl.player.isMe) {
			playerControl.PlayAudio (SfxIds.FX_LAND_01);
		}
		LoadAndPlaySelfEffect(gameEffects.player_Landing, true);
	}

	public void PlayEffect_Dive() {
		LoadAndPlaySelfEffect(gameEffects.player_Dive, true);
	}

	public void PlayEffect_DiveSand()
	{
		LoadAndPlaySelfEffect(gameEffects.player_DiveSand, true);
	}

	public void PlayEffect_ItemRollCompleted() {
		LoadAndPlaySelfEffect(gameEffects.player_ItemGet);
	}

	/// <summary>
	/// The same puff effect plays for hiding and reappearing; toHide then switches the trail,
	/// model, fairy and held item together.
	/// </summary>
	public void PlayEffect_Hide(bool toHide) {
		LoadAndPlaySelfEffect(gameEffects.rodendTwins);

		if(playerControl.player.isMe) {
			playerControl.PlayAudio (SfxIds.FX_DIVE_02);
		}

		if (trailEffect != null) {
			trailEffect.gameObject.SetActive(!toHide);
		}
		characterObject.Hide(toHide);

		if (faiyControl != null) {
			faiyControl.Hide(toHide);
		}

		if (itemContainer != null) {
			itemContainer.Hide(toHide);
		}
	}

	public void PlayEffect_LightingShield() {
		if(playerControl.player.isMe) {
			playerControl.PlayAudio (SfxIds.ITEM_SHIELD_BLOCK);
		}
		LoadAndPlaySelfEffect(gameEffects.lightingShield);
	}

	/// <summary>
	/// Loads the prefab under effectContainer and places it at chest height for the current
	/// character, or at the container origin when rootEffect is true. For KAPU a non-root effect
	/// ends at (0, 0.8, 0); a character not listed gets height 0.
	/// </summary>
	private T LoadAndPlaySelfEffect<T>(GameObject prefab, bool rootEffect = false) where T : Component {
		T effect = GameEffects.LoadEffect<T>(prefab, effectContainer, false);

		float effectHight = 0f;

		switch (playerControl.player.currentCharacter.characterId) {
			case CharacterId.DESMOND: {
				{
					effectHight = 1.2f;	
				}break;
			}
			case CharacterId.LIZ: {
				{
					effectHight = 1.1f;	
				}break;
			}
			case CharacterId.KAPU: {
				{
					effectHight = 0.8f;	
				}break;
			}
			case CharacterId.PAGO: {
				{
					effectHight = 1.4f;	
				}break;
			}
		}
		
		effect.transform.localPosition = rootEffect ? Vector3.zero : new Vector3(0f, effectHight, 0f);
		return effect;
	}

	/// <summary>
	/// Non-generic form: loads through the Transform component and hands back its GameObject.
	/// </summary>
	private GameObject LoadAndPlaySelfEffect(GameObject prefab, bool rootEffect = false) {
		return LoadAndPlaySelfEffect<Transform>(prefab, rootEffect).gameObject;
	}

	/// <summary>
	/// Reparents an already loaded object under effectContainer and applies the same height table
	/// as LoadAndPlaySelfEffect.
	/// </summary>
	private void SetEffect(Transform effect_T, bool rootEffect = false) {
		effect_T.parent = effectContainer;

		float effectHight = 0f;
		
		switch (playerControl.player.currentCharacter.characterId) {
			case CharacterId.DESMOND: {
				{
					effectHight = 1.2f;	
				}break;
			}
			case CharacterId.LIZ: {
				{
					effectHight = 1.1f;	
				}break;
			}
			case CharacterId.KAPU: {
				{
					effectHight = 0.8f;	
				}break;
			}
			case CharacterId.PAGO: {
				{
					effectHight = 1.4f;	
				}break;
			}
		}
		
		effect_T.localPosition = rootEffect ? Vector3.zero : new Vector3(0f, effectHight, 0f);
	}
	
	/// <summary>
	/// Reads the GameEffects singleton on each use rather than caching it.
	/// </summary>
	private GameEffects gameEffects { get { return GameEffects.instance; } }
}
