/*
 * Lets XmlSerializer write and read a Dictionary as a run of item elements inside a wrapper
 * element that the caller writes. For the key and for the value it decides once, on first use,
 * whether the type is string, DateTime, double, float or one of the listed integer types. Those
 * types go in a key or value attribute on item through cached converter delegates. All other types
 * go in a key or value child element, filled by a cached XmlSerializer for that type. ReadXml
 * expects exactly the layout WriteXml produces: attributes first, then the key element before the
 * value element.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

#endregion

namespace TelnoVik.KZ.Common.XmlSerialization
{
    /// <summary>
    /// Класс словаря, который можно сериализовать XML-сериализатором
    /// </summary>
    /// <typeparam name="TKey">Тип ключа элемента словаря</typeparam>
    /// <typeparam name="TValue">Тип значения элемента словаря</typeparam>
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
    {
        #region Private fields

        /// <summary>
        /// Null until KeyIsAttr or ValueIsAttr first runs CalcIsAttr; afterwards it holds the
        /// decision, so the type checks run only once per instance.
        /// </summary>
        private bool? _keyIsAttr;
        private bool? _valueIsAttr;

        private XmlSerializer _keySerializer;
        private XmlSerializer _valueSerializer;

        /// <summary>
        /// Filled by the same CalcIsAttr call that sets the matching flag, so KeyIsAttr or
        /// ValueIsAttr must be read before these delegates are called.
        /// </summary>
        private Func<TKey, string> _keyToAttrStr;
        private Func<string, TKey> _keyFromAttrStr;

        private Func<TValue, string> _valueToAttrStr;
        private Func<string, TValue> _valueFromAttrStr;

        #endregion

        #region Private properties

        private bool KeyIsAttr
        {
            get
            {
                // The assignment inside ?? runs CalcIsAttr only while the flag is null, and it
                // stores the two converters as a side effect.
                return (bool)(this._keyIsAttr ?? (this._keyIsAttr = this.CalcIsAttr(out this._keyToAttrStr, out this._keyFromAttrStr)));
            }
        }

        private bool ValueIsAttr
        {
            get
            {
                return (bool)(this._valueIsAttr ?? (this._valueIsAttr = this.CalcIsAttr(out this._valueToAttrStr, out this._valueFromAttrStr)));
            }
        }

        private XmlSerializer KeySerializer
        {
            get
            {
                // Built on first use only, so a key type that goes in attributes never creates a
                // serializer.
                return this._keySerializer ?? (this._keySerializer = this.CreateSerializer<TKey>());
            }
        }

        private XmlSerializer ValueSerializer
        {
            get
            {
                return this._valueSerializer ?? (this._valueSerializer = this.CreateSerializer<TValue>());
            }
        }

        #endregion

        #region Constructors

        public SerializableDictionary()
        {
        }

        public SerializableDictionary(IEqualityComparer<TKey> comparer)
            : base(comparer)
        {
        }

        public SerializableDictionary(IDictionary<TKey, TValue> dictionary, IEqualityComparer<TKey> comparer = null)
            : base(dictionary, comparer)
        {
        }

        #endregion


        #region IXmlSerializable members

        /// <summary>
        /// Метод для реализации интерфейса <see cref="IXmlSerializable"/>.
        /// Схема не будет использована.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Метод для реализации интерфейса <see cref="IXmlSerializable"/>.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            // Captured before Read(), because Read moves past the wrapper start tag; an empty
            // wrapper such as <dict/> has no end tag and holds no items.
            var wasEmpty = reader.IsEmptyElement;
            reader.Read();

            if (wasEmpty)
                return;
            reader.MoveToContent();

            // MoveToContent skips whitespace and comments, so the loop ends at the wrapper end
            // tag; entries are added to whatever the dictionary already holds.
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                TKey key = default(TKey);
                TValue value = default(TValue);

                // Attributes sit on the item start tag and must be read before ReadStartElement
                // moves past it, and evaluating KeyIsAttr here also fills _keyFromAttrStr. A
                // missing attribute gives null, which the string converter keeps and the number
                // parsers reject.
                if (this.KeyIsAttr)
                    key = this.ReadAsAttr(reader, "key", this._keyFromAttrStr);
                if (this.ValueIsAttr)
                    value = this.ReadAsAttr(reader, "value", this._valueFromAttrStr);

                // When both key and value are attributes, the item is written as <item key="a"
                // value="1" />, which has no end tag to read.
                var itemWasEmpty = reader.IsEmptyElement;
                reader.ReadStartElement("item");

                // The key element is read before the value element, matching the order in which
                // WriteXml writes them.
                if (!this.KeyIsAttr)
                    key = this.ReadAsElem<TKey>(reader, "key", this.KeySerializer);
                if (!this.ValueIsAttr)
                    value = this.ReadAsElem<TValue>(reader, "value", this.ValueSerializer);

                // Dictionary.Add throws on a repeated key, and on a null key such as one from a
                // missing string key attribute.
                this.Add(key, value);
                if (!itemWasEmpty)
                    reader.ReadEndElement();

                reader.MoveToContent();
            }
            // Consumes the wrapper end tag, so the caller's reader is left just after this
            // dictionary.
            reader.ReadEndElement();
        }

        /// <summary>
        /// Метод для реализации интерфейса <see cref="IXmlSerializable"/>.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // Writes only the item elements; the wrapper element around them comes from the caller
            // of WriteXml.
            foreach (var key in this.Keys)
            {
                var value = this[key];

                writer.WriteStartElement("item");

                // Both attributes are written before any child element, because XmlWriter accepts
                // attributes only before an element's content.
                if (this.KeyIsAttr)
                    this.WriteAsAttr(writer, "key", key, this._keyToAttrStr);
                if (this.ValueIsAttr)
                    this.WriteAsAttr(writer, "value", value, this._valueToAttrStr);

                if (!this.KeyIsAttr)
                    this.WriteAsElem(writer, "key", key, this.KeySerializer);
                if (!this.ValueIsAttr)
                    this.WriteAsElem(writer, "value", value, this.ValueSerializer);

                writer.WriteEndElement();
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Returns true with working converters for the listed types; the casts go through object
        /// because T is known only at run time to equal the checked type. Other types, including
        /// nullable forms such as int? and enums, get false and throwing converters. ReadXml and
        /// WriteXml never call those converters, because false sends them to the element path.
        /// </summary>
        private bool CalcIsAttr<T>(out Func<T, string> toAttrStr, out Func<string, T> fromAttrStr)
        {
            var type = typeof(T);

            if (type == typeof(string))
            {
                // A null string is written as an empty attribute, so it is read back as "" and not
                // as null.
                toAttrStr = val => (string)(object)val ?? "";
                fromAttrStr = valStr => (T)(object)valStr;
                return true;
            }

            if (type == typeof(DateTime))
            {
                // The round-trip format keeps fractions of a second and DateTimeKind.
                toAttrStr = val => ((DateTime)(object)val).ToString("o", CultureInfo.InvariantCulture);
                fromAttrStr = valStr => (T)(object)DateTime.Parse(valStr, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                return true;
            }

            // Invariant culture keeps the decimal separator fixed, so 1.5 is written as "1.5" on
            // any machine.
            if (type == typeof(double))
            {
                toAttrStr = val => ((double)(object)val).ToString(CultureInfo.InvariantCulture);
                fromAttrStr = valStr => (T)(object)double.Parse(valStr, CultureInfo.InvariantCulture);
                return true;
            }

            if (type == typeof(float))
            {
                toAttrStr = val => ((float)(object)val).ToString(CultureInfo.InvariantCulture);
                fromAttrStr = valStr => (T)(object)float.Parse(valStr, CultureInfo.InvariantCulture);
                return true;
            }

            if (type == typeof(long))
            {
                toAttrStr = val => ((long)(object)val).ToString();
                fromAttrStr = valStr => (T)(object)long.Parse(valStr);
                return true;
            }

            if (type == typeof(ulong))
            {
                toAttrStr = val => ((ulong)(object)val).ToString();
                fromAttrStr = valStr => (T)(object)ulong.Parse(valStr);
                return true;
            }

            if (type == typeof(int))
            {
                toAttrStr = val => ((int)(object)val).ToString();
                fromAttrStr = valStr => (T)(object)int.Parse(valStr);
                return true;
            }

            if (type == typeof(uint))
            {
                toAttrStr = val => ((uint)(object)val).ToString();
                fromAttrStr = valStr => (T)(object)uint.Parse(valStr);
                return true;
            }

            if (type == typeof(short))
            {
                toAttrStr = val => ((short)(object)val).ToString();
                fromAttrStr = valStr => (T)(object)short.Parse(valStr);
                return true;
            }

            if (type == typeof(ushort))
            {
                toAttrStr = val => ((ushort)(object)val).ToString();
                fromAttrStr = valStr => (T)(object)ushort.Parse(valStr);
                return true;
            }

            if (type == typeof(byte))
            {
                toAttrStr = val => ((byte)(object)val).ToString();
                fromAttrStr = valStr => (T)(object)byte.Parse(valStr);
                return true;
            }

            toAttrStr = val => { throw new NotImplementedException("Невозможно сериализовать значение типа " + type.FullName); };
            fromAttrStr = valStr => { throw new NotImplementedException("Невозможно десериализовать значение типа " + type.FullName); };
            return false;
        }

        private XmlSerializer CreateSerializer<T>()
        {
            return new XmlSerializer(typeof(T));
        }

        /// <summary>
        /// The single empty prefix and namespace keep XmlSerializer from adding xmlns:xsi and
        /// xmlns:xsd declarations to each serialized key or value.
        /// </summary>
        private static readonly XmlSerializerNamespaces Namespaces = new XmlSerializerNamespaces(
            new[] { new XmlQualifiedName("", "") });

        private void WriteAsAttr<T>(XmlWriter writer, string name, T val, Func<T, string> valToAttrStr)
        {
            var valStr = valToAttrStr(val);
            writer.WriteAttributeString(name, valStr);
        }

        private T ReadAsAttr<T>(XmlReader reader, string name, Func<string, T> valFromAttrStr)
        {
            var valStr = reader.GetAttribute(name);
            return valFromAttrStr(valStr);
        }

        private void WriteAsElem<T>(XmlWriter writer, string name, T val, XmlSerializer serializer)
        {
            // For a type not listed in CalcIsAttr, the output is a named element that wraps the
            // element the serializer writes for that type.
            writer.WriteStartElement(name);
            serializer.Serialize(writer, val, Namespaces);
            writer.WriteEndElement();
        }

        private T ReadAsElem<T>(XmlReader reader, string name, XmlSerializer serializer)
        {
            reader.ReadStartElement(name);
            var val = (T)serializer.Deserialize(reader);
            reader.ReadEndElement();
            return val;
        }

        #endregion
    }
}
