using System;

/// <summary>
/// A point in time, kept as unix seconds.
/// </summary>
public class ITime
{
    public readonly long timestamp;

    public ITime()
        : this(Common.timestamp)
    {
    }

    public ITime(long timestamp)
    {
        this.timestamp = timestamp;
    }

    /// <summary>
    /// In local time, as "2017/03/05 14:30".
    /// </summary>
    public string ToDateTimeString()
    {
        return DateTimeOffset.FromUnixTimeSeconds(timestamp).LocalDateTime.ToString("yyyy/MM/dd HH:mm");
    }
}
