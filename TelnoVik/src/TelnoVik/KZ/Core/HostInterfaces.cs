using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Core
{
    /// <summary>The host's list of personal accounts.</summary>
    public interface ILSList
    {
        /// <summary>The personal account selected in the host.</summary>
        ILSData GetGlobalLSData();
    }

    /// <summary>One personal account: the employee's card and accrual rows.</summary>
    public interface ILSData
    {
        int Tn { get; }
        PersonId Id { get; }
        IKch Kch(int index = 0);
        IEnumerable<RowNU> RowNUList { get; }
    }

    /// <summary>An employee card.</summary>
    public interface IKch
    {
        KchValue GetValue(KchNum field);
    }

    /// <summary>An enterprise card.</summary>
    public interface IEnterprise
    {
        /// <summary>The card's variable, "" when unset.</summary>
        string Var(string name);
    }

    public interface IReferences
    {
        IEnumerable<KeyValuePair<string, string>> GetKchReference(KchNum reference);
        IEnumerable<KeyValuePair<int, string>> TypeDocsPF { get; }
    }

    /// <summary>Creates the host's script objects (address parser, text splitter).</summary>
    public interface IScriptService
    {
        T CreateScriptObject<T>();
    }

    public interface IOptions
    {
        DateTime CurrentDate { get; }
        /// <summary>The full path of a file of the host's installation.</summary>
        string UpdatePath(string relativePath);
        string Get(string name, string section);
    }

    public class KchValue
    {
        public string Value { get; set; }
    }

    /// <summary>An accrual (IsNach) or deduction row of a personal account.</summary>
    public class RowNU
    {
        public string CodeShortName { get; set; }
        public bool IsNach { get; set; }
        public List<SumElem> SumVect { get; set; }
    }

    /// <summary>A row's sum for the absolute month m (year * 12 + month - 1).</summary>
    public class SumElem
    {
        public int m { get; set; }
        public double Sum { get; set; }
    }
}
