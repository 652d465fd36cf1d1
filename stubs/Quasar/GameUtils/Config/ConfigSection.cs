// Stand-in for the framework's config section: a named group of parameters in a config file.
using System.Collections.Generic;
using System.Xml.Linq;

namespace Quasar.GameUtils.Config
{
    /// <summary>
    /// Saved as one element of a <see cref="ConfigFile"/>. Gather copies live settings into the parameters
    /// before saving; Apply pushes loaded values back.
    /// </summary>
    public class ConfigSection
    {
        #region Fields

        private string name;
        private List<ConfigParameter> items = new List<ConfigParameter>();

        #endregion

        #region Properties

        /// <summary>Also its element name in the file.</summary>
        public string Name
        {
            get { return name; }
        }

        #endregion

        #region Constructors

        public ConfigSection(string name)
        {
            this.name = name;
        }

        #endregion

        #region Methods

        /// <summary>Replaces a parameter of the same name.</summary>
        public void AddItem(ConfigParameter item)
        {
            items.RemoveAll(p => p.Name == item.Name);
            items.Add(item);
        }

        /// <summary>Null when missing or of another type.</summary>
        public ConfigParameter<T> GetItem<T>(string name)
        {
            foreach (ConfigParameter item in items)
            {
                if (item.Name == name)
                {
                    return item as ConfigParameter<T>;
                }
            }
            return null;
        }

        /// <summary>Copies live settings into the parameters; called before saving.</summary>
        protected virtual void Gather()
        {
        }

        /// <summary>Pushes the parameters into the live settings; called after loading.</summary>
        public virtual void Apply()
        {
        }

        /// <summary>Gathers the live settings first; one child per parameter.</summary>
        public XElement ToXml()
        {
            Gather();
            XElement element = new XElement(name);
            foreach (ConfigParameter item in items)
            {
                element.Add(new XElement(item.Name, item.ValueText));
            }
            return element;
        }

        /// <summary>Missing or bad values keep their current value.</summary>
        public void FromXml(XElement element)
        {
            foreach (ConfigParameter item in items)
            {
                XElement child = element.Element(item.Name);
                if (child != null)
                {
                    item.ParseValue(child.Value);
                }
            }
        }

        #endregion
    }
}
