/// <summary>
/// The camera behind every other one, which the backgrounds are drawn with.
/// </summary>
public class BaseCamera : ActivityCamera
{
}
