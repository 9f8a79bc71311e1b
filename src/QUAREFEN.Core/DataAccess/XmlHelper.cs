namespace QUAREFEN.Core.DataAccess
{
    using System;
    using System.Globalization;
    using System.Xml;
    using System.Xml.Linq;

    /// <summary>
    /// Reads and writes the values of child elements (or, for the ...Attribute methods,
    /// attributes). The readers read back what <see cref="AddElement(XElement, string, object)"/>
    /// writes.
    /// </summary>
    public static class XmlHelper
    {
        /// <summary>
        /// Throws XmlException when the child element is missing.
        /// </summary>
        public static string GetString(this XElement element, string name)
        {
            var child = element.Element(name);
            if (child == null)
            {
                throw new XmlException($"Element \"{name}\" missing in \"{element.Name}\"");
            }

            return child.Value;
        }

        /// <summary>
        /// Returns the default value when the child element is missing.
        /// </summary>
        public static string GetString(this XElement element, string name, string defaultValue)
        {
            return element.Element(name)?.Value ?? defaultValue;
        }

        /// <summary>
        /// Returns null when the child element is missing.
        /// </summary>
        public static string TryGetString(this XElement element, string name)
        {
            return element.GetString(name, null);
        }

        public static bool Exists(this XElement element, string name)
        {
            return element.Element(name) != null;
        }

        public static int GetInt(this XElement element, string name)
        {
            return XmlConvert.ToInt32(element.GetString(name));
        }

        /// <summary>
        /// Returns the default value when the child element is missing or holds no number.
        /// </summary>
        public static int TryGetInt(this XElement element, string name, int defaultValue)
        {
            int value;
            return int.TryParse(element.TryGetString(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static Guid GetGuid(this XElement element, string name)
        {
            return Guid.Parse(element.GetString(name));
        }

        public static DateTime GetDateTime(this XElement element, string name)
        {
            return XmlConvert.ToDateTime(element.GetString(name), XmlDateTimeSerializationMode.RoundtripKind);
        }

        public static T GetEnum<T>(this XElement element, string name) where T : struct
        {
            return (T)Enum.Parse(typeof(T), element.GetString(name));
        }

        /// <summary>
        /// Returns the default value when the child element is missing or names no value of T.
        /// </summary>
        public static T TryGetEnum<T>(this XElement element, string name, T defaultValue) where T : struct
        {
            T value;
            return Enum.TryParse(element.TryGetString(name), out value) ? value : defaultValue;
        }

        /// <summary>
        /// Returns the default value when the child element is missing or holds no boolean.
        /// </summary>
        public static bool TryGetBool(this XElement element, string name, bool defaultValue = false)
        {
            bool value;
            return bool.TryParse(element.TryGetString(name)?.Trim(), out value) ? value : defaultValue;
        }

        public static string TryGetStringAttribute(this XElement element, string name, string defaultValue)
        {
            return element.Attribute(name)?.Value ?? defaultValue;
        }

        /// <summary>
        /// Returns the default value when the attribute is missing or holds no number.
        /// </summary>
        public static int TryGetIntAttribute(this XElement element, string name, int defaultValue)
        {
            int value;
            return int.TryParse(element.TryGetStringAttribute(name, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        /// <summary>
        /// Adds an empty child element and returns it.
        /// </summary>
        public static XElement AddElement(this XElement element, string name)
        {
            var child = new XElement(name);
            element.Add(child);

            return child;
        }

        /// <summary>
        /// Adds a child element holding the value (numbers and dates in XML format, enums by
        /// name) and returns it.
        /// </summary>
        public static XElement AddElement(this XElement element, string name, object value)
        {
            var child = element.AddElement(name);
            child.Add(value);

            return child;
        }
    }
}
