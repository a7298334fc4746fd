/*
 * Holds one shared list of handlers and passes each raised UI event to every non-null handler in
 * it; Charged reports whether any handler is registered.
 */
#region using

using System.Collections.Generic;

#endregion

namespace TelnoVik.KZ.Common
{
    public static class UIHooks
    {
        public delegate void UIEventHandler(UIHookEventArgsBase e);

        public static void OnUIEvent(UIHookEventArgsBase e)
        {
            // Walking backwards runs the newest Add entry first and AddLast entries last, and a
            // handler that removes itself during the call makes no other handler be skipped.
            for (int i = uiEventHandlers.Count - 1; i >= 0; i--)
            {
                var uiEventHandler = uiEventHandlers[i];
                if (uiEventHandler != null)
                    uiEventHandler(e);
            }
        }

        public static bool Charged()
        {
            return uiEventHandlers.Count > 0;
        }

        public static void Add(UIEventHandler handler)
        {
            uiEventHandlers.Add(handler);
        }

        public static void AddLast(UIEventHandler handler)
        {
            uiEventHandlers.Insert(0, handler);
        }

        public static void Remove(UIEventHandler handler)
        {
            uiEventHandlers.Remove(handler);
        }

        private static List<UIEventHandler> uiEventHandlers = new List<UIEventHandler>();
    }
}
