/*
 * A list that owns disposable items: Dispose disposes every non-null item, last added first, then
 * empties the list, and the non-generic form fixes the item type to IDisposable.
 */
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Common.Utilities
{
    public class DisposableList<TItem> : List<TItem>, IDisposable
        where TItem : IDisposable
    {
        public void Dispose()
        {
            for(var i = Count - 1; i >= 0; i--)
                if(this[i] != null)
                    this[i].Dispose();
            Clear();
        }
    }

    public class DisposableList : DisposableList<IDisposable>
    {
    }
}
