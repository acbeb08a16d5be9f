// Stand-in for the NotificationCenter script (a message hub): observers register for a name and
// each post is sent to them with SendMessage. Written from the scripts' calls.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter
{
    static NotificationCenter defaultCenter;
    readonly Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

    public static NotificationCenter DefaultCenter
    {
        get { return defaultCenter ?? (defaultCenter = new NotificationCenter()); }
    }

    public void AddObserver(Component observer, string name)
    {
        if (!observers.TryGetValue(name, out List<Component> list)) observers[name] = list = new List<Component>();
        if (!list.Contains(observer)) list.Add(observer);
    }

    public void PostNotification(Component aSender, string aName) { PostNotification(aSender, aName, null); }

    /// <summary>Sends the notification to every live observer of that name; destroyed ones are dropped.</summary>
    public void PostNotification(Component aSender, string aName, Hashtable aData)
    {
        if (!observers.TryGetValue(aName, out List<Component> list)) return;
        list.RemoveAll(o => o == null);
        Notification note = new Notification(aSender, aName, aData);
        foreach (Component observer in list.ToArray()) observer.SendMessage(aName, note, SendMessageOptions.DontRequireReceiver);
    }

    public class Notification
    {
        public Component sender;
        public string name;
        public Hashtable data;

        public Notification(Component aSender, string aName, Hashtable aData)
        {
            sender = aSender;
            name = aName;
            data = aData;
        }
    }
}
