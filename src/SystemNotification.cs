/*
 * Immutable notification record whose title, body and icon are set once by the constructor.
 */
using UnityEngine;

public class SystemNotification
{
    public SystemNotification(string title, string body, SystemNotificationIcon icon)
    {
        this.title = title;
        this.body = body;
        this.icon = icon;
    }

    public string title { get; private set; }
    public string body { get; private set; }
    public SystemNotificationIcon icon { get; private set; }
}
