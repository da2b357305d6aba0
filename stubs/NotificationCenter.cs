// NotificationCenter — working replacement for the classic Unity notification center (written from the callers):
// observers register a method name; a post sends a Notification by SendMessage to each live observer of that name.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter
{
    public class Notification
    {
        public Component sender;
        public string name;
        public Hashtable data;
        public Notification(Component sender, string name, Hashtable data) { this.sender = sender; this.name = name; this.data = data; }
    }

    static NotificationCenter center;
    public static NotificationCenter DefaultCenter => center ??= new NotificationCenter();
    readonly Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

    public void AddObserver(Component observer, string name)
    {
        if (!observers.TryGetValue(name, out var list)) observers[name] = list = new List<Component>();
        if (!list.Exists(o => ReferenceEquals(o, observer))) list.Add(observer);
    }

    public void PostNotification(Component aSender, string aName, Hashtable aData = null)
    {
        if (!observers.TryGetValue(aName, out var list)) return;
        list.RemoveAll(o => !o);
        var note = new Notification(aSender, aName, aData);
        foreach (var o in list.ToArray()) if (o) o.gameObject.SendMessage(aName, note);
    }
}
