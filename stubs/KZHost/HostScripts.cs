// Stand-in for the host payroll program's script modules: the functions the reports call through
// the script machine. The host's scripts reach the reports' objects late bound, as these do.
using System.Collections;
using System.Xml.Linq;
using TelnoVik.KZ.Core.Utilities;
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
