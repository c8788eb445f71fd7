using UnityEngine;

/// <summary>
/// A camera over the game's canvas. The canvas keeps the design height and widens or narrows with
/// the screen; ratio is how much wider than the design the screen is.
/// </summary>
[RequireComponent(typeof(Camera))]
public class ActivityCamera : iMono
{
    public const float DESIGN_WIDTH = 1136f;
    public const float DESIGN_HEIGHT = 640f;

    public float ratio { get; private set; }
    public Vector2 canvasResolution { get; private set; }

    /// <summary>
    /// The height that a screen narrower than the design shows beyond the design height.
    /// </summary>
    public float extendedHeight { get; private set; }

    public void Setup()
    {
        float screenAspect = (float)Screen.width / Screen.height;
        ratio = screenAspect / (DESIGN_WIDTH / DESIGN_HEIGHT);
        canvasResolution = new Vector2(DESIGN_HEIGHT * screenAspect, DESIGN_HEIGHT);
        extendedHeight = Mathf.Max(0f, DESIGN_WIDTH / screenAspect - DESIGN_HEIGHT);
    }
}
