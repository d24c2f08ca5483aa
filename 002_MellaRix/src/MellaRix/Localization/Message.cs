/*
 * Holds one localized text that XmlSerializer reads from a nested Message element. The Format
 * overloads fill string.Format placeholders into a new Message and leave this template unchanged
 * for reuse.
 */
using System.Xml.Serialization;

namespace MellaRix.Localization
{
    public class Message
    {
        private string _message;

        [XmlElement("Message")]
        public string Msg
        {
            // Trimming on read drops whitespace from XML indentation. If no text was ever set,
            // reading throws NullReferenceException.
            get { return _message.Trim(); }
            set { _message = value; }
        }

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create each instance while
        /// reading.
        /// </summary>
        public Message()
        {
        }

        public Message Format(object arg0)
        {
            // For example, the template "Loaded {0}" with arg0 5 gives a Message reading "Loaded
            // 5". A literal brace must be written as {{ or }}, or string.Format throws
            // FormatException.
            return new Message() { Msg = string.Format(Msg, arg0) };
        }

        public Message Format(object arg0, object arg1)
        {
            return new Message() { Msg = string.Format(Msg, arg0, arg1) };
        }

        public Message Format(object arg0, object arg1, object arg2)
        {
            return new Message() { Msg = string.Format(Msg, arg0, arg1, arg2) };
        }

        public Message Format(params object[] args)
        {
            return new Message() { Msg = string.Format(Msg, args) };
        }
    }
}
