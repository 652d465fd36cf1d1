// Stand-in for the engine's named asset tables: values by name, with blank placeholders for missing ones.
using System;
using System.Collections.Generic;

namespace Quasar.Render
{
    /// <summary>
    /// A name with no value yet gets a blank placeholder made by the collection's factory, which is
    /// kept for later lookups.
    /// </summary>
    public class NamedCollection<T>
    {
        #region Fields
        private readonly Dictionary<string, T> values = new Dictionary<string, T>();
        private readonly Func<string, T> placeholder;
        #endregion

        #region Constructors
        public NamedCollection(Func<string, T> placeholder)
        {
            this.placeholder = placeholder;
        }
        #endregion

        #region Properties
        public T this[string name]
        {
            get
            {
                T value;
                if (!values.TryGetValue(name, out value))
                {
                    value = placeholder(name);
                    values[name] = value;
                }
                return value;
            }
        }
        #endregion
    }
}
