// Stand-in for the host payroll program's services (personal accounts, enterprise cards,
// references, script objects, options), read from a host data file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using TelnoVik.KZ.Core;
using usefulLib;

namespace KZHost
{
    /// <summary>The employees' personal accounts; one of them is selected at a time.</summary>
    public class HostLSList : ILSList
    {
        public HostLSList(IEnumerable<XElement> employees)
        {
            Accounts = employees.Select(e => (ILSData)new HostLSData(e)).ToList();
        }

        public IList<ILSData> Accounts { get; private set; }
        public int Selected { get; set; }

        public ILSData GetGlobalLSData()
        {
            return Accounts[Selected];
        }
    }

    /// <summary>An employee: attributes Id and Tn, the card's fields as attributes named by KchNum, and accrual rows.</summary>
    public class HostLSData : ILSData, IKch
    {
        private readonly XElement _employee;

        public HostLSData(XElement employee)
        {
            _employee = employee;
        }

        public int Tn
        {
            get { return (int)_employee.Attribute("Tn"); }
        }

        public PersonId Id
        {
            get { return new PersonId((string)_employee.Attribute("Id")); }
        }

        public IKch Kch(int index = 0)
        {
            return this;
        }

        public KchValue GetValue(KchNum field)
        {
            return new KchValue { Value = (string)_employee.Attribute(field.ToString()) ?? "" };
        }

        /// <summary>Rows: Code, IsNach and Sum elements with Month "MM.yyyy" and Value.</summary>
        public IEnumerable<RowNU> RowNUList
        {
            get
            {
                return _employee.Elements("Row").Select(r => new RowNU
                {
                    CodeShortName = (string)r.Attribute("Code"),
                    IsNach = (bool)r.Attribute("IsNach"),
                    SumVect = r.Elements("Sum").Select(s => new SumElem
                    {
                        m = ("01." + (string)s.Attribute("Month")).ToKDate().ToAbsMonth(),
                        Sum = double.Parse((string)s.Attribute("Value"), CultureInfo.InvariantCulture)
                    }).ToList()
                }).ToList();
            }
        }
    }

    /// <summary>An enterprise card: its variables are the element's attributes.</summary>
    public class HostEnterprise : IEnterprise
    {
        private readonly XElement _enterprise;

        public HostEnterprise(XElement enterprise)
        {
            _enterprise = enterprise;
        }

        public string Var(string name)
        {
            return (string)_enterprise.Attribute(name) ?? "";
        }
    }

    /// <summary>The country reference (Country Code Name) and the document types (DocType Code Name).</summary>
    public class HostReferences : IReferences
    {
        private readonly XElement _data;

        public HostReferences(XElement data)
        {
            _data = data;
        }

        public IEnumerable<KeyValuePair<string, string>> GetKchReference(KchNum reference)
        {
            if (reference != KchNum._701OKSM)
                throw new NotSupportedException("Справочник не задан: " + reference);
            return _data.Elements("Country").Select(e => new KeyValuePair<string, string>((string)e.Attribute("Code"), (string)e.Attribute("Name")));
        }

        public IEnumerable<KeyValuePair<int, string>> TypeDocsPF
        {
            get { return _data.Elements("DocType").Select(e => new KeyValuePair<int, string>((int)e.Attribute("Code"), (string)e.Attribute("Name"))); }
        }
    }

    public class HostScriptService : IScriptService
    {
        public T CreateScriptObject<T>()
        {
            if (typeof(T) == typeof(IAdres))
                return (T)(object)new Adres();
            if (typeof(T) == typeof(IParamFuncRW))
                return (T)(object)new ParamFuncRW();
            throw new NotSupportedException("Нет объекта сценария " + typeof(T).Name);
        }
    }

    /// <summary>The current date, the installation folder (the templates') and the options (Option Section Name Value).</summary>
    public class HostOptions : IOptions
    {
        private readonly XElement _data;
        private readonly string _installFolder;

        public HostOptions(XElement data, string installFolder)
        {
            _data = data;
            _installFolder = installFolder;
        }

        public DateTime CurrentDate
        {
            get { return ((string)_data.Attribute("CurrentDate")).ToKDate(); }
        }

        public string UpdatePath(string relativePath)
        {
            return Path.Combine(_installFolder, relativePath.Replace('\\', Path.DirectorySeparatorChar));
        }

        public string Get(string name, string section)
        {
            return _data.Elements("Option")
                .Where(e => (string)e.Attribute("Name") == name && (string)e.Attribute("Section") == section)
                .Select(e => (string)e.Attribute("Value"))
                .FirstOrDefault() ?? "";
        }
    }
}
