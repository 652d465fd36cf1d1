// Stand-in for the engine's XML attribute helpers: reads strings, booleans, floats and vectors.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;
using Microsoft.Xna.Framework;

namespace Quasar.Global
{
    /// <summary>
    /// Numbers use '.' as decimal point. A vector is two numbers separated by a comma and/or spaces
    /// ("10,-5"); a vector list is such pairs separated by ';' or spaces ("0,0 10,0 10,10"). An absent
    /// attribute gives the default.
    /// </summary>
    public static class XDocHelper
    {
        #region Fields

        private static readonly char[] separators = new char[] { ',', ';', ' ', '\t', '\r', '\n' };

        #endregion

        #region Methods

        /// <summary>Null when absent.</summary>
        public static string GetXMLAttribute(XElement element, string name)
        {
            XAttribute attribute = element.Attribute(name);
            return attribute == null ? null : attribute.Value;
        }

        /// <summary>"true" or "1" read as true; false when absent.</summary>
        public static bool ParseXMLBoolAttribute(XElement element, string name)
        {
            string text = GetXMLAttribute(element, name);
            if (text == null)
            {
                return false;
            }
            text = text.Trim();
            return text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase);
        }

        public static float ParseXMLFloatAttribute(XElement element, string name, float defaultValue)
        {
            string text = GetXMLAttribute(element, name);
            if (text == null)
            {
                return defaultValue;
            }
            return float.Parse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        /// <summary>Zero when absent.</summary>
        public static Vector2 ParseXMLVector2Attribute(XElement element, string name)
        {
            List<float> numbers = ParseNumbers(GetXMLAttribute(element, name));
            return numbers.Count >= 2 ? new Vector2(numbers[0], numbers[1]) : Vector2.Zero;
        }

        /// <summary>Empty when absent.</summary>
        public static List<Vector2> ParseXMLVector2ListAttribute(XElement element, string name)
        {
            List<float> numbers = ParseNumbers(GetXMLAttribute(element, name));
            List<Vector2> result = new List<Vector2>(numbers.Count / 2);
            for (int i = 0; i + 1 < numbers.Count; i += 2)
            {
                result.Add(new Vector2(numbers[i], numbers[i + 1]));
            }
            return result;
        }

        private static List<float> ParseNumbers(string text)
        {
            List<float> numbers = new List<float>();
            if (text == null)
            {
                return numbers;
            }
            foreach (string part in text.Split(separators, StringSplitOptions.RemoveEmptyEntries))
            {
                numbers.Add(float.Parse(part, NumberStyles.Float, CultureInfo.InvariantCulture));
            }
            return numbers;
        }

        #endregion
    }
}
