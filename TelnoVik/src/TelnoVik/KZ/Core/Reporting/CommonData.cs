/*
 * Holds the plain data a report works with: a person's name in three parts, the titles and period
 * the host passes in, and the host services each report reaches through ManagersCommon. FIO is
 * exposed to COM with late-bound dispatch, and its name parts serialize as XML attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using TelnoVik.KZ.OfficeInterop;
using usefulLib;
using XMachineLib;

namespace TelnoVik.KZ.Core.Reporting
{
    public interface IFIO
    {
        string Surname { get; set; }
        string Name { get; set; }
        string Patronymic { get; set; }
    }

    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class FIO : IFIO
    {
        [XmlAttribute]
        public string Surname { get; set; }
        [XmlAttribute]
        public string Name { get; set; }
        [XmlAttribute]
        public string Patronymic { get; set; }

        /// <summary>"Фамилия Имя Отчество" split on white space; missing parts are "".</summary>
        public static FIO CreateFromString(string fio)
        {
            // A null separator array splits on any white space, and RemoveEmptyEntries drops the
            // gaps, so "  A   B " gives Surname A, Name B and Patronymic "". Words after the third
            // are ignored.
            var parts = (fio ?? "").Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            Func<int, string> part = i => i < parts.Length ? parts[i] : "";
            return new FIO { Surname = part(0), Name = part(1), Patronymic = part(2) };
        }

        public override string ToString()
        {
            // Empty parts are skipped, so no double or trailing spaces appear; a name with only a
            // surname prints just the surname.
            return string.Join(" ", new[] { Surname, Name, Patronymic }.Where(p => !string.IsNullOrEmpty(p)));
        }
    }

    public class ReportParams
    {
        public string Title { get; set; }
        public string SubTitle { get; set; }
    }

    /// <summary>What the host gives a report: its enterprise, period, table and titles.</summary>
    public class ReportCommon
    {
        public string MainId { get; set; }
        public DateTime DateBegin { get; set; }
        public DateTime DateEnd { get; set; }
        public IPrnTable Table { get; set; }
        public ReportParams ReportParams { get; set; }
    }

    /// <summary>The host's services.</summary>
    public class ManagersCommon
    {
        public ILSList LSList { get; set; }
        public IDictionary<int, IEnterprise> EnterpriseList { get; set; }
        public IReferences References { get; set; }
        public IScriptService ScriptService { get; set; }
        public IXMachine XMachine { get; set; }
        public IOptions Options { get; set; }
        public IOfficeService OfficeService { get; set; }
    }
}
