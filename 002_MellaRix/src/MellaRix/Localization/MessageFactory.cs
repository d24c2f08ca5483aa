/*
 * Builds an object of type T by deserializing an XML TextAsset from Unity Resources, choosing the
 * file by language name.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

namespace MellaRix.Localization
{
    public class MessageFactory<T>
    {
        private readonly string resourcesXMLs = @"MellaRix/Localization/Localization_";

        public T InitializeMessages(Languages language)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));

            T result;
            result = default(T);

            // For example, Languages.DEU loads the Resources path
            // "MellaRix/Localization/Localization_DEU", given without a file extension.
            TextAsset asset = Resources.Load<TextAsset>(resourcesXMLs + language.ToString().Trim().ToUpper());

            // A missing asset returns default(T), which is null for classes; malformed XML makes
            // Deserialize throw instead.
            if (asset == null)
                return default(T);

            using (StringReader stringReader = new StringReader(asset.text))
            {
                result = (T)serializer.Deserialize(stringReader);
            }

            return result;
        }
    }
}
