// Stand-in for the host payroll program: it builds its services from a host data file and runs a
// report the way the program does, from the report's main manager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.Serialization;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;
using usefulLib;
using XMachineLib;

namespace KZHost
{
    public class Host
    {
        private readonly XElement _data;

        public Host(string hostDataPath, string outputFolder)
        {
            _data = XDocument.Load(hostDataPath).Root;
            LSList = new HostLSList(_data.Elements("Employee"));
            XMachine = new XMachine();
            HostScripts.Register(XMachine, _data);
            Office = new SpreadsheetOffice(outputFolder);
            ManagersCommon = new ManagersCommon
            {
                LSList = LSList,
                EnterpriseList = _data.Elements("Enterprise").ToDictionary(e => (int)e.Attribute("Id"), e => (IEnterprise)new HostEnterprise(e)),
                References = new HostReferences(_data),
                ScriptService = new HostScriptService(),
                XMachine = XMachine,
                Options = new HostOptions(_data, InstallFolder),
                OfficeService = Office
            };
            Table = new PrnTable();
            ReportCommon = new ReportCommon
            {
                MainId = (string)_data.Attribute("MainId"),
                DateBegin = ((string)_data.Attribute("DateBegin")).ToKDate(),
                DateEnd = ((string)_data.Attribute("DateEnd")).ToKDate(),
                Table = Table
            };
        }

        /// <summary>The folder of the host program, its report libraries and their templates.</summary>
        public static string InstallFolder
        {
            get { return Path.GetDirectoryName(typeof(Host).Assembly.Location); }
        }

        public ManagersCommon ManagersCommon { get; private set; }
        public ReportCommon ReportCommon { get; private set; }
        public HostLSList LSList { get; private set; }
        public XMachine XMachine { get; private set; }
        public SpreadsheetOffice Office { get; private set; }
        public PrnTable Table { get; private set; }

        /// <summary>Creates the named report's main manager, as the host creates the COM class, and asks it for its manager.</summary>
        public dynamic CreateManager(string mainManagerName)
        {
            var type = Directory.GetFiles(InstallFolder, "TelnoVik.KZ.Reporting.*.dll")
                .SelectMany(f => Assembly.LoadFrom(f).GetExportedTypes())
                .FirstOrDefault(t => t.Name == mainManagerName);
            if (type == null)
                throw new ArgumentException("Нет отчета " + mainManagerName);
            dynamic mainManager = Activator.CreateInstance(type, ManagersCommon);
            return mainManager.CreateManager(ReportCommon);
        }

        /// <summary>
        /// The persons the user entered or edited for this report (Persons Report="...": serialized
        /// person data, or TableRow elements: rows of the report's table, whose fields are the
        /// persons' fields) go in through AddPerson; without them every employee's account is
        /// selected in turn and AddCurrentPerson asked.
        /// </summary>
        public void FormPersons(string mainManagerName, dynamic manager)
        {
            var entered = _data.Elements("Persons").FirstOrDefault(p => (string)p.Attribute("Report") == mainManagerName);
            if (entered == null)
            {
                for (LSList.Selected = 0; LSList.Selected < LSList.Accounts.Count; LSList.Selected++)
                    manager.AddCurrentPerson();
                return;
            }
            Type personType = ((object)manager).GetType().GetMethod("AddPerson").GetParameters()[0].ParameterType;
            var serializer = new XmlSerializer(personType);
            foreach (var element in entered.Elements())
            {
                if (element.Name != "TableRow")
                {
                    manager.AddPerson((dynamic)serializer.Deserialize(element.CreateReader()));
                    continue;
                }
                var row = Table.AddRow();
                dynamic person = Activator.CreateInstance(personType);
                foreach (var field in element.Attributes())
                {
                    Table.SetField(row, field.Name.LocalName, field.Value);
                    person.Fields[field.Name.LocalName] = field.Value;
                }
                manager.AddPerson(person);
            }
        }

        /// <summary>
        /// Runs the report: persons, report data, the electronic files and the print (with part, the
        /// report data's section of that name alone). Returns the files written.
        /// </summary>
        public List<string> Run(string mainManagerName, string outputFolder, string part = null)
        {
            var manager = CreateManager(mainManagerName);
            FormPersons(mainManagerName, manager);
            object reportData = manager.GenerateReportData();
            Directory.CreateDirectory(outputFolder);
            var files = ((string[])manager.GenerateFuf(outputFolder, "1")).Select(f => Path.Combine(outputFolder, f)).ToList();
            manager.PrintReport(part == null ? null : reportData.GetType().GetProperty(part).GetValue(reportData, null));
            files.AddRange(Office.WrittenFiles);
            return files;
        }
    }
}
