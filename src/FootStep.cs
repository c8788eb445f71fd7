using UnityEngine;

/// <summary>
/// The dust of a racer's steps.
/// </summary>
public class FootStep : iMono
{
    public ParticleSystem dustPS;

    public void Fire()
    {
        dustPS.Emit(3);
    }
}
