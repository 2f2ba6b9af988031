/*
 * Maps each notification name to its observers through one lazily created shared center.
 * AddObserver registers a component under a name once only. PostNotification removes observers
 * destroyed since registration, then calls SendMessage with a Notification carrying the sender and
 * the name on each one left.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Delivers a named notification by SendMessage to every live observer of that name.
/// </summary>
public class NotificationCenter
{
    public class Notification
    {
        public Component sender;
        public string name;

        public Notification(Component aSender, string aName)
        {
            sender = aSender;
            name = aName;
        }
    }

    private static NotificationCenter defaultCenter;

    private readonly Dictionary<string, List<Component>> notifications = new Dictionary<string, List<Component>>();

    public static NotificationCenter DefaultCenter
    {
        get
        {
            if (defaultCenter == null)
            {
                defaultCenter = new NotificationCenter();
            }
            return defaultCenter;
        }
    }

    public void AddObserver(Component observer, string name)
    {
        if (!notifications.ContainsKey(name))
        {
            notifications[name] = new List<Component>();
        }
        // Registering the same observer twice under one name keeps a single entry, so it is told
        // only once per post.
        if (!notifications[name].Contains(observer))
        {
            notifications[name].Add(observer);
        }
    }

    public void PostNotification(Component aSender, string aName)
    {
        List<Component> observers;
        // Posting a name nobody registered for does nothing.
        if (!notifications.TryGetValue(aName, out observers))
        {
            return;
        }
        // Observers destroyed since they were added are dropped.
        observers.RemoveAll(o => o == null);
        Notification note = new Notification(aSender, aName);
        // A snapshot is iterated, so an observer that adds registrations while handling a
        // notification does not break the loop.
        foreach (Component observer in observers.ToArray())
        {
            observer.SendMessage(aName, note);
        }
    }
}
