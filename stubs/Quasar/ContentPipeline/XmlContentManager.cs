// Stand-in for the engine's content manager: XML content read from files, every other asset a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace Quasar.ContentPipeline
{
    /// <summary>
    /// <c>Load&lt;XmlSource&gt;("Pieces")</c> reads <c>Pieces.xml</c> from the content folder
    /// (<see cref="ContentManager.RootDirectory"/>, "Content" by default, under the program's folder). Any
    /// other asset type has no file: it loads as a blank object made with the type's parameterless
    /// constructor, or null for types that have none (MonoGame's textures, sounds, songs, effects and fonts).
    /// Loaded assets are kept by name.
    /// </summary>
    public class XmlContentManager : ContentManager
    {
        #region Fields

        private readonly Dictionary<string, object> assets = new Dictionary<string, object>();

        #endregion

        #region Properties

        private string FullRootDirectory
        {
            get { return Path.Combine(AppContext.BaseDirectory, RootDirectory); }
        }

        #endregion

        #region Constructors

        public XmlContentManager()
            : base(new GameServiceContainer(), "Content")
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Name relative to the content folder, without extension. Throws <see cref="ContentLoadException"/>
        /// when an XML file is missing.
        /// </summary>
        public override T Load<T>(string assetName)
        {
            string name = assetName.Replace('\\', '/');
            string key = typeof(T).FullName + ":" + name;
            object asset;
            if (!assets.TryGetValue(key, out asset))
            {
                asset = typeof(T) == typeof(XmlSource) ? LoadXml(name) : CreatePlaceholder(typeof(T));
                assets[key] = asset;
            }
            return (T)asset;
        }

        /// <summary>
        /// Loads every asset of the type found directly in a folder of the content folder (XML files for
        /// <see cref="XmlSource"/>). A missing folder loads nothing.
        /// </summary>
        public void PreloadDirectory<T>(string directory)
        {
            string path = Path.Combine(FullRootDirectory, directory);
            if (!Directory.Exists(path))
            {
                return;
            }

            string pattern = typeof(T) == typeof(XmlSource) ? "*.xml" : "*";
            string prefix = directory.Replace('\\', '/');
            if (prefix.Length > 0 && !prefix.EndsWith("/"))
            {
                prefix += "/";
            }
            foreach (string file in Directory.GetFiles(path, pattern))
            {
                Load<T>(prefix + Path.GetFileNameWithoutExtension(file));
            }
        }

        public override void Unload()
        {
            assets.Clear();
            base.Unload();
        }

        private XmlSource LoadXml(string name)
        {
            string path = Path.Combine(FullRootDirectory, name + ".xml");
            if (!File.Exists(path))
            {
                throw new ContentLoadException("XML content file not found: " + path);
            }
            return new XmlSource(File.ReadAllText(path));
        }

        private static object CreatePlaceholder(Type type)
        {
            if (type.IsValueType)
            {
                return Activator.CreateInstance(type);
            }
            if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null)
            {
                return null;
            }
            return Activator.CreateInstance(type);
        }

        #endregion
    }
}
