/// <summary>
/// A serializable class that declares no fields.
/// </summary>
[System.Serializable]
public class GemMakerData
{
}
