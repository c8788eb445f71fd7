using System.Globalization;

/// <summary>
/// A timed effect on a racer (a shield, a slow, a stun...), running until its end on the shared
/// Photon clock, so that every client sees it end at once. Its package is that end time.
/// </summary>
public class CrowdControl_Base
{
    double endTime;

    public CrowdControl_Base()
    {
    }

    /// <summary>
    /// A package that can't be read gives an effect that is not running.
    /// </summary>
    public CrowdControl_Base(string package)
    {
        double.TryParse(package, NumberStyles.Float, CultureInfo.InvariantCulture, out endTime);
    }

    public bool isActivated
    {
        get { return PhotonNetwork.time < endTime; }
    }

    public bool isExpired
    {
        get { return !isActivated; }
    }

    public float timeLeft
    {
        get { return isActivated ? (float)(endTime - PhotonNetwork.time) : 0f; }
    }

    /// <summary>
    /// With isReset the effect runs for the time from now; otherwise the time is added to what is
    /// left.
    /// </summary>
    public void ExtendTime(float time, bool isReset)
    {
        endTime = (isReset || !isActivated ? PhotonNetwork.time : endTime) + time;
    }

    public void Expire()
    {
        endTime = 0;
    }

    public string GetPackage()
    {
        return endTime.ToString("R", CultureInfo.InvariantCulture);
    }
}
