// Stand-in for the framework's config parameter: one named, typed value of a config section.
using System;
using System.Globalization;

namespace Quasar.GameUtils.Config
{
    /// <summary>Saved as text. Make one with the Create methods; reach its typed value with <see cref="ConfigSection.GetItem{T}"/>.</summary>
    public abstract class ConfigParameter
    {
        #region Fields

        private string name;

        #endregion

        #region Properties

        /// <summary>Also its element name in the file.</summary>
        public string Name
        {
            get { return name; }
        }

        /// <summary>Invariant culture.</summary>
        public abstract string ValueText { get; }

        #endregion

        #region Constructors

        protected ConfigParameter(string name)
        {
            this.name = name;
        }

        #endregion

        #region Methods

        /// <summary>False (value unchanged) when the text does not parse.</summary>
        public abstract bool ParseValue(string text);

        public static ConfigParameter CreateFloatParameter(string name, float defaultValue)
        {
            return new ConfigParameter<float>(name, defaultValue);
        }

        public static ConfigParameter CreateIntParameter(string name, int defaultValue)
        {
            return new ConfigParameter<int>(name, defaultValue);
        }

        public static ConfigParameter CreateBoolParameter(string name, bool defaultValue)
        {
            return new ConfigParameter<bool>(name, defaultValue);
        }

        public static ConfigParameter CreateStringParameter(string name, string defaultValue)
        {
            return new ConfigParameter<string>(name, defaultValue);
        }

        #endregion
    }

    public class ConfigParameter<T> : ConfigParameter
    {
        #region Fields

        private T value;

        #endregion

        #region Properties

        public T Value
        {
            get { return value; }
            set { this.value = value; }
        }

        /// <summary>Invariant culture.</summary>
        public override string ValueText
        {
            get { return Convert.ToString(value, CultureInfo.InvariantCulture) ?? ""; }
        }

        #endregion

        #region Constructors

        public ConfigParameter(string name, T defaultValue)
            : base(name)
        {
            value = defaultValue;
        }

        #endregion

        #region Methods

        /// <summary>False (value unchanged) when the text does not parse.</summary>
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
