// Stand-in for the host payroll program's script modules: the functions the reports call through
// the script machine. The host's scripts reach the reports' objects late bound, as these do.
using System.Collections;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using TelnoVik.KZ.Core.Utilities;
using TelnoVik.KZ.Reporting.Fss4;
using XMachineLib;

namespace KZHost
{
    public static class HostScripts
    {
        public static void Register(XMachine machine, XElement hostData)
        {
            // forms\demo3: moves code sums between a person's collections and the report's.
            machine.Register(@"forms\demo3", "Demo3New_SumList", args => SumList((IListS)args[0]));
            machine.Register(@"forms\demo3", "Demo3New_SumDict", args => SumDict((IDictionaryS)args[0]));
            machine.Register(@"forms\demo3", "Demo3New_ListToDict", args => ListToDict(args[0], (IDictionaryS)args[1]));
            machine.Register(@"forms\demo3", "Demo3New_DictToList", args => DictToList(args[0], (IListS)args[1]));
            // forms\fss4_new: fills the 4-ФСС sections, here from the host data's Fss4 element.
            machine.Register(@"forms\fss4_new", "Fss4FillReportData", args => Fss4FillReportData(hostData, (Fss4ReportData)args[1]));
        }

        /// <summary>
        /// Puts the payroll's sections into the report data, in the report's quarter, and the
        /// title the user filled in, in the report's year and quarter.
        /// </summary>
        private static object Fss4FillReportData(XElement hostData, Fss4ReportData data)
        {
            var source = (Fss4ReportData)new XmlSerializer(typeof(Fss4ReportData)).Deserialize(hostData.Element("Fss4").Elements().Single().CreateReader());
            source.Title.Year = data.Title.Year;
            source.Title.Quarter = data.Title.Quarter;
            data.Title = source.Title;
            data.Basis = source.Basis;
            data.HostOrgTable = source.HostOrgTable;
            data.TaxCalculation = source.TaxCalculation;
            data.Costs = source.Costs;
            data.Injured = source.Injured;
            data.AttestRm = source.AttestRm;
            data.Ske = source.Ske;
            data.DopOtchet = source.DopOtchet;
            data.Basis.IsFirstQuarter = data.IsFirstQuarter;
            if (data.HostOrgTable != null)
                data.HostOrgTable.IsFirstQuarter = data.IsFirstQuarter;
            if (data.TaxCalculation != null)
                data.TaxCalculation.IsFirstQuarter = data.IsFirstQuarter;
            if (data.Ske != null)
                data.Ske.IsFirstQuarter = data.IsFirstQuarter;
            return null;
        }

        /// <summary>The total of a list of code sums.</summary>
        private static object SumList(IListS list)
        {
            double total = 0;
            for (var i = 0; i < list.Count; i++)
                total += ((dynamic)list.Item(i)).Sum;
            return total;
        }

        /// <summary>The total of a dictionary of code sums.</summary>
        private static object SumDict(IDictionaryS dict)
        {
            double total = 0;
            foreach (dynamic pair in (IEnumerable)dict)
                total += pair.Value;
            return total;
        }

        /// <summary>Adds the person's list of code sums to the dictionary, keyed "Tn/code".</summary>
        private static object ListToDict(dynamic person, IDictionaryS dict)
        {
            IListS codeSums = person.CodeSums;
            for (var i = 0; i < codeSums.Count; i++)
            {
                dynamic codeSum = codeSums.Item(i);
                dict.Add(person.Tn + "/" + codeSum.Code, codeSum.Sum);
            }
            return dict.Count;
        }

        /// <summary>Adds the person's dictionary of code sums to the list, as new code sums of the person.</summary>
        private static object DictToList(dynamic person, IListS list)
        {
            foreach (dynamic pair in (IEnumerable)person.CodeSumsMap)
                list.Add(person.NewCodeSum(pair.Key, pair.Value));
            return list.Count;
        }
    }
}
