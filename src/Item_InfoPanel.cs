/*
 * Builds an item information screen from a main panel at x = 30 and, at canvasWidth - 30, a story
 * panel, a reforge title and a reforge panel whose option buttons can be viewed and, when locked,
 * unlocked. Item_InfoPanel.Setup must run first: it creates the two description panels, hands the
 * power-up, reforge and switch callbacks down to the child panels, and hides everything. Refresh
 * then pushes one ItemData through every panel. Taps travel down the same tree until a panel
 * matches its own button and invokes its stored callback with the item it last received. A single
 * walkInOut value from 0 to 1 fans out to all panels, swinging each toward the viewer and fading
 * in its labels and sprites.
 */
using UnityEngine;
using System.Collections.Generic;

using Data;

/// <summary>
/// Root of the panel tree: mainPanel and reforgePanel are public fields that must be assigned
/// before Setup, while the two description panels are created by Setup itself.
/// </summary>
public class Item_InfoPanel : UIComponent { // Item Information panel

	private DescriptionPanel descriptionPanel;
	private DescriptionPanel reforgeTitlePanel;
	public Item_InfoPanel_Main mainPanel;
	public Item_InfoPanel_Reforge reforgePanel;

	/// <summary>
	/// Last item passed to Refresh; this class only stores it, and the child panels keep their own
	/// copies for their button callbacks.
	/// </summary>
	private Data.ItemData itemData;


	
	/// <summary>
	/// Must be called once before Refresh, walkInOut or OnButtonTap, since the description panels
	/// those touch are only created here. onPowerUp goes to the main panel; onReforge and
	/// onSwitchReforge go to the reforge panel, whose Setup takes them in the reverse order.
	/// </summary>
	public void Setup(System.Action<Data.ItemData> onPowerUp, System.Action<Data.ItemData, int> onReforge, System.Action<Data.ItemData, int> onSwitchReforge) {

		// STORY PANEL
		descriptionPanel = DescriptionPanel.Create(transform, new Vector2(450, 230), "UI_Icon_Story", false);
		// A right-side description panel is laid out leftward from its origin, so x = canvasWidth
		// - 30 puts its right edge 30 in from the canvas edge. Size 230 gives content height 230 -
		// 60 - 15 - 15 = 140, so the background ends at -20 - 75 - 140 = -235, above the reforge
		// title at -260.
		descriptionPanel.transform.localPosition = new Vector3(canvasWidth - 30, -20, 0);


		// REFORGE TITLE PANEL
		reforgeTitlePanel = DescriptionPanel.Create(transform, new Vector2(450, 0), "UI_Icon_Reforge", false);
		// Height 0 gives content height max(0, 0 - 90) = 0, leaving only the 60-tall title row,
		// which ends at -320; the reforge panel starts below it at -340.
		reforgeTitlePanel.transform.localPosition = new Vector3(canvasWidth - 30, -260, 0);
		// Content is null: this panel only ever shows its title key.
		reforgeTitlePanel.Refresh("@ui.item.reforge.title", null);

		// MAIN
		mainPanel.transform.localPosition = new Vector3(30, -30, 0);
		mainPanel.Setup(onPowerUp);


		// REFORGE PANEL
		reforgePanel.transform.localPosition = new Vector3(canvasWidth - 30, -340, 0);
		reforgePanel.Setup(onSwitchReforge, onReforge);

		// Starts hidden: every child is rotated nearly edge-on with alpha 0 until OnWalkInOut
		// drives the value up.
		walkInOut = 0;

	}
	/// <summary>
	/// Every child reads the same ItemData; the reforge panel rebuilds its buttons on each call, so
	/// refreshing with another item replaces the whole button row.
	/// </summary>
	public void Refresh(Data.ItemData itemData) {

		this.itemData = itemData;

		descriptionPanel.Refresh("@ui.item.description", itemData.descriptionText);
		
		mainPanel.Refresh(itemData);
		
		reforgePanel.Refresh(itemData);
		
	}

	
	/// <summary>
	/// Applies the offset to the children before the base class handles it.
	/// </summary>
	public override void OnWalkInOut(float offset) {
		walkInOut = offset;
		base.OnWalkInOut(offset);
	}
	/// <summary>
	/// Write-only: the offset is forwarded and not stored here.
	/// </summary>
	public float walkInOut {
		set {

			descriptionPanel.walkInOut = value;
			reforgeTitlePanel.walkInOut = value;
			mainPanel.walkInOut = value;
			reforgePanel.walkInOut = value;

		}
	}

	/// <summary>
	/// The description panels have no buttons and are skipped; both other panels receive every tap
	/// and each ignores buttons that are not its own.
	/// </summary>
	public override void OnButtonTap(Button button) {
		base.OnButtonTap(button);
		mainPanel.OnButtonTap(button);
		reforgePanel.OnButtonTap(button);
	}

	
}


/// <summary>
/// Layout is measured from the right edge: x runs from -mainWidth to 0 and y grows downward from
/// the title. A left-side panel is measured from the left edge and swings the other way.
/// </summary>
public class DescriptionPanel : UIComponent { // Item Information / Story panel


	public tk2dSlicedSprite breakLineSprite;
	public tk2dSlicedSprite bgSprite;
	
	public tk2dSprite titleIconSprite;
	private Label titleLabel;
	private Label contentLabel;
	
	/// <summary>
	/// Defaults; Create overwrites mainWidth and contentHeight before Setup reads them. titleHeight
	/// is also the side of the square area holding the icon.
	/// </summary>
	private float mainWidth = 450f;
	private float titleHeight = 60f;
	private float contentHeight = 140f;
	private bool isLeftSide;
	
	private Color titleTextColor = Common.HexToColor("#645645");
	private Color titleBreakLineColor = Common.HexToColor("#aea395");
	/// <summary>
	/// spacing separates the icon from the title and the title row from the background;
	/// contentPadding insets the text inside the background.
	/// </summary>
	private float spacing = 15f;
	private float contentPadding = 15f;
	
	private Color contentTextColor = Common.HexToColor("#836644");
	/// <summary>
	/// Alpha 0.9 is the background's full opacity; walkInOut scales it, so 0.5 gives 0.45.
	/// </summary>
	private Color bgColor = new Color(1, 1, 1, 0.9f);
	
	
	/// <summary>
	/// The size is the whole panel: the title row, then the content box below it; a height of 0
	/// leaves the title alone.
	/// </summary>
	public static DescriptionPanel Create(Transform parent, Vector2 size, string iconSpriteName, bool isLeftSide) {
		// The fields are set before Setup because Setup reads them to place every sprite and
		// label.
		var panel = PrefabLoader.Load<DescriptionPanel>(PrefabID.DescriptionPanel_Prefab, parent);
		panel.mainWidth = size.x;
		// Subtracts the title row, the gap and one padding: 230 - 60 - 15 - 15 = 140 for the story
		// panel; Mathf.Max keeps small sizes from going negative.
		panel.contentHeight = Mathf.Max(0, size.y - panel.titleHeight - panel.spacing - panel.contentPadding);
		panel.isLeftSide = isLeftSide;
		panel.titleIconSprite.SetSprite(iconSpriteName);
		panel.Setup();
		return panel;
	}

	/// <summary>
	/// Called by Create once the size fields are set; the labels are created here, so Refresh and
	/// walkInOut need it to have run.
	/// </summary>
	public void Setup() {
		
		// A left-side panel runs from 0 to mainWidth instead.
		float left = isLeftSide ? 0 : -mainWidth;
		
		// Title icon sprite.
		titleIconSprite.transform.localPosition = new Vector3(left + (titleHeight / 2f), -(titleHeight / 2f), 0);
		
		// Story title break line sprite.
		breakLineSprite.dimensions = new Vector2(mainWidth - titleHeight - spacing, breakLineSprite.dimensions.y);
		// Width 450 - 60 - 15 = 375 spans from where the title text starts to the far edge; x =
		// left + mainWidth is that far edge, 0 on a right-side panel and mainWidth on a left-side
		// one, and y = -60 is the bottom of the title row.
		breakLineSprite.transform.localPosition = new Vector3(left + mainWidth, -titleHeight, 0);

		// Story content background sprite.
		bgSprite.dimensions = new Vector2(mainWidth, contentHeight);
		// The background starts 15 below the title row, at y = -75, and is contentHeight tall; for
		// the reforge title panel that height is 0.
		bgSprite.transform.localPosition = new Vector3(left + mainWidth, -titleHeight - spacing, 0);

		
		// Story title
		titleLabel = Label.Create(transform);
		// Anchored lower-left so the text sits on a line above the break line.
		titleLabel.SetSize(9f).SetColor(titleTextColor).SetTextAnchor(TextAnchor.LowerLeft).SetDrawOrder(10, DrawLayerIds.DEFAULT).Commit();
		// x = left + 75 places the title just past the 60-wide icon area and its 15 spacing.
		titleLabel.localX = (left + titleHeight + spacing);
		// y = -60 + 15 = -45, 15 above the break line.
		titleLabel.localY = (-titleHeight) + contentPadding;
		
		// Story content label
		contentLabel = Label.Create(transform);
		// Wraps at 450 - 15 - 15 = 420, the background width minus padding on both sides.
		contentLabel.SetSize(7f).SetColor(contentTextColor).SetTextAnchor(TextAnchor.UpperLeft).SetDrawOrder(10, DrawLayerIds.DEFAULT).SetWordWarp(mainWidth - contentPadding - contentPadding).Commit();
		contentLabel.localX = left + contentPadding;
		// y = -60 - 15 - 15 = -90, one padding inside the top of the background.
		contentLabel.localY = -titleHeight - spacing  - contentPadding;
		
		// The labels must already exist, since the setter recolours them.
		walkInOut = 0;
		
	}
	/// <summary>
	/// content may be null, as for the reforge title panel.
	/// </summary>
	public void Refresh(string title, string content) {

		titleLabel.SetText(title).Commit();
		contentLabel.SetText(content).Commit();
	
	}
	public float walkInOut {
		set {
			
			// Swings from 89 degrees (almost edge-on) at 0 to 15 degrees at 1; a left-side panel
			// mirrors this with negative angles.
			transform.localEulerAngles = new Vector3(0, Mathf.Lerp(89, 15, value) * (isLeftSide ? -1 : 1), 0);
			
			
			// Text alpha is value itself, invisible at 0 and opaque at 1; the icon reuses the
			// title text colour.
			titleLabel.SetColor(new Color(titleTextColor.r, titleTextColor.g, titleTextColor.b, value)).Commit();
			contentLabel.SetColor(new Color(contentTextColor.r, contentTextColor.g, contentTextColor.b, value)).Commit();
			breakLineSprite.color = new Color(titleBreakLineColor.r, titleBreakLineColor.g, titleBreakLineColor.b, value);
			bgSprite.color = new Color(bgColor.r, bgColor.g, bgColor.b, bgColor.a * value);
			titleIconSprite.color = new Color(titleTextColor.r, titleTextColor.g, titleTextColor.b, value);
		}
	}
	
	
}


/// <summary>
/// Sections hang from joints assigned on the object; Setup only creates labels under them and sizes
/// the break lines from their positions.
/// </summary>
public class Item_InfoPanel_Main : UIComponent { // Item Basic Information panel
	
	public tk2dSprite infomation_IconSprite;
	public Transform information_ContentJoint_T;
	public tk2dSlicedSprite information_BreakLineSprite;
	
	private Label information_TitleLabel;
	public Transform information_LevelLabelContainer_T;
	private Label information_LevelLabel;
	public Transform information_ReforgeTagLabelContainer_T;
	private Label information_ReforgeTagLabel;
	
	public tk2dSprite detail_IconSprite;
	public Transform detail_ContentJoint_T;
	public tk2dSlicedSprite detail_BreakLineSprite;
	
	private Label detail_TitleLabel;
	private Label detail_ContentLabel;

	public Transform upgraded_ContentJoint_T;
	public Transform upgraded_LevelLabelJoint_T;
	public Transform upgraded_upgradeLabelJoint_T;

	private Label upgraded_LevelLabel;
	private Label upgraded_upgradeLabel;
	
	public tk2dSprite upgrade_IconSprite;
	public Transform upgrade_ContentJoint_T;
	public tk2dSlicedSprite upgrade_BreakLineSprite;
	
	private Label upgrade_TitleLabel;

	/// <summary>
	/// Sits under upgrade_availableJoint_T and is used while the item can still level up.
	/// </summary>
	public Item_InfoPanel_Main_Upgrade upgradePanel;
	
	public Transform upgrade_availableJoint_T;
	public Transform upgrade_maxJoint_T;
	public Transform upgrade_maxedLabelJoint_T;
	private Label upgrade_maxedLabel;
	
	
	/// <summary>
	/// Width that the break lines and the detail text wrap are measured against.
	/// </summary>
	private float mainWidth = 450f;
	private float titleHeight = 60f;
	private Color mainColor = Common.HexToColor("#645645");
	private Color subColor = Common.HexToColor("#837058");
	private Color breakLineColor = Common.HexToColor("#aea395");
	private float spacing = 10f;
	
	
	/// <summary>
	/// Must run before Refresh and walkInOut, which use the labels created here; several labels are
	/// only configured here and are first committed by the closing walkInOut = 0.
	/// </summary>
	public void Setup(System.Action<Data.ItemData> onPowerUp) {


		// INFORMATION
		information_BreakLineSprite.dimensions = new Vector2(mainWidth - information_ContentJoint_T.localPosition.x, information_BreakLineSprite.dimensions.y);
		information_BreakLineSprite.color = breakLineColor;
		
		information_TitleLabel = Label.Create(information_ContentJoint_T);
		information_TitleLabel.SetSize(9f).SetColor(mainColor).SetTextAnchor(TextAnchor.LowerLeft).SetDrawOrder(10, DrawLayerIds.DEFAULT);
		information_TitleLabel.localY = spacing; information_TitleLabel.localX = spacing;
		
		information_LevelLabel = Label.Create(information_LevelLabelContainer_T);
		information_LevelLabel.SetSize(6f).SetColor(mainColor).SetTextAnchor(TextAnchor.MiddleCenter).SetDrawOrder(15, DrawLayerIds.DEFAULT);

		information_ReforgeTagLabel = Label.Create(information_ReforgeTagLabelContainer_T);
		information_ReforgeTagLabel.SetSize(6f).SetColor(mainColor).SetTextAnchor(TextAnchor.MiddleCenter).SetDrawOrder(15, DrawLayerIds.DEFAULT);
		
		
		// DETAIL
		detail_IconSprite.color = mainColor;

		// Height is copied from the information break line so all three lines share one thickness.
		detail_BreakLineSprite.dimensions = new Vector2(mainWidth - detail_ContentJoint_T.localPosition.x, information_BreakLineSprite.dimensions.y);
		detail_BreakLineSprite.color = breakLineColor;
		
		detail_TitleLabel = Label.Create(detail_ContentJoint_T);
		// Fixed title key set once; only the detail content changes per item.
		detail_TitleLabel.SetSize(9f).SetColor(mainColor).SetTextAnchor(TextAnchor.LowerLeft).SetDrawOrder(10, DrawLayerIds.DEFAULT).SetText("@ui.item.detail.title").Commit();
		detail_TitleLabel.localY = spacing; detail_TitleLabel.localX = spacing;
		
		detail_ContentLabel = Label.Create(detail_ContentJoint_T);
		// Wraps at the same width as the detail break line.
		detail_ContentLabel.SetSize(6.5f).SetColor(subColor).SetTextAnchor(TextAnchor.UpperLeft).SetWordWarp(mainWidth - detail_ContentJoint_T.localPosition.x).SetDrawOrder(10, DrawLayerIds.DEFAULT);
		detail_ContentLabel.localY = -spacing; detail_ContentLabel.localX = spacing;
		


		// UPGRADED
		upgraded_LevelLabel = Label.Create(upgraded_LevelLabelJoint_T);
		upgraded_LevelLabel.SetSize(6f).SetColor(mainColor).SetTextAnchor(TextAnchor.MiddleCenter).SetDrawOrder(15, DrawLayerIds.DEFAULT);

		upgraded_upgradeLabel = Label.Create(upgraded_upgradeLabelJoint_T);
		upgraded_upgradeLabel.SetSize(6.5f).SetColor(subColor).SetTextAnchor(TextAnchor.MiddleLeft).SetDrawOrder(15, DrawLayerIds.DEFAULT);
		

		// UPGRADE
		upgrade_IconSprite.color = mainColor;
		
		upgrade_BreakLineSprite.dimensions = new Vector2(mainWidth - upgrade_ContentJoint_T.localPosition.x, information_BreakLineSprite.dimensions.y);
		upgrade_BreakLineSprite.color = breakLineColor;
		
		upgrade_TitleLabel = Label.Create(upgrade_ContentJoint_T);
		upgrade_TitleLabel.SetSize(9f).SetColor(mainColor).SetTextAnchor(TextAnchor.LowerLeft).SetDrawOrder(10, DrawLayerIds.DEFAULT).SetText("@ui.item.upgrade.title").Commit();
		upgrade_TitleLabel.localY = spacing; upgrade_TitleLabel.localX = spacing;

		upgrade_maxedLabel = Label.Create(upgrade_maxedLabelJoint_T);
		upgrade_maxedLabel.SetSize(7).SetTextAnchor(TextAnchor.MiddleLeft).SetDrawOrder(15, DrawLayerIds.DEFAULT).Commit();

		upgradePanel.Setup(onPowerUp);
		
		walkInOut = 0;
	}


	/// <summary>
	/// Fills the header and detail text, then chooses which upgrade sections are visible.
	/// </summary>
	public void Refresh(Data.ItemData itemData) {

		infomation_IconSprite.SetSprite(itemData.spriteName);
		
		information_TitleLabel.SetText(itemData.name).Commit();
		information_LevelLabel.SetText("Lv." + itemData.level).Commit();
		information_ReforgeTagLabel.SetText(itemData.reforgeTag).Commit();
		
		detail_ContentLabel.SetText(itemData.detailsText).Commit();

		// UPGRADED
		if (itemData.level > 1) {
			
			// The upgraded section only appears from level 2: level 1 hides it, level 3 shows
			// "Lv.3" with upgradeText.
			upgraded_ContentJoint_T.gameObject.SetActive(true);
			
			upgraded_LevelLabel.SetText("Lv." + itemData.level).Commit();
			upgraded_upgradeLabel.SetText(itemData.upgradeText).Commit();

		}
		else {
			
			upgraded_ContentJoint_T.gameObject.SetActive(false);
			
		}


		// UPGRADE
		if (itemData.isMaxLevel) {
			
			// At max level the upgrade panel is hidden and not refreshed; the maxed message
			// replaces it, with the base name as its @name parameter.
			upgrade_availableJoint_T.gameObject.SetActive(false);
			upgrade_maxJoint_T.gameObject.SetActive(true);
			
			upgrade_maxedLabel.SetText("@ui.item.upgrade.max#@name#" + itemData.baseName + "#").Commit();
			
		}
		else {
			
			// The upgrade panel receives the item only on this branch.
			upgrade_availableJoint_T.gameObject.SetActive(true);
			upgrade_maxJoint_T.gameObject.SetActive(false);
			
			upgradePanel.Refresh(itemData);
		}
		
	}


	/// <summary>
	/// Swings from -89 to -15 degrees, mirroring the right-side panels. The level, tag and maxed
	/// labels fade in white while the titles keep their colours.
	/// </summary>
	public float walkInOut {
		set {
			
			transform.localEulerAngles = new Vector3(0, Mathf.Lerp(-89, -15, value), 0);
			
			information_TitleLabel.SetColor(new Color(mainColor.r, mainColor.g, mainColor.b, value)).Commit();
			information_LevelLabel.SetColor(new Color(1, 1, 1, value)).Commit();
			information_ReforgeTagLabel.SetColor(new Color(1, 1, 1, value)).Commit();
		
			detail_TitleLabel.SetColor(new Color(mainColor.r, mainColor.g, mainColor.b, value)).Commit();
			detail_ContentLabel.SetColor(new Color(subColor.r, subColor.g, subColor.b, value)).Commit();
	
			upgraded_LevelLabel.SetColor(new Color(1, 1, 1, value)).Commit();
			upgraded_upgradeLabel.SetColor(new Color(mainColor.r, mainColor.g, mainColor.b, value)).Commit();
			
			upgrade_TitleLabel.SetColor(new Color(mainColor.r, mainColor.g, mainColor.b, value)).Commit();

			upgrade_maxedLabel.SetColor(new Color(1, 1, 1, value)).Commit();
			
			// Sprites fade together through the inherited spritesAlpha rather than one by one.
			spritesAlpha = value;
			upgradePanel.walkInOut = value;
		}
	}
	

	
	/// <summary>
	/// Only the upgrade panel has a button here; the base handler is not called.
	/// </summary>
	public override void OnButtonTap(Button button) {
		upgradePanel.OnButtonTap(button);
	}
	
	
	
}


/// <summary>
/// Shows the next upgrade's stat gain and price, and fires onPowerUp with the last refreshed item
/// when its button is tapped.
/// </summary>
public class Item_InfoPanel_Main_Upgrade : UIComponent {
	
	System.Action<Data.ItemData> onPowerUp;
	
	public Transform powerUpButtonJoint_T;
	private GrowButton powerUpButton;

	public Transform data_Joint_T;
	
	private Label data_Type_Label;
	private Label data_Value_Label;
	
	public Transform priceDescription_Joint_T;
	public Transform price_Joint_T;
	
	private Label priceDescription_Label;
	private Label price_Label;
	
	private Color titleTextColor = Common.HexToColor("#645645");
	private Color titleBreakLineColor = Common.HexToColor("#aea395");
	private float spacing = 15f;


	/// <summary>
	/// Set by Refresh and passed to onPowerUp on tap, so before any Refresh the callback receives
	/// null.
	/// </summary>
	private ItemData itemData;
	
	public void Setup(System.Action<Data.ItemData> onPowerUp) {
			
		this.onPowerUp = onPowerUp;

		// DATA
		data_Type_Label = Label.Create(data_Joint_T);
		data_Type_Label.SetSize(6f).SetTextAnchor(TextAnchor.LowerCenter).SetDrawOrder(15, DrawLayerIds.DEFAULT).Commit();
		data_Value_Label = Label.Create(data_Joint_T);
		data_Value_Label.SetSize(7.5f).SetTextAnchor(TextAnchor.UpperCenter).SetDrawOrder(15, DrawLayerIds.DEFAULT).Commit();
		
		// PRICE
		priceDescription_Label = Label.Create(priceDescription_Joint_T);
		priceDescription_Label.SetSize(5f).SetTextAnchor(TextAnchor.LowerLeft).SetDrawOrder(15, DrawLayerIds.DEFAULT).Commit();
		price_Label = Label.Create(price_Joint_T);
		price_Label.SetSize(7f).SetTextAnchor(TextAnchor.MiddleRight).SetDrawOrder(15, DrawLayerIds.DEFAULT).SetColor(titleTextColor).Commit();
		

		// POWER UP BUTTON
		powerUpButton = GrowButton.Create(powerUpButtonJoint_T).SetText("@ui.character.upgrade.powerUp", new Color(0.3f, 0.2f, 0), 7.5f).SetBackgroundSprite("GrowButton_Yellow", "GrowButton_YellowHover").SetSize(125, 65).SetAnchor(AnchorIds.MIDDLE_LEFT).SetDrawOrder(20, DrawLayerIds.DEFAULT);
		powerUpButton.Commit();
		
		walkInOut = 0;
		
	}
	
	public void Refresh(Data.ItemData itemData) {

		this.itemData = itemData;
		
		data_Type_Label.SetText(itemData.upgradeTypeName + "+").Commit();
		// The gain goes through Common.Round with 1 as its second argument before the % sign is
		// appended.
		data_Value_Label.SetText(Common.Round(itemData.upgradeDifferent, 1) + "%").Commit();
		
		// Passes level + 1 as the num parameter, so an item at level 3 shows the price title for
		// level 4; the price comes from the current level's setting.
		priceDescription_Label.SetText("@ui.item.upgrade.price.title#@num#" + (itemData.level + 1) + "#").Commit();
		price_Label.SetText(Common.NumberText(itemData.currentLevelSetting.price)).Commit();

	}
	
	
	public float walkInOut {
		set {
			
			// The type label takes the break-line colour and the value the title colour, both at
			// alpha value.
			data_Type_Label.SetColor(new Color(titleBreakLineColor.r, titleBreakLineColor.g, titleBreakLineColor.b, value)).Commit();
			data_Value_Label.SetColor(new Color(titleTextColor.r, titleTextColor.g, titleTextColor.b, value)).Commit();
			
			priceDescription_Label.SetColor(new Color(1, 1, 1, value)).Commit();
		
			price_Label.SetColor(new Color(titleTextColor.r, titleTextColor.g, titleTextColor.b, value)).Commit();
			
			powerUpButton.alpha = value;
		}
	}
	
	
	/// <summary>
	/// Reacts only to its own button; any other tap is ignored.
	/// </summary>
	public override void OnButtonTap(Button button) {
		if (button == powerUpButton) {
			onPowerUp(itemData);
		}
	}
	
	
}


/// <summary>
/// Shows a row of reforge buttons, one per option plus id 0 for none, the tag and description of
/// the option being viewed, and the unlock panel for it.
/// </summary>
public class Item_InfoPanel_Reforge : UIComponent {
	
	public Item_InfoPanel_Reforge_Unlock unlockPanel;
	
	public Transform reforgeTagLabel_Joint_T;
	public Transform reforgeDescription_Joint_T;
	
	private Label reforgeTagLabel;
	private Label reforgeDescriptionLabel;
	
	public Transform mainJoint_T;
	public GameObject reforgeButtonPrefab;
	
	System.Action<Data.ItemData, int> onSwitchReforge;
	
	private Color mainColor = Common.HexToColor("#645645");
	private Color subColor = Common.HexToColor("#837058");
	private Color breakLineColor = Common.HexToColor("#aea395");
	private float spacing = 10f;

	/// <summary>
	/// Rebuilt on every Refresh; index i holds the button for reforge id i.
	/// </summary>
	private List<Item_InfoPanel_Reforge_Button> buttons = new List<Item_InfoPanel_Reforge_Button>();


	/// <summary>
	/// onReforge is not used here; it is handed straight to the unlock panel.
	/// </summary>
	public void Setup(System.Action<Data.ItemData, int> onSwitchReforge, System.Action<Data.ItemData, int> onReforge) {

		this.onSwitchReforge = onSwitchReforge;

		reforgeTagLabel = Label.Create(reforgeTagLabel_Joint_T);
		reforgeTagLabel.SetSize(5.5f).SetColor(mainColor).SetTextAnchor(TextAnchor.MiddleCenter).SetDrawOrder(15, DrawLayerIds.DEFAULT);
		reforgeDescriptionLabel = Label.Create(reforgeDescription_Joint_T);
		reforgeDescriptionLabel.SetSize(6).SetColor(subColor).SetTextAnchor(TextAnchor.MiddleLeft).SetDrawOrder(15, DrawLayerIds.DEFAULT);
		
		unlockPanel.Setup(onReforge);

		walkInOut = 0;
		
	}

	public void Refresh(Data.ItemData itemData) {

		if (buttons != null && buttons.Count > 0) {
			foreach (var b in buttons) {
				// GameObject.DestroyObject removes the old buttons at the end of the frame, so the
				// list is replaced rather than cleared.
				GameObject.DestroyObject(b.gameObject);
			}
		}


		buttons = new List<Item_InfoPanel_Reforge_Button>();

		// The inclusive bound builds Length + 1 buttons: id 0 means no reforge and id i maps to
		// reforgeSettings[i - 1]. With three settings the buttons sit at x = 0, 120, 240 and 360.
		for (var i = 0; i <= itemData.itemPreset.reforgeSettings.Length; i++) {

			var button = Common.InstantiateAt<Item_InfoPanel_Reforge_Button>(reforgeButtonPrefab, mainJoint_T);
			button.Setup(itemData, i);

			button.localX = i * 120;
			
			buttons.Add(button);
		}

		// Runs after the buttons exist so the item's current reforge can be marked selected.
		ViewReforge(itemData, itemData.reforge);

	}


	/// <summary>
	/// Changes only what is displayed; choosing an option is reported separately by OnButtonTap
	/// through onSwitchReforge.
	/// </summary>
	public void ViewReforge(Data.ItemData itemData, int reforgeId) {
		reforgeTagLabel.SetText(ItemData.GetReforgeTag(reforgeId)).Commit();
		
		if (reforgeId > 0) {
			// For reforgeId 2 this reads reforgeSettings[1] and prefixes its key with @.
			reforgeDescriptionLabel.SetText("@" + itemData.itemPreset.reforgeSettings[reforgeId - 1].reforgeTK).Commit();
		}
		else {
			// Id 0 shows the no-reforge text with the base name as @name.
			reforgeDescriptionLabel.SetText("@ui.item.reforge.none#@name#" + itemData.baseName + "#").Commit();
		}
		
		unlockPanel.Refresh(itemData, reforgeId);

		foreach (var b in buttons) {
			// Only the button whose id matches is selected; an id with no button leaves none
			// selected.
			b.isSelected = (b.reforgeId == reforgeId);
		}

	}


	public float walkInOut {
		set {
			
			// Swings like the right-side description panels, from 89 to 15 degrees.
			transform.localEulerAngles = new Vector3(0, Mathf.Lerp(89, 15, value), 0);
			
			reforgeTagLabel.SetColor(new Color(1, 1, 1, value)).Commit();
			reforgeDescriptionLabel.SetColor(new Color(mainColor.r, mainColor.g, mainColor.b, value)).Commit();
			
			
			spritesAlpha = value;

			unlockPanel.walkInOut = value;

			if (buttons != null && buttons.Count > 0) {
				foreach (var b in buttons) {
					// The null check also skips buttons Unity has already destroyed, since a
					// destroyed object compares equal to null.
					if (b != null) { b.walkInOut = value; }
				}
			}

		}
	}
	
	
	
	/// <summary>
	/// Every tap reaches the unlock panel first; a tap on a reforge button then updates the view
	/// and notifies the owner with the chosen id.
	/// </summary>
	public override void OnButtonTap(Button button) {
		unlockPanel.OnButtonTap(button);
		
		var reforgeButton = button.GetComponent<Item_InfoPanel_Reforge_Button>();
		if (reforgeButton != null) {
			ViewReforge(reforgeButton.itemData, reforgeButton.reforgeId);
			onSwitchReforge(reforgeButton.itemData, reforgeButton.reforgeId);
		}
	}
	
	
}


/// <summary>
/// One option in the reforge row; it keeps its item and id so the parent can read them back when it
/// is tapped.
/// </summary>
public class Item_InfoPanel_Reforge_Button : Button {
	
	[HideInInspector]
	public ItemData itemData;
	[HideInInspector]
	public int reforgeId;
	
	public Transform centerJoint_T;
	
	public tk2dSprite backgroundSprite;
	public tk2dSprite selectedSprite;
	public tk2dSprite lockedSprite;
	
	private Label label;
	
	private Color mainColor = Common.HexToColor("#645645");
	
	public void Setup(ItemData itemData, int reforgeId) {

		this.itemData = itemData;
		this.reforgeId = reforgeId;
		

		label = Label.Create(centerJoint_T)
			.SetText(ItemData.GetReforgeSymbol(reforgeId))
				.SetColor(mainColor)
				.SetSize(10)
				.SetTextAnchor(TextAnchor.MiddleCenter)
				.SetDrawOrder(15, DrawLayerIds.DEFAULT);

		label.Commit();

		// Id 0 is never locked. Other ids look up the user's stored item by itemId, so that entry
		// must exist in itemDataDict or the dictionary indexer throws.
		if (reforgeId > 0) {
			lockedSprite.GetComponent<Renderer>().enabled = !Game.runtimeData.user.itemDataDict[itemData.itemId].IsReforgeUnlocked(reforgeId);
		}
		else {
			lockedSprite.GetComponent<Renderer>().enabled = false;
		}


	}
	
	/// <summary>
	/// Write-only; toggles only the renderer of the selected highlight.
	/// </summary>
	public bool isSelected { set { selectedSprite.GetComponent<Renderer>().enabled = value; } }
	
	public float walkInOut {
		set {
			spritesAlpha = value;
			label.SetColor(new Color(mainColor.r, mainColor.g, mainColor.b, value)).Commit();
		}
	}
	
}




/// <summary>
/// For a chosen reforge id, shows nothing, a level requirement, or an unlock offer with price and
/// button.
/// </summary>
public class Item_InfoPanel_Reforge_Unlock : UIComponent {

	public Transform mainJoint_T;
	
	public Transform reforgeButtonJoint_T;
	private GrowButton reforgeButton;
	
	public Transform reforgeDescription_Joint_T;
	public Transform price_Joint_T;
	
	private Label reforgeDescription_Label;
	private Label price_Label;
	
	public tk2dSlicedSprite panelSprite;
	
	public Transform unlockAvailableJoint_T;
	
	System.Action<Data.ItemData, int> onReforge;
	
	private Color mainColor = Common.HexToColor("#645645");
	private Color subColor = Common.HexToColor("#837058");
	private Color breakLineColor = Common.HexToColor("#aea395");
	private float spacing = 10f;
	
	/// <summary>
	/// Arguments of the last Refresh, sent to onReforge when the unlock button is tapped.
	/// </summary>
	private ItemData currentItemData;
	private int currentReforgeId;
	
	public void Setup(System.Action<Data.ItemData, int> onReforge) {
		
		this.onReforge = onReforge;

		reforgeDescription_Label = Label.Create(reforgeDescription_Joint_T);
		reforgeDescription_Label.SetSize(6f).SetTextAnchor(TextAnchor.MiddleLeft).SetDrawOrder(15, DrawLayerIds.DEFAULT).Commit();
		price_Label = Label.Create(price_Joint_T);
		price_Label.SetSize(7).SetTextAnchor(TextAnchor.MiddleRight).SetDrawOrder(15, DrawLayerIds.DEFAULT).SetColor(mainColor).Commit();
		

		reforgeButton = GrowButton.Create(reforgeButtonJoint_T).SetText("@ui.item.reforge.unlock", new Color(0.3f, 0.2f, 0), 7.5f).SetBackgroundSprite("GrowButton_Yellow", "GrowButton_YellowHover").SetSize(125, 75).SetAnchor(AnchorIds.MIDDLE_LEFT).SetDrawOrder(20, DrawLayerIds.DEFAULT);
		reforgeButton.Commit();
		
		walkInOut = 0;
		
	}
	
	public void Refresh(Data.ItemData itemData, int reforgeId) {

		this.currentItemData = itemData;
		this.currentReforgeId = reforgeId;


		// Id 0 hides the whole section; the branches below may hide it again.
		mainJoint_T.gameObject.SetActive(reforgeId > 0);

		if (reforgeId > 0) {
			// For id > 0: maxed and already unlocked hides the section; maxed and locked shows the
			// offer, priced from reforgeSettings[id - 1], in a 100-tall panel; below max level
			// shows only the level requirement in a 50-tall panel.
			if (itemData.isMaxLevel) { // available
				
				if (Game.runtimeData.user.itemDataDict[itemData.itemId].IsReforgeUnlocked(reforgeId)) {
					mainJoint_T.gameObject.SetActive(false);
				}
				else {
					mainJoint_T.gameObject.SetActive(true);
					unlockAvailableJoint_T.gameObject.SetActive(true);
					
					reforgeDescription_Label.SetText("@ui.item.reforge.unlock.description#@name#" + ItemData.GetReforgeTag(reforgeId) + "#").Commit();
					price_Label.SetText(Common.NumberText(itemData.itemPreset.reforgeSettings[reforgeId - 1].price)).Commit();
					
					panelSprite.dimensions = new Vector2(panelSprite.dimensions.x, 100f);
				}
				
			}
			else { // not maxed
				
				mainJoint_T.gameObject.SetActive(true);
				unlockAvailableJoint_T.gameObject.SetActive(false);
				
				reforgeDescription_Label.SetText("@ui.item.reforge.unlock.levelRequire").Commit();
				
				panelSprite.dimensions = new Vector2(panelSprite.dimensions.x, 50f);
			}
		}
		
	}
	
	
	public float walkInOut {
		set {
			
			reforgeDescription_Label.SetColor(new Color(1, 1, 1, value)).Commit();
			price_Label.SetColor(new Color(mainColor.r, mainColor.g, mainColor.b, value)).Commit();
			
			spritesAlpha = value;
		}
	}
	
	/// <summary>
	/// Passes the item and id stored by the last Refresh.
	/// </summary>
	public override void OnButtonTap(Button button) {
		if (reforgeButton == button) {
			onReforge(currentItemData, currentReforgeId);
		}
	}
	
	
}


/// <summary>
/// Fixed 150 by 180 cell for one item in a list area; the size does not depend on itemData.
/// </summary>
public class Item_ListData : ListAreaItemData {
	public ItemData itemData;
	
	public override float GetWidth() {
		return 150f;
	}
	
	public override float GetHeight() {
		return 180f;
	}
}
