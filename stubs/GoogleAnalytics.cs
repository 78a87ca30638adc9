// Stand-in for the Google Analytics v4 plugin (GoogleAnalyticsV4, EventHitBuilder): sessions,
// screens and events are written as lines instead of being sent.
using System;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void StartSession() => Console.WriteLine("Analytics session started");
    public void StopSession() => Console.WriteLine("Analytics session stopped");
    public void Dispose() => Console.WriteLine("Analytics tracker released");
    public void LogScreen(string title) => Console.WriteLine("Analytics screen: " + title);
    public void LogEvent(EventHitBuilder builder) => Console.WriteLine($"Analytics event: {builder.category} / {builder.action}");
}

public class EventHitBuilder
{
    internal string category, action;

    public EventHitBuilder SetEventCategory(string eventCategory)
    {
        category = eventCategory;
        return this;
    }

    public EventHitBuilder SetEventAction(string eventAction)
    {
        action = eventAction;
        return this;
    }
}
