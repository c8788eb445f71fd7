using Data;

/// <summary>
/// A character's model, dressed in the parts of an outlook and animated as a kind of scene wants.
/// </summary>
public class CharacterObject : iMono
{
    public OutlookSet lastOutlookSet { get; private set; }
    public AnimationType animationType { get; private set; }

    public void Setup(OutlookSet outlookSet, AnimationType animationType)
    {
        lastOutlookSet = outlookSet;
        this.animationType = animationType;
    }
}
