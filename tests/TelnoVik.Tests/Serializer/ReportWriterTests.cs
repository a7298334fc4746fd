/*
 * Declares small annotated sample types and writes them through the report serializer into a
 * string, then compares the exact XML. KZReportSerializer.ReportWriter() is expected to upper-case
 * string values. new ReportWriter(false) keeps them as given. The samples show namespace
 * declarations ordered by their number, prefixed elements, nulls and XmlIgnore members left out,
 * ShouldSerialize methods, the standard XmlAttribute, and custom content.
 */
using System.IO;
using System.Text;
using System.Xml;
using ReportSerializer.Attributes;
using ReportSerializer.ReportWriting;
using ReportSerializer.ReportWriting.ContentWriters;
using TelnoVik.KZ.Core.Reporting;
using Xunit;

namespace TelnoVik.Tests.Serializer
{
    /// <summary>
    /// The expected output lists the declarations by their last argument (10, 11, 12, 13), not in
    /// attribute order. The pair ("xmlns", "xmlns") declares the default namespace.
    /// </summary>
    [XmlRoot("ROOT")]
    [XmlNamespaceDeclaration("xmlns", "xsd", "http://www.w3.org/2001/XMLSchema-instance", 11)]
    [XmlNamespaceDeclaration("xmlns", "xmlns", "urn:default", 10)]
    [XmlNamespaceDeclaration("xsd", "schemaLocation", "urn:default s.xsd", 13)]
    [XmlNamespaceDeclaration("xmlns", "УТ", "urn:ut", 12)]
    public class SampleRoot
    {
        public SampleHead HEAD { get; set; }

        /// <summary>
        /// The УТ prefix puts this element into urn:ut, as checked after parsing.
        /// </summary>
        [XmlNamespacePrefix("УТ")]
        public string Имя { get; set; }

        [XmlElement("ITEM")]
        public SampleItem[] Items { get; set; }

        /// <summary>
        /// RawText writes its own content through ICustomContent, and its text is not upper-cased.
        /// </summary>
        public RawText Raw { get; set; }

        [XmlIgnore]
        public string Hidden { get; set; }
    }

    public class SampleHead
    {
        public string Name { get; set; }

        [XmlAttribute]
        public double SUM { get; set; }

        /// <summary>
        /// When COUNT is 0 this returns false and the COUNT attribute is omitted. With COUNT 3 it
        /// is written.
        /// </summary>
        public bool ShouldSerializeCOUNT()
        {
            return COUNT != 0;
        }

        [XmlAttribute]
        public int COUNT { get; set; }

        /// <summary>
        /// The standard System.Xml.Serialization attribute is honoured too and renames the
        /// attribute to KIND.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("KIND")]
        public string Kind { get; set; }
    }

    public class SampleItem
    {
        [XmlAttribute]
        public string CODE { get; set; }
    }

    public class RawText : ICustomContent
    {
        public string Text { get; set; }

        public void Write(IXmlWriter xmlWriter)
        {
            xmlWriter.WriteValue(Text);
        }
    }

    public class ReportWriterTests
    {
        /// <summary>
        /// OmitXmlDeclaration makes the string start at the root. Disposing the writer flushes it
        /// into sb before ToString is read.
        /// </summary>
        private static string Write(object data)
        {
            var sb = new StringBuilder();
            using (var writer = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true }))
                KZReportSerializer.ReportWriter().Write(data, writer);
            return sb.ToString();
        }

        [Fact]
        public void WritesTheReportAsTheReportsCallIt()
        {
            // The null array item is skipped, and Hidden is left out because of XmlIgnore.
            // Attribute values and element text come out upper-case, while SUM is written as 1.5.
            var xml = Write(new SampleRoot
            {
                HEAD = new SampleHead { Name = "ооо ромашка", SUM = 1.5, Kind = "a" },
                Имя = "иван",
                Items = new[] { new SampleItem { CODE = "x1" }, null, new SampleItem { CODE = "x2" } },
                Raw = new RawText { Text = "mixed Case" },
                Hidden = "hidden",
            });

            Assert.Equal(
                "<ROOT xmlns=\"urn:default\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:УТ=\"urn:ut\" xsd:schemaLocation=\"urn:default s.xsd\">" +
                "<HEAD SUM=\"1.5\" KIND=\"A\"><Name>ООО РОМАШКА</Name></HEAD>" +
                "<УТ:Имя>ИВАН</УТ:Имя>" +
                "<ITEM CODE=\"X1\" /><ITEM CODE=\"X2\" />" +
                "<Raw>mixed Case</Raw>" +
                "</ROOT>", xml);

            var doc = new XmlDocument();
            doc.LoadXml(xml);
            Assert.Equal("urn:ut", doc.DocumentElement.ChildNodes[1].NamespaceURI);
            // HEAD has no prefix, so it falls into the declared default namespace.
            Assert.Equal("urn:default", doc.DocumentElement.ChildNodes[0].NamespaceURI);
        }

        [Fact]
        public void ShouldSerializeTrue_WritesTheValue_AndAWriterWithoutUpperCaseKeepsStrings()
        {
            var sb = new StringBuilder();
            using (var writer = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true }))
                new ReportWriter(false).Write(new SampleHead { COUNT = 3, Name = "abc" }, writer);
            Assert.Equal("<SampleHead SUM=\"0\" COUNT=\"3\"><Name>abc</Name></SampleHead>", sb.ToString());
        }

        [Fact]
        public void AnEmptyStringValue_IsWrittenAsAnEmptyElement()
        {
            // An empty string is not skipped like null; it becomes a self-closing element.
            Assert.Equal("<SampleHead SUM=\"0\"><Name /></SampleHead>", Write(new SampleHead { Name = "" }));
        }
    }
}
