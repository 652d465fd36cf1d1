// Stand-in for the engine's number appending helpers: writes numbers into a StringBuilder.
using System;
using System.Globalization;
using System.Text;

namespace Quasar.Global
{
    /// <summary>
    /// How <see cref="StringBuilderExtensions.AppendNumber(StringBuilder, float, int, AppendNumberOptions)"/>
    /// writes a number.
    /// </summary>
    [Flags]
    public enum AppendNumberOptions
    {
        /// <summary>
        /// Plain digits.
        /// </summary>
        None = 0,

        /// <summary>
        /// Groups thousands with ',' (1,234,567).
        /// </summary>
        ThousandsSeparator = 1,

        /// <summary>
        /// Rounds to a whole number, leaving out the decimals.
        /// </summary>
        NoDecimals = 2
    }

    /// <summary>
    /// Appends numbers to a <see cref="StringBuilder"/> with the invariant culture ('.' decimal point).
    /// </summary>
    public static class StringBuilderExtensions
    {
        #region Methods

        /// <summary>
        /// Appends a whole number's digits.
        /// </summary>
        public static StringBuilder AppendNumber(this StringBuilder builder, int value)
        {
            return builder.Append(value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Appends a whole number's digits.
        /// </summary>
        public static StringBuilder AppendNumber(this StringBuilder builder, long value)
        {
            return builder.Append(value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Appends a whole number, with thousands grouped if asked.
        /// </summary>
        public static StringBuilder AppendNumber(this StringBuilder builder, int value, AppendNumberOptions options)
        {
            return AppendNumber(builder, (long)value, 0, options);
        }

        /// <summary>
        /// Appends a whole number, with thousands grouped if asked (a whole number has no
        /// decimals, so <paramref name="decimals"/> changes nothing).
        /// </summary>
        public static StringBuilder AppendNumber(this StringBuilder builder, long value, int decimals, AppendNumberOptions options)
        {
            string format = (options & AppendNumberOptions.ThousandsSeparator) != 0 ? "#,0" : "0";
            return builder.Append(value.ToString(format, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Appends a number with the given count of decimals (45.25 with 3 gives "45.250").
        /// </summary>
        public static StringBuilder AppendNumber(this StringBuilder builder, float value, int decimals)
        {
            return AppendNumber(builder, value, decimals, AppendNumberOptions.None);
        }

        /// <summary>
        /// Appends a number with the given count of decimals, or none with
        /// <see cref="AppendNumberOptions.NoDecimals"/>, with thousands grouped if asked.
        /// </summary>
        public static StringBuilder AppendNumber(this StringBuilder builder, float value, int decimals, AppendNumberOptions options)
        {
            int places = (options & AppendNumberOptions.NoDecimals) != 0 ? 0 : Math.Max(0, decimals);
            string format = ((options & AppendNumberOptions.ThousandsSeparator) != 0 ? "N" : "F") + places.ToString(CultureInfo.InvariantCulture);
            return builder.Append(value.ToString(format, CultureInfo.InvariantCulture));
        }

        #endregion
    }
}
