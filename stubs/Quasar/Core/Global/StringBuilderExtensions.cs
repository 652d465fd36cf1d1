// Stand-in for the engine's number appending helpers: writes numbers into a StringBuilder.
using System;
using System.Globalization;
using System.Text;

namespace Quasar.Global
{
    [Flags]
    public enum AppendNumberOptions
    {
        None = 0,

        /// <summary>Groups thousands with ','.</summary>
        ThousandsSeparator = 1,

        /// <summary>Rounds to a whole number.</summary>
        NoDecimals = 2
    }

    /// <summary>Invariant culture: '.' decimal point.</summary>
    public static class StringBuilderExtensions
    {
        #region Methods

        public static StringBuilder AppendNumber(this StringBuilder builder, int value)
        {
            return builder.Append(value.ToString(CultureInfo.InvariantCulture));
        }

        public static StringBuilder AppendNumber(this StringBuilder builder, long value)
        {
            return builder.Append(value.ToString(CultureInfo.InvariantCulture));
        }

        public static StringBuilder AppendNumber(this StringBuilder builder, int value, AppendNumberOptions options)
        {
            return AppendNumber(builder, (long)value, 0, options);
        }

        /// <summary><paramref name="decimals"/> changes nothing for a whole number.</summary>
        public static StringBuilder AppendNumber(this StringBuilder builder, long value, int decimals, AppendNumberOptions options)
        {
            string format = (options & AppendNumberOptions.ThousandsSeparator) != 0 ? "#,0" : "0";
            return builder.Append(value.ToString(format, CultureInfo.InvariantCulture));
        }

        /// <summary>Pads to the count of decimals: 45.25 with 3 gives "45.250".</summary>
        public static StringBuilder AppendNumber(this StringBuilder builder, float value, int decimals)
        {
            return AppendNumber(builder, value, decimals, AppendNumberOptions.None);
        }

        /// <summary><see cref="AppendNumberOptions.NoDecimals"/> overrides <paramref name="decimals"/>.</summary>
        public static StringBuilder AppendNumber(this StringBuilder builder, float value, int decimals, AppendNumberOptions options)
        {
            int places = (options & AppendNumberOptions.NoDecimals) != 0 ? 0 : Math.Max(0, decimals);
            string format = ((options & AppendNumberOptions.ThousandsSeparator) != 0 ? "N" : "F") + places.ToString(CultureInfo.InvariantCulture);
            return builder.Append(value.ToString(format, CultureInfo.InvariantCulture));
        }

        #endregion
    }
}
