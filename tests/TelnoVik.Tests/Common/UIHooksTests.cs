/*
 * Checks the order in which the static UIHooks handlers run and how they detach, and that a
 * DisposableList disposes its items in reverse and then empties.
 */
using System;
using System.Collections.Generic;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Common.Utilities;
using Xunit;

namespace TelnoVik.Tests.Common
{
    public class UIHooksTests
    {
        [Fact]
        public void Handlers_RunNewestFirst_AddLastRunsLast_RemoveDetaches()
        {
            var order = new List<string>();
            UIHooks.UIEventHandler first = e => order.Add("first");
            UIHooks.UIEventHandler second = e => order.Add("second");
            UIHooks.UIEventHandler last = e => order.Add("last");
            UIHooks.Add(first);
            UIHooks.Add(second);
            UIHooks.AddLast(last);
            try
            {
                UIHooks.OnUIEvent(new UIHookEventArgsBase { Message = "m" });
                Assert.Equal(new[] { "second", "first", "last" }, order);
                UIHooks.Remove(second);
                order.Clear();
                UIHooks.OnUIEvent(new UIHookEventArgsBase());
                Assert.Equal(new[] { "first", "last" }, order);
            }
            finally
            {
                // The handlers are static, so all three are removed even if an assert fails, and
                // later tests start without them.
                UIHooks.Remove(first);
                UIHooks.Remove(second);
                UIHooks.Remove(last);
            }
        }

        private class Item : IDisposable
        {
            private readonly string _name;
            private readonly List<string> _log;
            public Item(string name, List<string> log) { _name = name; _log = log; }
            public void Dispose() { _log.Add(_name); }
        }

        [Fact]
        public void DisposableList_DisposesInReverseOrder_SkippingNulls()
        {
            var log = new List<string>();
            // The collection initializer stores a null item. Disposal runs from the end, skips the
            // null and then clears the list.
            var list = new DisposableList { new Item("a", log), null, new Item("b", log) };
            list.Dispose();
            Assert.Equal(new[] { "b", "a" }, log);
            Assert.Empty(list);
        }
    }
}
