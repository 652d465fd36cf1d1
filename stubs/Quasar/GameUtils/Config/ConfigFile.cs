// Stand-in for the framework's config file: sections of parameters saved as XML in the save folder.
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;
using Quasar.GameUtils.Storage;

namespace Quasar.GameUtils.Config
{
    /// <summary>
    /// Saved in the save folder: a root element holding one element per section and one child per
    /// parameter, e.g. <c>&lt;Config&gt;&lt;General&gt;&lt;Sound&gt;0.8&lt;/Sound&gt;...</c>.
    /// </summary>
    public class ConfigFile
    {
        #region Fields

        private string fileName;
        private string rootName;
        private List<ConfigSection> sections = new List<ConfigSection>();

        #endregion

        #region Constructors

        public ConfigFile(string fileName, string rootName)
        {
            this.fileName = fileName;
            this.rootName = rootName;
        }

        #endregion

        #region Methods

        /// <summary>Replaces a section of the same name.</summary>
        public void AddItem(ConfigSection section)
        {
            sections.RemoveAll(s => s.Name == section.Name);
            sections.Add(section);
        }

        /// <summary>Null when there is none.</summary>
        public ConfigSection GetSectionItem(string name)
        {
            return sections.Find(s => s.Name == name);
        }

        /// <summary>Copies live settings into the parameters; called before saving, before the sections'.</summary>
        protected virtual void Gather()
        {
        }

        /// <summary>Pushes loaded values into the live settings; called after loading, before the sections'.</summary>
        protected virtual void Apply()
        {
        }

        /// <summary>Gathers the live settings first.</summary>
        public void Save()
        {
            Gather();
            XElement root = new XElement(rootName);
            foreach (ConfigSection section in sections)
            {
                root.Add(section.ToXml());
            }
            StorageManager.Instance.Save(fileName, new XDocument(root).ToString());
        }

        /// <summary>
        /// Reads the file if there is one and applies its values (defaults where missing). A missing
        /// file or section is written at once, so values made while applying are kept.
        /// </summary>
        public void Load()
        {
            string text = StorageManager.Instance.Load(fileName);
            XElement root = null;
            if (text != null)
            {
                try
                {
                    root = XDocument.Parse(text).Root;
                }
                catch (XmlException)
                {
                    root = null;
                }
            }

            bool incomplete = root == null;
            if (root != null)
            {
                foreach (ConfigSection section in sections)
                {
                    XElement element = root.Element(section.Name);
                    if (element != null)
                    {
                        section.FromXml(element);
                    }
                    else
                    {
                        incomplete = true;
                    }
                }
            }

            Apply();
            foreach (ConfigSection section in sections)
            {
                section.Apply();
            }

            if (incomplete)
            {
                Save();
            }
        }

        #endregion
    }
}
