/*
 * Checks that SerializableDictionary survives a round trip through GenericSerializer and a plain
 * XmlSerializer for simple, date and complex values. It also checks that files are written in
 * windows-1251 and that the after-deserialize hook runs on every read path. The helper types are
 * public because XmlSerializer only handles public types.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using TelnoVik.KZ.Common.XmlSerialization;
using Xunit;

namespace TelnoVik.Tests.Common
{
    public class Holder
    {
        public SerializableDictionary<string, int> Counts { get; set; }
        public SerializableDictionary<int, double> Rates { get; set; }
        public SerializableDictionary<string, DateTime> Dates { get; set; }
        public SerializableDictionary<string, Point> Points { get; set; }
    }

    public class Point
    {
        [XmlAttribute] public int X { get; set; }
        [XmlAttribute] public int Y { get; set; }
    }

    /// <summary>
    /// Processed is excluded from the XML, so only ProcessAfterDeserialize can make it true after a
    /// read.
    /// </summary>
    public class Card : IRequreAfterDeserializeProcessing
    {
        [XmlAttribute] public string Name { get; set; }
        [XmlIgnore] public bool Processed { get; set; }

        public void ProcessAfterDeserialize()
        {
            Processed = true;
        }
    }

    public class XmlSerializationTests
    {
        [Fact]
        public void SerializableDictionary_RoundTripsAttributeAndElementForms()
        {
            var holder = new Holder
            {
                Counts = new SerializableDictionary<string, int> { { "a", 1 }, { "б", 2 } },
                Rates = new SerializableDictionary<int, double> { { 3, 1.5 } },
                Dates = new SerializableDictionary<string, DateTime>
                {
                    { "d", new DateTime(2019, 4, 15, 10, 30, 0) },
                    { "ms", new DateTime(2019, 4, 15, 10, 30, 0, 250, DateTimeKind.Utc) },
                },
                Points = new SerializableDictionary<string, Point> { { "p", new Point { X = 1, Y = 2 } } },
            };

            // A simple key and value are written as attributes of an item element, while a complex
            // value such as Point is written as a nested value element.
            var xml = GenericSerializer<Holder>.Serialize(holder);
            Assert.Contains("<item key=\"a\" value=\"1\" />", xml);
            Assert.Contains("<item key=\"3\" value=\"1.5\" />", xml);
            Assert.Contains("<value>", xml);

            var back = GenericSerializer<Holder>.Deserialize(xml);
            Assert.Equal(2, back.Counts["б"]);
            Assert.Equal(1.5, back.Rates[3]);
            // The DateTime with unspecified kind comes back equal, and the UTC one keeps its 250
            // milliseconds and its kind.
            Assert.Equal(new DateTime(2019, 4, 15, 10, 30, 0), back.Dates["d"]);
            Assert.Equal(2, back.Points["p"].Y);
            Assert.Equal(250, back.Dates["ms"].Millisecond);
            Assert.Equal(DateTimeKind.Utc, back.Dates["ms"].Kind);

            // A reader that reports the indentation between the items reads the same dictionaries.
            using (var reader = XmlReader.Create(new StringReader(xml)))
                back = (Holder)new XmlSerializer(typeof(Holder)).Deserialize(reader);
            Assert.Equal(2, back.Counts["б"]);
            Assert.Equal(1.5, back.Rates[3]);
        }

        [Fact]
        public void GenericSerializer_WritesAndReadsWindows1251Files_AndRunsTheHook()
        {
            // GetTempFileName creates an empty file, which WriteFile overwrites and the finally
            // block deletes.
            var file = Path.GetTempFileName();
            try
            {
                GenericSerializer<Card>.WriteFile(new Card { Name = "Иванов" }, file);
                var bytes = File.ReadAllBytes(file);
                // The encoding name can be read in ASCII from the XML declaration, and the
                // Cyrillic name decodes correctly only as single-byte code page 1251.
                Assert.Contains("windows-1251", Encoding.ASCII.GetString(bytes));
                Assert.Contains("Иванов", Encoding.GetEncoding(1251).GetString(bytes));

                var card = GenericSerializer<Card>.ReadFile(file);
                Assert.Equal("Иванов", card.Name);
                // Both ReadFile and Deserialize call the hook.
                Assert.True(card.Processed);
                Assert.True(GenericSerializer<Card>.Deserialize(GenericSerializer<Card>.Serialize(card)).Processed);
            }
            finally
            {
                File.Delete(file);
            }
            // A null path throws ArgumentNullException rather than returning null.
            Assert.Throws<ArgumentNullException>(() => GenericSerializer<Card>.ReadFile(null));
        }
    }
}
