using UnityEngine;

/// <summary>
/// A fairy's model, with the effect that shows its level.
/// </summary>
public class FairyModelController : iMono
{
    public Transform lvEffect_T;
    public Transform coreJoint_T;
    public Animator animator;
    public int fairyId { get; private set; }

    public void Setup(int fairyId)
    {
        this.fairyId = fairyId;
    }

    public void SetupLvEffect(bool show)
    {
        lvEffect_T.gameObject.SetActive(show);
    }

    /// <summary>
    /// The animation of the fairy coming out of its egg.
    /// </summary>
    public void PlayUnBoxAnimation()
    {
        animator.Play("UnBox");
    }
}
