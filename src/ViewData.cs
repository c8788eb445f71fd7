using System.Collections.Generic;

/// <summary>
/// The parameters that a view is switched to with.
/// </summary>
public class ViewData
{
    readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

    public void SetParam(string key, object value)
    {
        parameters[key] = value;
    }

    /// <summary>
    /// A missing key answers the type's default.
    /// </summary>
    public T GetParam<T>(string key)
    {
        object value;
        return parameters.TryGetValue(key, out value) ? (T)value : default(T);
    }
}
