using Data;
using UnityEngine;

/// <summary>
/// A character's model, dressed in the parts of an outlook and animated as a kind of scene wants.
/// </summary>
public class CharacterObject : iMono
{
    public CharacterLower characterLower;
    public Animator animator;
    public OutlookSet lastOutlookSet { get; private set; }
    public AnimationType animationType { get; private set; }
    public Color rimColor { get; private set; }

    /// <summary>
    /// The lower part is the model of the outlook's lower id.
    /// </summary>
    public void Setup(OutlookSet outlookSet, AnimationType animationType)
    {
        lastOutlookSet = outlookSet;
        this.animationType = animationType;
        if (characterLower != null)
        {
            Destroy(characterLower.gameObject);
        }
        characterLower = ModelLoader.Load("Models/Lower_" + outlookSet.lowerId).GetComponent<CharacterLower>();
        characterLower.transform.parent = transform;
    }

    /// <summary>
    /// The glow around the model; black is none.
    /// </summary>
    public void SetRim(Color color)
    {
        rimColor = color;
    }

    public void PlayFireItemAnimation(PlayerItemData playerItemData)
    {
        animator.Play("FireItem");
    }

    public void Hide(bool toHide)
    {
        SetActive(!toHide);
    }
}
