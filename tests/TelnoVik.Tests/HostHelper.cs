using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using KZHost;
using TelnoVik.KZ.Common;

namespace TelnoVik.Tests
{
    /// <summary>
    /// Runs reports through the host stand-in on the example host data, changed where a test needs
    /// it, with the progress windows kept hidden.
    /// </summary>
    public static class HostHelper
    {
        static HostHelper()
        {
            UIHooks.Add(e => e.DontShow = true);
        }

        public static Host Create(string outputFolder, Action<XElement> change = null)
        {
            var data = XDocument.Load(Path.Combine(Host.InstallFolder, "host.xml"));
            if (change != null)
                change(data.Root);
            var path = Path.Combine(outputFolder, "host-test.xml");
            data.Save(path);
            return new Host(path, outputFolder);
        }

        public static string NewFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "telnovik-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static XElement Employee(XElement host, int tn)
        {
            return host.Elements("Employee").Single(e => (int)e.Attribute("Tn") == tn);
        }

        /// <summary>A worksheet of a printed workbook, as the office stand-in wrote it.</summary>
        public static XElement Sheet(string workbookPath, int index)
        {
            return XDocument.Load(workbookPath).Root.Elements(SpreadsheetWorkbook.Ss + "Worksheet").ElementAt(index - 1);
        }

        public static string SheetName(XElement sheet)
        {
            return (string)sheet.Attribute(SpreadsheetWorkbook.Ss + "Name");
        }

        /// <summary>The text of the cell at an A1 address, null when it is empty.</summary>
        public static string Cell(XElement sheet, string a1)
        {
            var cell = SpreadsheetWorksheet.ParseA1(a1);
            var ss = SpreadsheetWorkbook.Ss;
            return sheet.Descendants(ss + "Row").Where(r => (int)r.Attribute(ss + "Index") == cell.Item1)
                .Elements(ss + "Cell").Where(c => (int)c.Attribute(ss + "Index") == cell.Item2)
                .Select(c => c.Value).FirstOrDefault();
        }
    }
}
