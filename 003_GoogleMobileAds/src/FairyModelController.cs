using UnityEngine;

/// <summary>
/// A fairy's model, with the effect that shows its level.
/// </summary>
public class FairyModelController : iMono
{
    public Transform lvEffect_T;
    public int fairyId { get; private set; }

    public void Setup(int fairyId)
    {
        this.fairyId = fairyId;
    }

    public void SetupLvEffect(bool show)
    {
        lvEffect_T.gameObject.SetActive(show);
    }
}
