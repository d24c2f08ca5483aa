using System;
using System.Text;
using Unity.Cloud.UserReporting;
using Unity.Cloud.UserReporting.Plugin;
using UnityEngine;

namespace MellaRix.Analytics.Report
{
    /// <summary>
    /// Sends error reports through Unity Cloud User Reporting. The state is static, so only one
    /// report can be built at a time, and a second call before the callback runs overwrites the
    /// container.
    /// </summary>
    public class CustomUserReport : MonoBehaviour
    {
        public static bool EnabledUserReport { get; set; } = true;

        private static UserReportingScript _userReportingScript;
        private static ErrorType _errorType;
        private static ReportContainer _reportContainer;

        private void Start()
        {
            // The static CreateUserReport depends on this component. Calling it before Start has
            // run on some instance throws, because the script field is still null.
            _userReportingScript = gameObject.AddComponent<UserReportingScript>();
        }

        public static void CreateUserReport(ReportContainer reportContainer)
        {
            if (EnabledUserReport)
            {
                // This is kept in a static field because the library callback only receives the
                // UserReport, not the container.
                _reportContainer = reportContainer;
                _userReportingScript.CreateUserReport();

                // Callback fills the report and then sends it. Nothing is sent if the client never
                // invokes it.
                UnityUserReporting.CurrentClient.CreateUserReport(Callback);
            }
        }

        /// <summary>
        /// All pre process report before actually sending to the server.
        /// Such as fill the Report container into user report to be sent.
        /// Source: https://docs.unity.cloud/userreporting/story_metadata_and_attachments/#adjusting-default-metadata
        /// </summary>
        /// <param name="report">A report object container.</param>
        private static void Callback(UserReport report)
        {
            // SetDimension reads this field, so it has to be assigned before ReportNamedValue
            // runs.
            _errorType = _reportContainer.Type;

            ReportNamedValue(report);
            AddUserReportSummary(report, _reportContainer.Name + " / " + _reportContainer.Type.ToString() + " / " + _reportContainer.Message);

            if (_reportContainer.Fields.Count > 0)
            {
                foreach (var fields in _reportContainer.Fields)
                {
                    AddCustomFields(report, fields.Key, fields.Value);
                }
            }

            if (_reportContainer.Metadata.Count > 0)
            {
                foreach (var metadata in _reportContainer.Metadata)
                {
                    AddCustomMetadata(report, metadata.Key, metadata.Value);
                }
            }

            // AttachmentsData is encoded as UTF-8 and then Base64. Every report always gets
            // exactly one attachment, even when that data is empty.
            AddCustomAttachments(report, _reportContainer.AttachmentsName, _reportContainer.AttachmentsFileName, _reportContainer.AttachmentsContentType, Encoding.UTF8.GetBytes(_reportContainer.AttachmentsData));

            //Erase Files to send
            if (_reportContainer.ClearScreenshots) { report.Screenshots.Clear(); }
            if (_reportContainer.ClearEvents) { report.Events.Clear(); }

            // CallbackSend only logs on success; a failed send passes without any message.
            UnityUserReporting.CurrentClient.SendUserReport(report, CallbackSend);
        }

        private static void CallbackSend(bool sent, UserReport report)
        {
            if (sent)
            {
                Debug.Log("Send User Report");
            }
        }

        /// <summary>
        /// Prepare UserReport.
        /// </summary>
        /// <param name="report">A report object container.</param>
        private static void ReportNamedValue(UserReport report)
        {
            SetDimension(report);
        }

        /// <summary>
        /// Set Dimension for dashboard User Reporting.
        /// </summary>
        /// <param name="report">A report object container.</param>
        private static void SetDimension(UserReport report)
        {
            //Dimension
            //Can only create 5 Unique Dimensions
            //Source : https://cloud.unity3d.com/analytics/user-reporting/dimension-limit/
            CreateDimensions(report, "Category", _errorType.ToString());

            // A new named value starts with an empty Value. If the device metadata has no matching
            // entry, the comparisons below skip that dimension.
            UserReportNamedValue platform = new UserReportNamedValue();
            UserReportNamedValue version = new UserReportNamedValue();
            UserReportNamedValue osv = new UserReportNamedValue();

            foreach (var item in report.DeviceMetadata)
            {
                if (item.Name == "Platform") { platform = item; }
                if (item.Name == "Version") { version = item; }
                if (item.Name == "OperatingSystemFamily") { osv = item; }
            }

            // Up to five dimensions are added here: Category plus the four conditional ones. Each
            // one is also copied into Fields by CreateDimensions.
            if (!string.IsNullOrEmpty(platform.Value)) { CreateDimensions(report, "Platform", platform.Value.ToString()); }
            if (!string.IsNullOrEmpty(version.Value)) { CreateDimensions(report, "Version", ("MellaRix v" + version.Value.ToString())); }
            if (!string.IsNullOrEmpty(osv.Value)) { CreateDimensions(report, "Operating System", osv.Value.ToString()); }
            if (!string.IsNullOrEmpty(osv.Value) && !string.IsNullOrEmpty(version.Value)) { CreateDimensions(report, "Operating System / Version", (osv.Value.ToString() + " / MellaRix v" + version.Value.ToString())); }
        }

        /// <summary>
        /// Add new Summary on Unity User Report Server
        /// Source : https://docs.unity3d.com/Packages/com.unity.cloud.user-reporting@0.1/api/Unity.Cloud.UserReporting.UserReport.html
        /// </summary>
        /// <param name="report">A report object container.</param>
        /// <param name="name">The name to set as a summary</param>
        private static void AddUserReportSummary(UserReport report, string name) { report.Summary = name; }

        /// <summary>
        /// Add new Attachments on Unity User Report Server
        /// Source : https://docs.unity3d.com/Packages/com.unity.cloud.user-reporting@0.1/api/Unity.Cloud.UserReporting.UserReportAttachment.html
        /// </summary>
        /// <param name="report">A report object container.</param>
        /// <param name="name">The name to set on a Attachment.</param>
        /// <param name="fileName">The file name used to retrieve when hover on download button.</param>
        /// <param name="contentType">Type of content to retrieve (MIME TYPE)</param>
        /// <param name="data">data to retrieve</param>
        private static void AddCustomAttachments(UserReport report, string name, string fileName, string contentType, byte[] data)
        {
            UserReportAttachment attachment = new UserReportAttachment { Name = name, FileName = fileName, ContentType = contentType, DataBase64 = Convert.ToBase64String(data), DataIdentifier = null };
            report.Attachments.Add(attachment);
        }

        /// <summary>
        /// A helper function for dimension creation that create a named value and add it to report.
        /// </summary>
        /// <param name="report">A report object container.</param>
        /// <param name="name">Name to use on Dimensions filter on Server</param>
        /// <param name="value">Value to use on Dimensions filter on Server</param>
        private static void CreateDimensions(UserReport report, string name, string value)
        {
            // Every dimension is also mirrored as a field, so the same name and value appear in
            // both lists.
            UserReportNamedValue namedValue = new UserReportNamedValue { Name = name, Value = value };
            report.Dimensions.Add(namedValue);
            AddCustomFields(report, name, value);
        }

        /// <summary>
        /// A helper function to create a named value and add it to report fields.
        /// </summary>
        /// <param name="report">A report object container.</param>
        /// <param name="name">Name to use on Fileds on Server</param>
        /// <param name="value">Value to use on Fileds on Server</param>
        private static void AddCustomFields(UserReport report, string name, string value)
        {
            UserReportNamedValue namedValue = new UserReportNamedValue { Name = name, Value = value };
            report.Fields.Add(namedValue);
        }

        /// <summary>
        /// A helper function to create a named value and add it to report metadata.
        /// </summary>
        /// <param name="report">A report object container.</param>
        /// <param name="name">Name to use on Metadata on Server</param>
        /// <param name="value">Value to use on Metadata on Server</param>
        private static void AddCustomMetadata(UserReport report, string name, string value)
        {
            UserReportNamedValue namedValue = new UserReportNamedValue { Name = name, Value = value };
            // Container metadata goes into DeviceMetadata. This happens after SetDimension has
            // scanned that list, so custom entries never affect the dimensions.
            report.DeviceMetadata.Add(namedValue);
        }
    }
}
