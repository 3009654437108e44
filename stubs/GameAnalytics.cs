// Stand-in for the GameAnalytics SDK (outside library): GA, GA_Queue, GA_Submit, GA_ServerFieldTypes; no server, queued items stay in memory and are printed.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class GA
{
    public static readonly APIs API = new APIs();

    public static void LogWarning(string message)
    {
        Debug.LogWarning(message);
    }

    public class APIs
    {
        public readonly DesignEvents Design = new DesignEvents();
    }

    public class DesignEvents
    {
        // A design event is queued as one item holding its event id.
        public void NewEvent(string eventName)
        {
            Hashtable item = new Hashtable();
            item.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.EventID], eventName);
            GA_Queue.AddItem(item, GA_Submit.CategoryType.GA_Design, false);
        }
    }
}

public static class GA_Submit
{
    public enum CategoryType
    {
        GA_User,
        GA_Design
    }
}

public static class GA_ServerFieldTypes
{
    public enum FieldType
    {
        EventID,
        Gender,
        Birth_year,
        Friend_Count,
        Ios_id,
        Android_id,
        Platform,
        Device,
        Os,
        OsVersion,
        Sdk,
        InstallPublisher,
        InstallSite,
        InstallCampaign,
        InstallAdgroup,
        InstallAd,
        InstallKeyword,
        FacebookID,
        AndroidAdID
    }

    public static readonly Dictionary<FieldType, string> Fields = new Dictionary<FieldType, string>
    {
        { FieldType.EventID, "event_id" },
        { FieldType.Gender, "gender" },
        { FieldType.Birth_year, "birth_year" },
        { FieldType.Friend_Count, "friend_count" },
        { FieldType.Ios_id, "ios_id" },
        { FieldType.Android_id, "android_id" },
        { FieldType.Platform, "platform" },
        { FieldType.Device, "device" },
        { FieldType.Os, "os" },
        { FieldType.OsVersion, "os_version" },
        { FieldType.Sdk, "sdk" },
        { FieldType.InstallPublisher, "install_publisher" },
        { FieldType.InstallSite, "install_site" },
        { FieldType.InstallCampaign, "install_campaign" },
        { FieldType.InstallAdgroup, "install_adgroup" },
        { FieldType.InstallAd, "install_ad" },
        { FieldType.InstallKeyword, "install_keyword" },
        { FieldType.FacebookID, "facebook_id" },
        { FieldType.AndroidAdID, "android_ad_id" }
    };
}

public static class GA_Queue
{
    public class Item
    {
        public Hashtable Parameters;
        public GA_Submit.CategoryType Type;
        public bool Stack;
    }

    // Every item queued, in order (a test can read and clear it).
    public static readonly List<Item> Items = new List<Item>();

    public static void AddItem(Hashtable parameters, GA_Submit.CategoryType type, bool stack)
    {
        // Nothing here ever takes an item off Items, so it grows with every event for the whole
        // run unless a test clears it; the real SDK submits its queue and empties it.
        Items.Add(new Item { Parameters = parameters, Type = type, Stack = stack });
        List<string> fields = new List<string>();
        foreach (DictionaryEntry entry in parameters)
        {
            fields.Add(entry.Key + "=" + entry.Value);
        }
        fields.Sort(StringComparer.Ordinal);
        Debug.Log("GA: " + type + " {" + string.Join(", ", fields) + "}");
    }
}
