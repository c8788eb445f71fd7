using System;

/// <summary>
/// A point in time, kept as unix seconds; a time made now keeps its milliseconds too.
/// </summary>
public class ITime
{
    public readonly long timestamp;
    readonly double seconds;

    public ITime()
        : this(Common.timestamp)
    {
        seconds = nowSeconds;
    }

    public ITime(long timestamp)
    {
        this.timestamp = timestamp;
        seconds = timestamp;
    }

    static double nowSeconds
    {
        get { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 1000.0; }
    }

    /// <summary>
    /// The seconds from this time until now.
    /// </summary>
    public float GetSecondFromNow()
    {
        return (float)(nowSeconds - seconds);
    }

    /// <summary>
    /// In local time, as "2017/03/05 14:30".
    /// </summary>
    public string ToDateTimeString()
    {
        return DateTimeOffset.FromUnixTimeSeconds(timestamp).LocalDateTime.ToString("yyyy/MM/dd HH:mm");
    }
}
