/*
 * A horizontal progress bar with a right-aligned description label. The bar spans the full canvas
 * width and 2% of its height. Setup must run before Refresh or alpha because both use the label
 * and the bar's sizes. Refresh animates the foreground width from the previous value to the new
 * one over 0.4 seconds, shading it from orange toward yellow, and then runs onComplete, after a
 * delay if one is given. Walk-in and walk-out drive the alpha property, which fades both sprites
 * and the label together.
 */
using UnityEngine;

public class Landing_ProgressPanel : UIComponent
{
    public Transform progressBarJoint_T;
    public Transform descriptionLabelContainer_T;
    private Label descriptionLabel;

    // Colors
    private Color textColor = new Color(0.95f, 0.95f, 0.95f, 0.8f);
    private Color _progressForegroundFromColor = new Color(1f, 0.5f, 0.15f);
    private Color _progressForegroundToColor = new Color(1.0f, 0.85f, 0f);
    private Color progressBackgroundColor = new Color(0.176f, 0.137f, 0.117f);

    // Functionable value
    private float _alpha;
    /// <summary>
    /// The setter recolours both sprites and the label at the given alpha. The foreground keeps the
    /// colour for the current progress.
    /// </summary>
    public float alpha
    {
        get { return _alpha; }
        set
        {
            _alpha = value;
            Color foregroundColor = GetProgressForegroundColor(current);
            progressForegroundSprite.color = new Color(foregroundColor.r, foregroundColor.g, foregroundColor.b, value);
            progressBackgroundSprite.color = new Color(progressBackgroundColor.r, progressBackgroundColor.g, progressBackgroundColor.b, value);
            descriptionLabel.SetColor(textColor * new Color(1, 1, 1, value)).Commit();
        }
    }
    /// <summary>
    /// Clamped so the colour never goes past either end; for example, 0.5 gives (1, 0.675, 0.075).
    /// </summary>
    private Color GetProgressForegroundColor(float progress)
    {
        progress = Mathf.Clamp(progress, 0f, 1f);
        return Color.Lerp(_progressForegroundFromColor, _progressForegroundToColor, progress);
    }

    private float progressWidth;
    private float progressHeight;
    public tk2dSlicedSprite progressBackgroundSprite;
    public tk2dSlicedSprite progressForegroundSprite;
    /// <summary>
    /// Starts just below 0, so the Refresh(0) in Setup differs from it and sets a zero-width bar.
    /// </summary>
    private float current = -0.01f;
    public void Setup()
    {
        // Load canvas resolution
        progressWidth = Game.GetActivityCamera().canvasResolution.x;
        // The bar is 2% of canvas height; a 1920-unit-high canvas gives 38.4.
        progressHeight = Game.GetActivityCamera().canvasResolution.y * 0.02f;

        // Initial options
        progressBackgroundSprite.dimensions = new Vector2(progressWidth, progressHeight);

        // Add description Label
        descriptionLabel = AddLabel(descriptionLabelContainer_T);
        descriptionLabel.SetTextAnchor(TextAnchor.LowerRight).SetSize(5.5f).SetColor(textColor).SetDrawOrder(10, DrawLayerIds.DEFAULT);
        // The label sits 10 units above the bar, at its right end.
        descriptionLabel.localY = progressHeight + 10;
        descriptionLabel.localX = progressWidth / 2f;

        // Starts empty, off-screen to the left and fully transparent.
        Refresh(0f, string.Empty);
        OnWalkIn(0f);
    }

    public void Refresh(float progress, string description, System.Action onComplete = null, float delayComplete = 0f)
    {
        descriptionLabel.SetText(description).Commit();

        progress = Mathf.Clamp(progress, 0f, 1f);
        // The comparison uses the clamped value. When nothing changes, no tween starts and
        // onComplete runs, after the delay if one is given.
        if (progress != current)
        {
            // Stop current animation
            iTween.Stop(this.gameObject);

            // Animation
            float start = current;
            float end = progress;
            // current is updated before the tween runs, so a later call compares against this
            // target rather than the animated width.
            current = progress;
            Common.iTweenChange(this.gameObject, 0.4f,
                (float offset) =>
                {
                    // Update foreground dimensions
                    float currentAmount = Easing.EaseOutCubic(start, end, offset);
                    // With a width of 1080 and currentAmount 0.6, the foreground is 648 wide.
                    progressForegroundSprite.dimensions = new Vector2(progressWidth * currentAmount, progressHeight);

                    // Update foreground color, at the panel's alpha
                    progressForegroundSprite.color = GetProgressForegroundColor(currentAmount) * new Color(1, 1, 1, _alpha);
                },
                () =>
                {
                    if (onComplete != null)
                    {
                        if (delayComplete > 0) Common.RunDelayAction(onComplete, delayComplete);
                        else onComplete.Invoke();
                    }
                }
            );
        }
        else if (onComplete != null)
        {
            if (delayComplete > 0) Common.RunDelayAction(onComplete, delayComplete);
            else onComplete.Invoke();
        }
    }

    public override void OnWalkIn(float offset)
    {
        // Slides the bar from one full width off to the left into place.
        progressBarJoint_T.localPosition = new Vector3(Easing.EaseOutCubic(-progressWidth, 0f, offset), 0, 0);

        alpha = offset;

        base.OnWalkIn(offset);
    }

    public override void OnWalkOut(float offset)
    {
        alpha = 1f - offset;
        
        base.OnWalkOut(offset);
    }
}
