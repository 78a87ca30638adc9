// Stand-in for the OneSignal push-notification service: Init keeps the handler, and Deliver (the
// host's `push` command) hands it a notification's message and data.
using System;
using System.Collections.Generic;

public static class OneSignal
{
    public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

    static NotificationReceived handler;

    public static void Init(string appId, string googleProjectNumber, NotificationReceived notificationDelegate) => handler = notificationDelegate;

    /// <summary>An exception in the handler is logged, as Unity logs it, and the game goes on.</summary>
    public static void Deliver(string message, Dictionary<string, object> additionalData)
    {
        try
        {
            handler?.Invoke(message, additionalData, true);
        }
        catch (Exception e)
        {
            Console.WriteLine("Exception: " + e.Message);
        }
    }
}
