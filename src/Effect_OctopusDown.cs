using UnityEngine;

/// <summary>
/// The octopus coming down on a racer that it reaches.
/// </summary>
public class Effect_OctopusDown : iMono
{
    public Animator animator;

    public void Fire(Data.Player player)
    {
        animator.Play("Down");
    }
}
