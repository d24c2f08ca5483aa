using System.Collections.Generic;

namespace MellaRix.Analytics.Report
{
    /// <summary>
    /// Container for configuring the body of a report for a project.
    /// </summary>
    public struct ReportContainer
    {
        /// <summary>
        /// Report name.
        /// </summary>
        public string Name;

        /// <summary>
        /// Report type.
        /// </summary>
        public ErrorType Type;
        
        /// <summary>
        /// Bug report message.
        /// </summary>
        public string Message;
        
        /// <summary>
        /// Deletion of previous screenshots indication.
        /// </summary>
        public bool ClearScreenshots;
        
        /// <summary>
        /// Deletion of previous events indication.
        /// </summary>
        public bool ClearEvents;
        
        /// <summary>
        /// Fields. Additional lines of information where the user can make notes.
        /// </summary>
        public Dictionary<string, string> Fields;
        
        /// <summary>
        /// Specifies the name of the metadata file. Metadata is information about the project.
        /// </summary>
        public Dictionary<string, string> Metadata;
        
        /// <summary>
        /// Attachment.
        /// </summary>
        public string AttachmentsName;
        
        /// <summary>
        /// The name of the file that will be attached to the report.
        /// </summary>
        public string AttachmentsFileName;
        
        /// <summary>
        /// Content format.
        /// </summary>
        public string AttachmentsContentType;
        
        /// <summary>
        /// Text to be added to the file.
        /// </summary>
        public string AttachmentsData;

        /// <summary>
        /// Constructor in which we indicate the name, type and message of the bug report.
        /// </summary>
        /// <param name="name">Report name.</param>
        /// <param name="type">Report type.</param>
        /// <param name="message">Report message.</param>
        /// <param name="fields">Fields.</param>
        /// <param name="errorMessage">Error message.</param>
        /// <param name="clearScreenshots">The previous screenshot deletion indication.</param>
        /// <param name="clearEvents">The previous events deletion indication.</param>
        public ReportContainer(string name, ErrorType type, string message, Dictionary<string, string> fields, string errorMessage = "", bool clearScreenshots = false, bool clearEvents = false)
        {
            Name = name;
            Type = type;
            Message = message;
            ClearScreenshots = clearScreenshots;
            ClearEvents = clearEvents;
            // The new dictionary is immediately replaced by the caller's, so Fields may be null if
            // null is passed.
            Fields = new Dictionary<string, string>();
            Fields = fields;
            Metadata = new Dictionary<string, string>();
            // Placeholder attachment whose data is the name, type and error message separated by "
            // / ".
            AttachmentsName = "Sample Attachment.json";
            AttachmentsFileName = "SampleAttachment.json";
            AttachmentsContentType = "application/json";
            // Example: name "Crash", type Fatal, message "oom" gives "Crash / Fatal / oom".
            AttachmentsData = name + " / " + type.ToString() + " / " + errorMessage;
        }
        
        /// <summary>
        /// Constructor in which we indicate the name, type, message and additional information of the bug report.
        /// </summary>
        /// <param name="name">Report name.</param>
        /// <param name="type">Report type.</param>
        /// <param name="message">Report message.</param>
        /// <param name="fields">Fields.</param>
        /// <param name="metadata">Metadata.</param>
        /// <param name="errorMessage">Error message.</param>
        /// <param name="clearScreenshots">The previous screenshot deletion indication.</param>
        /// <param name="clearEvents">The previous events deletion indication.</param>
        public ReportContainer(string name, ErrorType type, string message, Dictionary<string, string> fields, Dictionary<string, string> metadata, string errorMessage = "", bool clearScreenshots = false, bool clearEvents = false)
        {
            Name = name;
            Type = type;
            Message = message;
            ClearScreenshots = clearScreenshots;
            ClearEvents = clearEvents;
            Fields = new Dictionary<string, string>();
            Fields = fields;
            // Replaced by the caller's metadata; passing null leaves Metadata null.
            Metadata = new Dictionary<string, string>();
            Metadata = metadata;
            AttachmentsName = "Sample Attachment.json";
            AttachmentsFileName = "SampleAttachment.json";
            AttachmentsContentType = "application/json";
            AttachmentsData = name + " / " + type.ToString() + " / " + errorMessage;
        }
        
        /// <summary>
        /// Constructor in which we indicate the name, type, message and parameters of the attached file of the bug report.
        /// </summary>
        /// <param name="clearScreenshots">The previous screenshot deletion indication.</param>
        /// <param name="type">Report type.</param>
        /// <param name="message">Report message.</param>
        /// <param name="attachmentsName">Attachment.</param>
        /// <param name="attachmentsFileName">Attachment name.</param>
        /// <param name="attachmentsContentType">Attachment content type.</param>
        /// <param name="attachmentsData">Attachment data.</param>
        /// <param name="name">Report name.</param>
        /// <param name="clearEvents">The previous events deletion indication.</param>
        public ReportContainer(string name, ErrorType type, string message, string attachmentsName, string attachmentsFileName, string attachmentsContentType, string attachmentsData, bool clearScreenshots = false, bool clearEvents = false)
        {
            Name = name;
            Type = type;
            Message = message;
            ClearScreenshots = clearScreenshots;
            ClearEvents = clearEvents;
            // This constructor is the only one that always leaves Fields and Metadata as non-null
            // empty dictionaries.
            Fields = new Dictionary<string, string>();
            Metadata = new Dictionary<string, string>();
            AttachmentsName = attachmentsName;
            AttachmentsFileName = attachmentsFileName;
            AttachmentsContentType = attachmentsContentType;
            AttachmentsData = attachmentsData;
        }
        
        /// <summary>
        /// Constructor in which we indicate the name, type, message, additional information and the parameters of the attached file of the bug report.
        /// </summary>
        /// <param name="name">Report name.</param>
        /// <param name="type">Report type.</param>
        /// <param name="message">Report message.</param>
        /// <param name="fields">Fields.</param>
        /// <param name="metadata">Metadata.</param>
        /// <param name="attachmentsName">Attachment.</param>
        /// <param name="attachmentsFileName">Attachment name.</param>
        /// <param name="attachmentsContentType">Attachment content type.</param>
        /// <param name="attachmentsData">Attachment data.</param>
        /// <param name="clearScreenshots">The previous screenshot deletion indication.</param>
        /// <param name="clearEvents">The previous events deletion indication.</param>
        public ReportContainer(string name, ErrorType type, string message, Dictionary<string, string> fields, Dictionary<string, string> metadata, string attachmentsName, string attachmentsFileName, string attachmentsContentType, string attachmentsData, bool clearScreenshots = false, bool clearEvents = false)
        {
            Name = name;
            Type = type;
            Message = message;
            ClearScreenshots = clearScreenshots;
            ClearEvents = clearEvents;
            // Both dictionaries are taken from the caller as references, so later changes to them
            // show here.
            Fields = new Dictionary<string, string>();
            Fields = fields;
            Metadata = new Dictionary<string, string>();
            Metadata = metadata;
            AttachmentsName = attachmentsName;
            AttachmentsFileName = attachmentsFileName;
            AttachmentsContentType = attachmentsContentType;
            AttachmentsData = attachmentsData;
        }
    }
}
