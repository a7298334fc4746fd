using System.Xml;
using ReportSerializer.ReportWriting;

namespace ReportSerializer.ReportWriting.ContentWriters
{
    /// <summary>A value that writes the content of its element itself.</summary>
    public interface ICustomContent
    {
        void Write(IXmlWriter xmlWriter);
    }
}

namespace ReportSerializer.ReportReading.ContentReaders
{
    /// <summary>A value that reads the content of its element itself.</summary>
    public interface ICustomRead
    {
        void Read(XmlReader xmlReader);
    }
}
