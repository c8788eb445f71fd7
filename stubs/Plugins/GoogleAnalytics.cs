// Stand-in for Google Analytics for Unity (GAv4), which can't be had here: what it logs goes to Debug.Log.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void LogScreen(string title) { Debug.Log("GA screen: " + title); }

    public void LogEvent(EventHitBuilder builder)
    {
        Debug.Log("GA event: " + builder.category + " / " + builder.action + " / " + builder.label + " / " + builder.value);
    }
}

public class EventHitBuilder
{
    internal string category, action, label;
    internal long value;
    public EventHitBuilder SetEventCategory(string eventCategory) { category = eventCategory; return this; }
    public EventHitBuilder SetEventAction(string eventAction) { action = eventAction; return this; }
    public EventHitBuilder SetEventLabel(string eventLabel) { label = eventLabel; return this; }
    public EventHitBuilder SetEventValue(long eventValue) { value = eventValue; return this; }
}
