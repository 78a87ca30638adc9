// Stand-in for the OneSignal push-notification service: Init keeps the handler, and Deliver (the
// host's `push` command) hands it a notification's message and data.
using System.Collections.Generic;

public static class OneSignal
{
    public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

    static NotificationReceived handler;

    public static void Init(string appId, string googleProjectNumber, NotificationReceived notificationDelegate) => handler = notificationDelegate;

    public static void Deliver(string message, Dictionary<string, object> additionalData) => handler?.Invoke(message, additionalData, true);
}
