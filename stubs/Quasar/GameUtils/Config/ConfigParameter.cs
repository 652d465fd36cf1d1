// Stand-in for the framework's config parameter: one named, typed value of a config section.
using System;
using System.Globalization;

namespace Quasar.GameUtils.Config
{
    /// <summary>
    /// A named value of a <see cref="ConfigSection"/>, saved as text. Use the Create methods to make one
    /// and <see cref="ConfigSection.GetItem{T}"/> to reach its typed value.
    /// </summary>
    public abstract class ConfigParameter
    {
        #region Fields

        private string name;

        #endregion

        #region Properties

        /// <summary>
        /// The parameter's name, also its element name in the file.
        /// </summary>
        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// The value as saved text (invariant culture).
        /// </summary>
        public abstract string ValueText { get; }

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a parameter with the given name.
        /// </summary>
        protected ConfigParameter(string name)
        {
            this.name = name;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the value from saved text; false (value unchanged) when the text does not parse.
        /// </summary>
        public abstract bool ParseValue(string text);

        /// <summary>
        /// A float parameter.
        /// </summary>
        public static ConfigParameter CreateFloatParameter(string name, float defaultValue)
        {
            return new ConfigParameter<float>(name, defaultValue);
        }

        /// <summary>
        /// An integer parameter.
        /// </summary>
        public static ConfigParameter CreateIntParameter(string name, int defaultValue)
        {
            return new ConfigParameter<int>(name, defaultValue);
        }

        /// <summary>
        /// A boolean parameter.
        /// </summary>
        public static ConfigParameter CreateBoolParameter(string name, bool defaultValue)
        {
            return new ConfigParameter<bool>(name, defaultValue);
        }

        /// <summary>
        /// A string parameter.
        /// </summary>
        public static ConfigParameter CreateStringParameter(string name, string defaultValue)
        {
            return new ConfigParameter<string>(name, defaultValue);
        }

        #endregion
    }

    /// <summary>
    /// A config parameter holding a value of type T.
    /// </summary>
    public class ConfigParameter<T> : ConfigParameter
    {
        #region Fields

        private T value;

        #endregion

        #region Properties

        /// <summary>
        /// The current value.
        /// </summary>
        public T Value
        {
            get { return value; }
            set { this.value = value; }
        }

        /// <summary>
        /// The value as saved text (invariant culture).
        /// </summary>
        public override string ValueText
        {
            get { return Convert.ToString(value, CultureInfo.InvariantCulture) ?? ""; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a parameter holding the default value.
        /// </summary>
        public ConfigParameter(string name, T defaultValue)
            : base(name)
        {
            value = defaultValue;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the value from saved text; false (value unchanged) when the text does not parse.
        /// </summary>
        public override bool ParseValue(string text)
        {
            try
            {
                value = (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
            catch (InvalidCastException)
            {
                return false;
            }
            catch (OverflowException)
            {
                return false;
            }
        }

        #endregion
    }
}
