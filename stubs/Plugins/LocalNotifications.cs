// Stand-in for the device's local notifications (iOS): records what is scheduled and shows nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class LocalNotification
{
    public DateTime FireDate;
    public string Title;
    public string Body;
}

public static class LocalNotifications
{
    /// <summary>The notifications scheduled now, for tests.</summary>
    public static readonly List<LocalNotification> Scheduled = new List<LocalNotification>();

    public static void Schedule(DateTime dtFire, string sTitle, string sBody)
    {
        LocalNotification pNotification = new LocalNotification();
        pNotification.FireDate = dtFire;
        pNotification.Title = sTitle;
        pNotification.Body = sBody;
        Scheduled.Add(pNotification);
        Debug.Log("[notification] scheduled " + dtFire.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + ": " + sTitle + " - " + sBody);
    }

    public static void CancelAll()
    {
        Scheduled.Clear();
        Debug.Log("[notification] cancelled all");
    }
}
