/*
 * One tappable egg-pack option. Setup copies a preset's three sprite names, title and price text
 * onto it and starts it hidden, and walkInOut animates it in as value goes from 0 to 1.
 */
using UnityEngine;

public class Fairy_BuyEggPanelOption : Button
{
	public Transform mainJoint_T;

	public tk2dSprite titleIconSprite;
	public tk2dSprite mainIconSprite;
	public tk2dSprite priceIconSprite;

	public Transform nameLabelJoint_T;
	private Label _nameLabel;

	/// <summary>
	/// Both labels are created on first access under their joints.
	/// </summary>
	private Label nameLabel
	{
		get {
			if (_nameLabel == null) {
				_nameLabel = AddLabel(nameLabelJoint_T)
					.SetDrawOrder(30).SetTextAnchor(TextAnchor.MiddleCenter)
						.SetColor(nameLabelColor).SetSize(6f);
			}
			return _nameLabel;
		}
	}

	public Transform priceLabelJoint_T;
	private Label _priceLabel;

	private Label priceLabel
	{
		get {
			if (_priceLabel == null) {
				_priceLabel = AddLabel(priceLabelJoint_T)
					.SetDrawOrder(30).SetTextAnchor(TextAnchor.MiddleRight)
						.SetColor(priceLabelColor).SetSize(6.2f);
			}
			return _priceLabel;
		}
	}

	private Color nameLabelColor = Common.HexToColor("#ffffff");
	private Color priceLabelColor = Common.HexToColor("#645645");

	public void Setup(Fairy_BuyEggPanel.Preset preset)
	{
		titleIconSprite.SetSprite(preset.titleIconSpriteName);
		mainIconSprite.SetSprite(preset.mainIconSpriteName);
		priceIconSprite.SetSprite(preset.priceIconSpriteName);

		nameLabel.SetText(preset.title).Commit();
		priceLabel.SetText(preset.priceText).Commit();

		walkInOut = 0f;
	}

	public override void OnWalkInOut (float offset)
	{
		base.OnWalkInOut(offset);

		walkInOut = offset;
	}

	public float walkInOut
	{
		set {
			// Tilts the joint around X from -85 degrees at 0 to flat at 1, eased by EaseOutBack,
			// while the labels and sprites fade with the same value.
			mainJoint_T.localEulerAngles = new Vector3(Easing.EaseOutBack(-85f, 0f, value), 0f, 0f);

			nameLabel.SetColor(new Color(nameLabelColor.r, nameLabelColor.g, nameLabelColor.b, value)).Commit();
			priceLabel.SetColor(new Color(priceLabelColor.r, priceLabelColor.g, priceLabelColor.b, value)).Commit();
			spritesAlpha = value;
		}
	}
}
