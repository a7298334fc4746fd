using System;

namespace ReportSerializer.Attributes
{
    /// <summary>Name of the root element of a report file.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class XmlRootAttribute : Attribute
    {
        public XmlRootAttribute(string elementName)
        {
            ElementName = elementName;
        }

        public string ElementName { get; private set; }
    }

    /// <summary>Element name of a property (the property name is used without it).</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class XmlElementAttribute : Attribute
    {
        public XmlElementAttribute(string elementName)
        {
            ElementName = elementName;
        }

        public string ElementName { get; private set; }
    }

    /// <summary>The property is written as an attribute named like the property.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class XmlAttributeAttribute : Attribute
    {
    }

    /// <summary>The property is not written.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class XmlIgnoreAttribute : Attribute
    {
    }

    /// <summary>The element is written in the namespace that the root declares for this prefix.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class XmlNamespacePrefixAttribute : Attribute
    {
        public XmlNamespacePrefixAttribute(string prefix)
        {
            Prefix = prefix;
        }

        public string Prefix { get; private set; }
    }

    /// <summary>
    /// An attribute written on the root element, in Order: ("xmlns", "xmlns", uri) is the default
    /// namespace, ("xmlns", p, uri) declares the prefix p, any other (p, name, value) writes the
    /// attribute p:name in the namespace declared for p.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class XmlNamespaceDeclarationAttribute : Attribute
    {
        public XmlNamespaceDeclarationAttribute(string nsPrefix, string nsName, string nsValue, int order)
        {
            NsPrefix = nsPrefix;
            NsName = nsName;
            NsValue = nsValue;
            Order = order;
        }

        public string NsPrefix { get; private set; }
        public string NsName { get; private set; }
        public string NsValue { get; private set; }
        public int Order { get; private set; }
    }
}
