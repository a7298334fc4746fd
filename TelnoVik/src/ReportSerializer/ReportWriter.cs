/*
 * Serializes an object graph to XML by reflection. Write opens the root element, puts the
 * namespace declarations on it and hands the object to a Context, which writes properties
 * recursively. Strings, primitives, enums and decimals become element text, and ICustomContent
 * values write themselves through the Context's WriteValue. Other objects become attributes and
 * child elements, and an enumerable other than a string repeats its element once for each non-null
 * item. The Context carries the default namespace and the prefix-to-URI map that prefixed elements
 * resolve against, and the owner's FormatValue gives every scalar its text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml;
using ReportSerializer.Attributes;
using ReportSerializer.ReportWriting.ContentWriters;
using SysXml = System.Xml.Serialization;

namespace ReportSerializer.ReportWriting
{
    public interface IReportWriter
    {
        void Write(object data, XmlWriter writer);
    }

    /// <summary>What an ICustomContent value writes its content through.</summary>
    public interface IXmlWriter
    {
        void WriteValue(string value);
    }

    /// <summary>
    /// Writes a report object as XML: the root element named by XmlRoot with the declarations of
    /// XmlNamespaceDeclaration, then each public readable property in declaration order (null,
    /// XmlIgnore and ShouldSerializeX() == false left out), attributes before child elements.
    /// </summary>
    public class ReportWriter : IReportWriter
    {
        /// <summary>
        /// The namespace the XML standard reserves for xmlns attributes; a prefix declaration has
        /// to be written in it.
        /// </summary>
        private const string XmlnsUri = "http://www.w3.org/2000/xmlns/";

        private readonly bool _upperCaseStrings;

        /// <param name="upperCaseStrings">String values are written in upper case; the content of
        /// ICustomContent values is written as it comes.</param>
        public ReportWriter(bool upperCaseStrings)
        {
            _upperCaseStrings = upperCaseStrings;
        }

        /// <summary>
        /// Write neither starts nor ends the document and does not flush or close the writer, so
        /// these stay with the caller.
        /// </summary>
        public void Write(object data, XmlWriter writer)
        {
            var type = data.GetType();
            var root = type.GetCustomAttribute<XmlRootAttribute>();
            // Declarations are written in ascending Order, and those inherited from base classes
            // are included.
            var declarations = type.GetCustomAttributes<XmlNamespaceDeclarationAttribute>(true).OrderBy(d => d.Order).ToList();
            // Without a ("xmlns","xmlns",uri) declaration, the root and every unprefixed element
            // get the empty namespace.
            var defaultNs = declarations.Where(d => d.NsPrefix == "xmlns" && d.NsName == "xmlns").Select(d => d.NsValue).FirstOrDefault() ?? "";
            // ToDictionary throws if two declarations define the same prefix.
            var prefixes = declarations.Where(d => d.NsPrefix == "xmlns" && d.NsName != "xmlns").ToDictionary(d => d.NsName, d => d.NsValue);

            writer.WriteStartElement("", root != null ? root.ElementName : type.Name, defaultNs);
            foreach (var d in declarations)
            {
                // A non-xmlns declaration looks its prefix up in prefixes, which throws
                // KeyNotFoundException unless a matching ("xmlns", prefix, uri) declaration
                // exists. For example, ("xsi","schemaLocation",v) together with ("xmlns","xsi",u)
                // writes xsi:schemaLocation in u.
                if (d.NsPrefix != "xmlns")
                    writer.WriteAttributeString(d.NsPrefix, d.NsName, prefixes[d.NsPrefix], d.NsValue);
                else if (d.NsName == "xmlns")
                    writer.WriteAttributeString("xmlns", d.NsValue);
                else
                    writer.WriteAttributeString("xmlns", d.NsName, XmlnsUri, d.NsValue);
            }
            // The Context gets the same namespace map, so nested elements use the prefixes
            // declared on the root.
            new Context(this, writer, defaultNs, prefixes).WriteContent(data);
            writer.WriteEndElement();
        }

        private class Context : IXmlWriter
        {
            private readonly ReportWriter _owner;
            private readonly XmlWriter _writer;
            private readonly string _defaultNs;
            private readonly IDictionary<string, string> _prefixes;

            public Context(ReportWriter owner, XmlWriter writer, string defaultNs, IDictionary<string, string> prefixes)
            {
                _owner = owner;
                _writer = writer;
                _defaultNs = defaultNs;
                _prefixes = prefixes;
            }

            /// <summary>
            /// Null and empty strings write nothing, which leaves the element empty.
            /// </summary>
            public void WriteValue(string value)
            {
                if (!string.IsNullOrEmpty(value))
                    _writer.WriteString(value);
            }

            public void WriteContent(object data)
            {
                // Custom content is checked before everything else, so such a value is never
                // treated as a scalar or walked by its properties.
                var custom = data as ICustomContent;
                if (custom != null)
                {
                    custom.Write(this);
                    return;
                }
                // Only these types count as scalars; any other value is walked by its properties.
                if (data is string || data.GetType().IsPrimitive || data is Enum || data is decimal)
                {
                    WriteValue(_owner.FormatValue(data));
                    return;
                }
                // The list is built once because both loops read it. Attributes go out first,
                // because an XmlWriter cannot add attributes to an element once its content has
                // begun.
                var values = WrittenProperties(data).ToList();
                foreach (var pv in values.Where(pv => IsAttribute(pv.Key)))
                    _writer.WriteAttributeString(AttributeName(pv.Key), _owner.FormatValue(pv.Value));
                foreach (var pv in values.Where(pv => !IsAttribute(pv.Key)))
                {
                    // A collection writes one element per item, all under the property's element
                    // name, and a single value is wrapped as one item. For example, a list of
                    // three rows gives three sibling elements.
                    var items = pv.Value is IEnumerable && !(pv.Value is string) ? ((IEnumerable)pv.Value).Cast<object>() : new[] { pv.Value };
                    // Null items are dropped, so an empty or all-null collection writes nothing.
                    foreach (var item in items.Where(i => i != null))
                        WriteElement(pv.Key, item);
                }
            }

            private void WriteElement(PropertyInfo property, object value)
            {
                var prefixAttr = property.GetCustomAttribute<XmlNamespacePrefixAttribute>();
                // The prefix must have been declared on the root, or the lookup throws.
                if (prefixAttr != null)
                    _writer.WriteStartElement(prefixAttr.Prefix, ElementName(property), _prefixes[prefixAttr.Prefix]);
                else
                    _writer.WriteStartElement("", ElementName(property), _defaultNs);
                WriteContent(value);
                _writer.WriteEndElement();
            }

            private static IEnumerable<KeyValuePair<PropertyInfo, object>> WrittenProperties(object data)
            {
                var type = data.GetType();
                // Sorting by MetadataToken gives the order in which the properties appear in their
                // type's metadata, and that order fixes the element order in the file.
                foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance).OrderBy(p => p.MetadataToken))
                {
                    // Write-only and indexer properties are skipped, as are properties marked with
                    // either this library's XmlIgnore or System.Xml.Serialization's.
                    if (property.GetGetMethod() == null || property.GetIndexParameters().Length > 0
                        || property.IsDefined(typeof(XmlIgnoreAttribute)) || property.IsDefined(typeof(SysXml.XmlIgnoreAttribute)))
                        continue;
                    // Follows the ShouldSerializeX pattern: a public parameterless method that
                    // returns bool false leaves the property out.
                    var shouldSerialize = type.GetMethod("ShouldSerialize" + property.Name, Type.EmptyTypes);
                    if (shouldSerialize != null && shouldSerialize.ReturnType == typeof(bool) && !(bool)shouldSerialize.Invoke(data, null))
                        continue;
                    var value = property.GetValue(data, null);
                    // Null values produce neither an attribute nor an element.
                    if (value != null)
                        yield return new KeyValuePair<PropertyInfo, object>(property, value);
                }
            }

            private static bool IsAttribute(PropertyInfo property)
            {
                return property.IsDefined(typeof(XmlAttributeAttribute)) || property.IsDefined(typeof(SysXml.XmlAttributeAttribute));
            }

            private static string AttributeName(PropertyInfo property)
            {
                var sysAttr = property.GetCustomAttribute<SysXml.XmlAttributeAttribute>();
                // An empty AttributeName on the System.Xml.Serialization attribute falls back to
                // the property name.
                return sysAttr != null && !string.IsNullOrEmpty(sysAttr.AttributeName) ? sysAttr.AttributeName : property.Name;
            }

            private static string ElementName(PropertyInfo property)
            {
                // This library's XmlElement is checked first, and its name is used as given.
                var own = property.GetCustomAttribute<XmlElementAttribute>();
                if (own != null)
                    return own.ElementName;
                var sysAttr = property.GetCustomAttribute<SysXml.XmlElementAttribute>();
                return sysAttr != null && !string.IsNullOrEmpty(sysAttr.ElementName) ? sysAttr.ElementName : property.Name;
            }
        }

        private string FormatValue(object value)
        {
            var str = value as string;
            if (str != null)
                return _upperCaseStrings ? str.ToUpper() : str;
            // Booleans get the lower-case XML literals instead of the "True" or "False" that
            // Convert.ToString gives.
            if (value is bool)
                return (bool)value ? "true" : "false";
            // The invariant culture keeps a number such as 1234.5 written with a dot, whatever the
            // machine's locale.
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
