// Stand-in for the framework's per-profile save files: the items of each profile in one XML file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Xna.Framework;

namespace Quasar.GameUtils.Storage
{
    /// <summary>
    /// A save file holding each profile's items, <c>&lt;Root&gt;&lt;Profile Name=".."&gt;&lt;Item Id=".." ... /&gt;</c>;
    /// also reads the content files that define the items.
    /// </summary>
    internal static class ProfileFile
    {
        #region Methods

        /// <summary>Keyed by the player's name; made empty the first time.</summary>
        public static Dictionary<string, T> Of<T>(Dictionary<string, Dictionary<string, T>> profiles, PlayerIndex who)
        {
            string profile = Player.Player.GetPlayerName(who);
            Dictionary<string, T> items;
            if (!profiles.TryGetValue(profile, out items))
            {
                items = new Dictionary<string, T>();
                profiles[profile] = items;
            }
            return items;
        }

        /// <summary>A missing or malformed file reads nothing.</summary>
        public static void Load<T>(string fileName, string itemName, Dictionary<string, Dictionary<string, T>> profiles, Func<XElement, T> read)
        {
            string text = StorageManager.Instance.Load(fileName);
            if (text == null)
            {
                return;
            }
            XElement root;
            try
            {
                root = XDocument.Parse(text).Root;
            }
            catch (XmlException)
            {
                return;
            }
            foreach (XElement profile in root.Elements("Profile"))
            {
                string name = (string)profile.Attribute("Name");
                if (name == null)
                {
                    continue;
                }
                Dictionary<string, T> items = new Dictionary<string, T>();
                foreach (XElement element in profile.Elements(itemName))
                {
                    string id = (string)element.Attribute("Id");
                    if (id != null)
                    {
                        items[id] = read(element);
                    }
                }
                profiles[name] = items;
            }
        }

        /// <summary>Through <see cref="StorageManager.Save"/>, so it waits while saving is disabled.</summary>
        public static void Save<T>(string fileName, string rootName, string itemName, Dictionary<string, Dictionary<string, T>> profiles, Action<XElement, T> write)
        {
            XElement root = new XElement(rootName);
            foreach (KeyValuePair<string, Dictionary<string, T>> profile in profiles)
            {
                XElement element = new XElement("Profile", new XAttribute("Name", profile.Key));
                foreach (KeyValuePair<string, T> item in profile.Value)
                {
                    XElement itemElement = new XElement(itemName, new XAttribute("Id", item.Key));
                    write(itemElement, item.Value);
                    element.Add(itemElement);
                }
                root.Add(element);
            }
            StorageManager.Instance.Save(fileName, new XDocument(root).ToString());
        }

        /// <summary>Null when the file is missing or malformed.</summary>
        public static XElement ReadContent(string path)
        {
            try
            {
                using (Stream stream = TitleContainer.OpenStream(path))
                {
                    return XDocument.Load(stream).Root;
                }
            }
            catch (Exception e) when (e is IOException || e is XmlException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
            {
                return null;
            }
        }

        /// <summary>The fallback when the text is not a number.</summary>
        public static uint ParseUInt(string text, uint fallback)
        {
            uint value;
            return uint.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : fallback;
        }

        #endregion
    }
}
