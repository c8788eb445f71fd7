/// <summary>
/// Adds nothing to iMono, so it has only iMono's position and active-state shortcuts.
/// </summary>
public class TutorialPlaygroundControl : iMono
{
}
