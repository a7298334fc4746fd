/*
 * Exposes .NET lists and dictionaries to COM scripts through late-bound interfaces typed with
 * object. ListS and DictionaryS inherit the generic collections and implement IListS and
 * IDictionaryS explicitly. Each explicit member casts its object arguments to the element, key or
 * value type and then calls the inherited member. Count needs no explicit member because the
 * inherited Count property serves the interface. StrDictionaryS fixes both types to string and
 * makes IDictionaryS its default COM interface.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using TelnoVik.KZ.Common.XmlSerialization;

namespace TelnoVik.KZ.Core.Utilities
{
    /// <summary>The list as the host's scripts see it.</summary>
    [ComVisible(true)]
    public interface IListS
    {
        int Count { get; }
        object Item(int index);
        void Add(object item);
    }

    /// <summary>The dictionary as the host's scripts see it.</summary>
    [ComVisible(true)]
    public interface IDictionaryS
    {
        int Count { get; }
        object Item(object key);
        void Add(object key, object value);
        bool ContainsKey(object key);
    }

    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    public class ListS<T> : List<T>, IListS
    {
        object IListS.Item(int index)
        {
            return this[index];
        }

        void IListS.Add(object item)
        {
            // An item that is not a T makes the cast throw before Add runs, so the list is left
            // unchanged.
            Add((T)item);
        }
    }

    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    public class DictionaryS<TKey, TValue> : SerializableDictionary<TKey, TValue>, IDictionaryS
    {
        object IDictionaryS.Item(object key)
        {
            return this[(TKey)key];
        }

        void IDictionaryS.Add(object key, object value)
        {
            Add((TKey)key, (TValue)value);
        }

        bool IDictionaryS.ContainsKey(object key)
        {
            return ContainsKey((TKey)key);
        }
    }

    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IDictionaryS))]
    public class StrDictionaryS : DictionaryS<string, string>
    {
    }
}
