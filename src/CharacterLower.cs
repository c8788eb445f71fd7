using UnityEngine;

/// <summary>
/// The lower part of a character's model, with the joint that a held item sits on.
/// </summary>
public class CharacterLower : iMono
{
    public Transform itemContainer;
}
