/*
 * Keeps pending system notifications in a first-in, first-out queue on one eagerly created
 * instance, and asks the notification window to show them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SystemNotificationManager 
{
    private Queue<SystemNotification> _notifications = new Queue<SystemNotification>();

    private SystemNotificationManager() { }

    private static readonly SystemNotificationManager _instance = new SystemNotificationManager();
    public static SystemNotificationManager instance
    {
        get { return _instance; }
    }

    public void Clear()
    {
        _notifications.Clear();
    }
    
    public void Enqueue(string title, string body, SystemNotificationIcon icon)
    {
        _notifications.Enqueue(new SystemNotification(title, body, icon));
    }

    /// <summary>
    /// A null notification is ignored rather than queued.
    /// </summary>
    public void Enqueue(SystemNotification nofication)
    {
        if (nofication == null)
            return;

        _notifications.Enqueue(nofication);
    }

    /// <summary>
    /// Queue.Dequeue throws when the queue is empty, so check GetCount first.
    /// </summary>
    public SystemNotification Dequeue()
    {
        return _notifications.Dequeue();
    }

    public int GetCount()
    {
        return _notifications.Count;
    }

    /// <summary>
    /// Only triggers the window's Display; nothing is removed from the queue here, and nothing
    /// happens if the window is not found.
    /// </summary>
    public void Notify()
    {
        SystemNotificationGUI window = GUIManager.instance.GetWindow<SystemNotificationGUI>(WindowType.SystemNotification);
        if(window != null)
        {
            window.Display();
        }
    }
}
