/*
 * A result panel for a drawn fairy. Setup stores the fairy and a completion callback, sizes a
 * background mask, creates the fairy icon and fills the title, result and description labels, then
 * starts hidden. walkInOut scales the main joint up from zero and fades the labels, icon and
 * sprites together.
 */
using UnityEngine;

public class Fairy_DrawResultPanel : Button
{
	private Data.Fairy fairyData;

	public Transform mainJoint_T;

	public tk2dSlicedSprite maskBackgroundSprite;

	public Transform fairyIconContainer_T;
	private FairyIcon faiyIcon;

	public Transform titleLabelJoint_T;
	private Label _titleLabel;

	private Label titleLabel
	{
		get {
			if (_titleLabel == null) {
				_titleLabel = AddLabel(titleLabelJoint_T)
					.SetDrawOrder(120).SetTextAnchor(TextAnchor.LowerCenter)
						.SetColor(subColor).SetSize(8.5f);
			}
			return _titleLabel;
		}
	}

	public Transform resultLabelJoint_T;
	private Label _resultLabel;

	private Label resultLabel
	{
		get {
			if (_resultLabel == null) {
				_resultLabel = AddLabel(resultLabelJoint_T)
					.SetDrawOrder(120).SetTextAnchor(TextAnchor.MiddleCenter)
						.SetColor(mainLabelColor).SetSize(7.5f);
			}
			return _resultLabel;
		}
	}

	public Transform descriptionLabelJoint_T;
	private Label _descriptionLabel;

	private Label descriptionLabel
	{
		get {
			if (_descriptionLabel == null) {
				_descriptionLabel = AddLabel(descriptionLabelJoint_T)
					.SetDrawOrder(120).SetTextAnchor(TextAnchor.UpperLeft)
						.SetColor(subColor).SetSize(6f)
							 .SetWordWarp(260f);
			}
			return _descriptionLabel;
		}
	}

	public System.Action onCompleted;

	private Color mainLabelColor = Common.HexToColor("#645645");
	private Color subColor = Common.HexToColor("#837058");


	public void Setup(Data.Fairy fairyData, int quantity, System.Action onCompleted)
	{
		this.fairyData = fairyData;
		this.onCompleted = onCompleted;

		// The mask is 10% larger than the canvas on each axis, so it reaches past the canvas
		// edges; for example, a 100 by 200 canvas gives 110 by 220.
		maskBackgroundSprite.dimensions = new Vector2(canvasWidth * 1.1f, canvasHeight * 1.1f);

		// The icon must exist before walkInOut runs, since that setter writes its alpha; Setup
		// creates it before its own walkInOut call.
		faiyIcon = FairyIcon.Create(fairyIconContainer_T);
		faiyIcon.Setup(fairyData, 120, false);
		faiyIcon.isPenetrable = true;
		
		// The label text carries a translation key followed by '#'-separated parameter names and
		// values, here the rank name.
		titleLabel.SetText("@dialog.fairy.result.title#@rank#" + fairyData.rankName + "#").Commit();

		resultLabel.SetText("@dialog.fairy.result.description#@fairyName#" + fairyData.name + "#@quantity#" + Common.NumberText(quantity) + "#").Commit();

		descriptionLabel.SetText(fairyData.detailText).Commit();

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
			// Scale is 0 at value 0 and 1 at value 1, eased by EaseOutBack.
			var s = Easing.EaseOutBack(0, 1, value);
			mainJoint_T.localScale = new Vector3(s, s, s);

			titleLabel.SetColor(new Color(subColor.r, subColor.g, subColor.b, value)).Commit();
			resultLabel.SetColor(new Color(mainLabelColor.r, mainLabelColor.g, mainLabelColor.b, value)).Commit();
			descriptionLabel.SetColor(new Color(subColor.r, subColor.g, subColor.b, value)).Commit();
			faiyIcon.alpha = value;
			spritesAlpha = value;
		}
	}
}
