// Stand-in for Unity's service and platform APIs that 002 names: UnityEngine.Analytics (events logged to
// the console), Unity Cloud User Reporting (reports built locally and logged; nothing is sent, no server),
// UnityEngine.Android's Java bridge (not on Android: every call throws, as Unity does off Android), and the
// namespaces UnityEngine.Profiling and Unity.XR.CoreUtils with the few members here.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Unity.Cloud.UserReporting;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled, TooManyItems, SizeLimitReached, TooManyRequests, InvalidData, UnsupportedPlatform }

    /// <summary>Analytics events: written to the console while enabled.</summary>
    public static class Analytics
    {
        public static bool enabled { get; set; } = true;

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            if (!enabled)
            {
                return AnalyticsResult.AnalyticsDisabled;
            }
            string data = eventData == null ? "" : string.Join(", ", eventData.Select(kv => kv.Key + "=" + kv.Value));
            Debug.Log("Analytics event " + customEventName + (data.Length > 0 ? ": " + data : ""));
            return AnalyticsResult.Ok;
        }
    }
}

namespace Unity.Cloud.UserReporting
{
    /// <summary>A name/value pair of a report.</summary>
    public struct UserReportNamedValue
    {
        public UserReportNamedValue(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }
        public string Value { get; set; }
    }

    /// <summary>A file attached to a report.</summary>
    public struct UserReportAttachment
    {
        public string Name { get; set; }
        public string FileName { get; set; }
        public string ContentType { get; set; }
        public string DataBase64 { get; set; }
        public string DataIdentifier { get; set; }
    }

    /// <summary>A screenshot of a report.</summary>
    public struct UserReportScreenshot
    {
    }

    /// <summary>A logged event of a report.</summary>
    public struct UserReportEvent
    {
    }

    /// <summary>A user report: summary, values and attachments.</summary>
    public class UserReport
    {
        public string Summary { get; set; }
        public List<UserReportAttachment> Attachments { get; set; } = new List<UserReportAttachment>();
        public List<UserReportNamedValue> Dimensions { get; set; } = new List<UserReportNamedValue>();
        public List<UserReportNamedValue> Fields { get; set; } = new List<UserReportNamedValue>();
        public List<UserReportNamedValue> DeviceMetadata { get; set; } = new List<UserReportNamedValue>();
        public List<UserReportScreenshot> Screenshots { get; set; } = new List<UserReportScreenshot>();
        public List<UserReportEvent> Events { get; set; } = new List<UserReportEvent>();
    }

    /// <summary>Builds reports (with the device metadata) and "sends" them: logged, never delivered (no server).</summary>
    public class UserReportingClient
    {
        public void CreateUserReport(Action<UserReport> callback)
        {
            var report = new UserReport();
            report.DeviceMetadata.Add(new UserReportNamedValue("Platform", Application.platform.ToString()));
            report.DeviceMetadata.Add(new UserReportNamedValue("Version", Application.version));
            report.DeviceMetadata.Add(new UserReportNamedValue("OperatingSystemFamily", Environment.OSVersion.Platform.ToString()));
            callback?.Invoke(report);
        }

        public void SendUserReport(UserReport report, Action<bool, UserReport> callback)
        {
            Debug.Log("User report (not sent, no reporting server): " + report.Summary);
            callback?.Invoke(false, report);
        }
    }
}

namespace Unity.Cloud.UserReporting.Plugin
{
    /// <summary>Entry point of the user reporting plugin.</summary>
    public static class UnityUserReporting
    {
        public static UserReportingClient CurrentClient { get; } = new UserReportingClient();
    }
}

/// <summary>The reporting prefab's script (global namespace, as in the SDK): a report request is logged.</summary>
public class UserReportingScript : MonoBehaviour
{
    public void CreateUserReport() => Debug.Log("User report requested");
}

namespace UnityEngine
{
    /// <summary>Java objects through JNI: not on Android, so making one throws.</summary>
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) => throw NotAndroid();

        internal AndroidJavaObject() { }

        public T Call<T>(string methodName, params object[] args) => throw NotAndroid();
        public void Call(string methodName, params object[] args) => throw NotAndroid();
        public T GetStatic<T>(string fieldName) => throw NotAndroid();
        public T CallStatic<T>(string methodName, params object[] args) => throw NotAndroid();
        public void Dispose() { }

        internal static Exception NotAndroid() => new Exception("JNI: Java VM is not available (AndroidJavaObject is only supported on Android)");
    }

    /// <summary>A Java class through JNI: not on Android, so making one throws.</summary>
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) => throw NotAndroid();
    }
}

namespace UnityEngine.Profiling
{
    /// <summary>Profiler samples (no profiler here).</summary>
    public static class Profiler
    {
    }
}

namespace Unity.XR.CoreUtils
{
    /// <summary>The XR origin component (002 only imports this namespace; nothing of it is called).</summary>
    public class XROrigin : MonoBehaviour
    {
    }
}
