/*
 * Shows four fairy-egg purchase options and runs the buy flow for them. Setup creates one
 * Fairy_BuyEggPanelOption per container, registers four presets under keys 0 to 3 and binds option
 * i to preset i. OnButtonTap maps a tapped option back to its preset by that same index. BuyEggs
 * shows a confirmation dialog once the coin or diamond requirement check passes. That dialog's
 * action button calls CallPurchaseApi, and the API callback shows the completion dialog. The
 * walkInOut setter drives the panel's staggered entrance animation.
 */
using UnityEngine;
using System.Collections.Generic;

public class Fairy_BuyEggPanel : UIComponent
{
	/// <summary>
	/// Describes one purchasable egg pack. eggTypeId 0 selects the basic-egg texts and icons, and
	/// any other value selects the high-quality ones; buyType decides coin versus diamond wording
	/// and formatting.
	/// </summary>
	public class Preset
	{
		public int eggTypeId = 0;
		public int eggCounts = 0;
		public int price = 0;
		public BuyType buyType = BuyType.COIN;
		public string mainIconSpriteName = string.Empty;

		public Preset(int eggTypeId, int eggCounts, BuyType buyType, int price,
			string mainIconSpriteName)
		{
			this.eggTypeId = eggTypeId;
			this.eggCounts = eggCounts;
			this.buyType = buyType;
			this.price = price;
			this.mainIconSpriteName = mainIconSpriteName;
		}

		public GameObject GetDialogObject()
		{
			// The icon's boolean argument is true for every non-basic egg type.
			return DialogPresetIcon.Create().SetupEggsIcon(eggTypeId != 0, eggCounts).gameObject;
		}

		public string title
		{
			get {
				if (eggTypeId == 0) {
					return Translate.T("ui.fairy.purchaseEgg.title",
						"@name", Translate.T("keyword.fairy.basicEgg"), "@num", Common.NumberText(eggCounts));
				} else {
					return Translate.T("ui.fairy.purchaseEgg.title",
						"@name", Translate.T("keyword.fairy.highEgg"), "@num", Common.NumberText(eggCounts));
				}
			}
		}

		public string titleIconSpriteName
		{
			get {
				if (eggTypeId == 0) {
					return "UI_EggSmall";
				} else {
					return "UI_QualityEggSmall";
				}
			}
		}

		public string priceIconSpriteName
		{
			get {
				if (buyType == BuyType.COIN) {
					return "UI_CoinSmall";
				} else {
					return "UI_DiamondSmall";
				}
			}
		}

		public string priceText
		{
			get {
				if (buyType == BuyType.COIN) {
					return new GameCoin(price).coinString;
				} else {
					return new GameDiamond(price).diamondString;
				}
			}
		}

		public string dialogTitle
		{
			get {
				return Translate.T("dialog.fairy.buyEgg.title",
					"@name", eggTypeId == 0 ? Translate.T("keyword.fairy.basicEgg") : Translate.T("keyword.fairy.highEgg"));
			}
		}

		public string dialogDescription
		{
			get {
				if (buyType == BuyType.COIN) {
					return Translate.T("dialog.fairy.buyEgg.description.coin", "@packageName", title, "@coin", Common.NumberText(price));
				} else {
					return Translate.T("dialog.fairy.buyEgg.description.diamond", "@packageName", title, "@diamond", Common.NumberText(price));
				}
			}
		}

		public string dialogCompleteTitle
		{
			get {
				return Translate.T("dialog.fairy.buyEgg.complete.title");
			}
		}

		public string dialogCompleteDescription
		{
			get {
				if (buyType == BuyType.COIN) {
					return Translate.T("dialog.fairy.buyEgg.complete.description", "@packageName", title);
				} else {
					return Translate.T("dialog.fairy.buyEgg.complete.description", "@packageName", title);
				}
			}
		}
	}

	public Transform mainJoint_T;

	public GameObject buyEggPanelOption_Prefab;
	public Transform[] optionContainer_Ts;

	public Transform nameLabelJoint_T;
	private Label _nameLabel;

	/// <summary>
	/// Created lazily on first access, so the first read in Setup or walkInOut adds the label under
	/// nameLabelJoint_T.
	/// </summary>
	private Label nameLabel
	{
		get {
			if (_nameLabel == null) {
				_nameLabel = AddLabel(nameLabelJoint_T)
					.SetDrawOrder(30).SetTextAnchor(TextAnchor.MiddleCenter)
						.SetColor(nameLabelColor).SetSize(8f);
			}
			return _nameLabel;
		}
	}

	private Color nameLabelColor = Common.HexToColor("#645645");

	/// <summary>
	/// Fixed at four slots, matching the four container transforms and the four preset keys that
	/// Setup uses.
	/// </summary>
	private Fairy_BuyEggPanelOption[] buyOptions = new Fairy_BuyEggPanelOption[4];

	public Dictionary<int, Preset> presetDict = new Dictionary<int, Preset>();

	/// <summary>
	/// Must run once, before any walk-in. A second call throws because presetDict.Add rejects keys
	/// already present, and walkInOut dereferences every buyOptions entry.
	/// </summary>
	public void Setup()
	{
		nameLabel.SetText("@ui.fairy.navbutton.buyEgg").Commit();

		buyOptions[0] = Common.InstantiateAt<Fairy_BuyEggPanelOption>(buyEggPanelOption_Prefab, optionContainer_Ts[0]);
		buyOptions[1] = Common.InstantiateAt<Fairy_BuyEggPanelOption>(buyEggPanelOption_Prefab, optionContainer_Ts[1]);
		buyOptions[2] = Common.InstantiateAt<Fairy_BuyEggPanelOption>(buyEggPanelOption_Prefab, optionContainer_Ts[2]);
		buyOptions[3] = Common.InstantiateAt<Fairy_BuyEggPanelOption>(buyEggPanelOption_Prefab, optionContainer_Ts[3]);

		presetDict.Add(0, new Preset(0, 1, BuyType.COIN, 10000, "ShopEgg"));
		presetDict.Add(1, new Preset(0, 11, BuyType.COIN, 100000, "ShopEggs"));
		presetDict.Add(2, new Preset(1, 1, BuyType.DIAMOND, 10, "ShopQualityEgg"));
		presetDict.Add(3, new Preset(1, 11, BuyType.DIAMOND, 100, "ShopQualityEggs"));

		buyOptions[0].Setup(presetDict[0]);
		buyOptions[1].Setup(presetDict[1]);
		buyOptions[2].Setup(presetDict[2]);
		buyOptions[3].Setup(presetDict[3]);

		// Starts fully hidden, with the options collapsed and all alpha at zero.
		walkInOut = 0f;
	}

	private void BuyEggs(Preset preset)
	{
		var ds = new DialogSetting();

		ds.SetTitle(preset.dialogTitle);
		ds.SetSubTitle(preset.dialogDescription);
		ds.SetCancelButton(() => {});
		ds.SetObject(preset.GetDialogObject());
		ds.SetDialogIcon("UI_ShopEgg");
		ds.AddButton("@dialog.fairy.buyEgg.action", () => {
			CallPurchaseApi(preset);
		}, true);

		// The confirmation dialog is shown only from the success callback of the coin or diamond
		// check with preset.price; the failure callback does nothing here.
		if (preset.buyType == BuyType.COIN) {
			Game.runtimeData.user.CoinRequire(preset.price, () => {
				DialogController.Show(ds);
			}, () => { });
		} else {
			Game.runtimeData.user.DiamondRequire(preset.price, () => {
				DialogController.Show(ds);
			}, () => { });
		}
	}

	private void CallPurchaseApi(Preset preset)
	{
		// The second argument is true only for the 11-egg presets. The lambda runs from the API's
		// callback: it plays the coin or diamond purchase sound, shows the completion dialog and
		// logs a GA event with the pack title and egg count.
		var fairyApi = new API.User.FairyPurchase(preset.eggTypeId, preset.eggCounts > 1, () => {
			AudioManager.sfx.Play(preset.buyType == BuyType.COIN ? SfxIds.BUY_VIA_COIN : SfxIds.BUY_VIA_DIAMOND);

			var cds = new DialogSetting();
			
			cds.SetTitle(preset.dialogCompleteTitle);
			cds.SetSubTitle(preset.dialogCompleteDescription);
			cds.SetObject(preset.GetDialogObject());
			cds.AddButton("@button.ok", null, true);
			cds.SetDialogIcon("UI_ShopEgg");

			DialogController.Show(cds);

		Game.GetActivity().SetGAEvent(GoogleAnalyticsEventCategory.BuyFairyEggs, "Complete", preset.title, preset.eggCounts);

		});

		fairyApi.Request();
	}

	public override void OnButtonTap (Button button)
	{
		// Each check compares the tapped button with one option; base handling still runs
		// afterward for every tap.
		if (buyOptions[0] == button) {
			BuyEggs(presetDict[0]);
		}

		if (buyOptions[1] == button) {
			BuyEggs(presetDict[1]);
		}

		if (buyOptions[2] == button) {
			BuyEggs(presetDict[2]);
		}

		if (buyOptions[3] == button) {
			BuyEggs(presetDict[3]);
		}

		base.OnButtonTap (button);
	}

	public override void OnWalkInOut (float offset)
	{
		base.OnWalkInOut(offset);

		walkInOut = offset;
	}

	/// <summary>
	/// Each later option subtracts a larger share of the remaining distance, so it starts later,
	/// yet all options reach 1 together. At value 0.5 the options get 0.5, 0.4, 0.3 and 0.2, while
	/// at 0.25 the last one is clamped to 0.
	/// </summary>
	public float walkInOut
	{
		set {
			buyOptions[0].walkInOut = value;
			buyOptions[1].walkInOut = Mathf.Max(0f, value - 0.2f * (1f - value));
			buyOptions[2].walkInOut = Mathf.Max(0f, value - 0.4f * (1f - value));
			buyOptions[3].walkInOut = Mathf.Max(0f, value - 0.6f * (1f - value));

			// Only alpha changes; the stored RGB is kept so the label fades in place.
			nameLabel.SetColor(new Color(nameLabelColor.r, nameLabelColor.g, nameLabelColor.b, value)).Commit();
			spritesAlpha = value;
		}
	}
}
