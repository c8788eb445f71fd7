using UnityEngine;

/// <summary>
/// The octopus rising over the racer that fired it.
/// </summary>
public class Effect_OctopusUp : iMono
{
    public Animator animator;

    public void Fire(Data.Player player)
    {
        animator.Play("Up");
    }
}
