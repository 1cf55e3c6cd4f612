// Stand-ins for uSequencer (USSequencer), GameAnalytics (GA, GA_Queue, GA_Submit,
// GA_ServerFieldTypes; items are kept in the queue, no server), UniRate (the prompt is printed)
// and the Google Play OBB downloader (a desktop unless the host starts as Android with an
// expansion folder).
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>A timeline; its events are the host's part.</summary>
public class USSequencer : MonoBehaviour
{
    bool playing;

    public bool IsPlaying { get { return playing; } }

    public void Play()
    {
        playing = true;
        Engine.Print("[sequence] " + name + " plays");
    }

    public void Stop() { playing = false; }
}

public class GA
{
    public class Design
    {
        public void NewEvent(string eventName)
        {
            Hashtable data = new Hashtable();
            data[GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.EventID]] = eventName;
            GA_Queue.AddItem(data, GA_Submit.CategoryType.GA_Event, false);
        }
    }

    public class Api
    {
        public Design Design = new Design();
    }

    public static Api API = new Api();

    public static void LogWarning(string message) { Debug.LogWarning(message); }
}

public class GA_Submit
{
    public enum CategoryType { GA_Event, GA_User }
}

public static class GA_Queue
{
    public class Item
    {
        public Hashtable parameters;
        public GA_Submit.CategoryType type;
    }

    public static List<Item> items = new List<Item>();

    /// <summary>
    /// The stack argument is ignored, and items are never taken off the list.
    /// </summary>
    public static void AddItem(Hashtable parameters, GA_Submit.CategoryType type, bool stack)
    {
        items.Add(new Item { parameters = parameters, type = type });
        List<string> fields = new List<string>();
        foreach (DictionaryEntry entry in parameters) fields.Add(entry.Key + "=" + entry.Value);
        fields.Sort();
        Engine.Print("[analytics] queued " + type + " " + string.Join(" ", fields));
    }
}

public static class GA_ServerFieldTypes
{
    public enum FieldType
    {
        EventID, Gender, Birth_year, Friend_Count, Ios_id, Android_id, Platform, Device, Os, OsVersion, Sdk,
        InstallPublisher, InstallSite, InstallCampaign, InstallAdgroup, InstallAd, InstallKeyword, FacebookID, AndroidAdID
    }

    public static readonly Dictionary<FieldType, string> Fields = new Dictionary<FieldType, string>();

    static GA_ServerFieldTypes()
    {
        foreach (FieldType field in System.Enum.GetValues(typeof(FieldType))) Fields[field] = field.ToString().ToLowerInvariant();
    }
}

public class UniRate
{
    public static UniRate Instance = new UniRate();

    public void ShowPrompt() { Engine.Print("[rate] the rating prompt opened"); }
}

public static class GooglePlayDownloader
{
    /// <summary>Set by the host's --android: the device's expansion folder.</summary>
    public static string expansionFolder;
    public static bool android;

    public static bool RunningOnAndroid() { return android; }

    public static string GetExpansionFilePath()
    {
        return expansionFolder != null && Directory.Exists(expansionFolder) ? expansionFolder : null;
    }

    public static string GetMainOBBPath(string expansionPath) { return FindObb(expansionPath, "main."); }
    public static string GetPatchOBBPath(string expansionPath) { return FindObb(expansionPath, "patch."); }

    static string FindObb(string folder, string prefix)
    {
        if (folder == null || !Directory.Exists(folder)) return null;
        foreach (string file in Directory.GetFiles(folder, prefix + "*.obb")) return file;
        return null;
    }

    public static void FetchOBB() { Engine.Print("[obb] the expansion file download was asked for"); }
}
