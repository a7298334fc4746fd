/*
 * Reads display metadata from enum members through reflection and converts strings to enum values.
 * Each attribute reader finds the public field named by the value's ToString(), then returns the
 * first matching attribute's value, or a default when the field or attribute is missing.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace TelnoVik.KZ.Common
{
    public static class EnumHelpers
    {
        public static string Description(this Enum val)
        {
            var info = val.GetType().GetField(val.ToString());
            // GetField returns null when ToString() gives no member name, for example for an
            // undefined numeric value or a combination of flags. The empty default is then
            // returned.
            if (info != null)
            {
                var attributes = (DescriptionAttribute[])info.GetCustomAttributes(typeof(DescriptionAttribute), false);

                // Inherited attributes are not searched, and only the first attribute found is
                // used.
                if (attributes.Length > 0)
                    return attributes[0].Description;
            }
            return string.Empty;
        }

        public static string Comment(this Enum val)
        {
            var info = val.GetType().GetField(val.ToString());
            if (info != null)
            {
                var attributes = (CommentAttribute[])info.GetCustomAttributes(typeof(CommentAttribute), false);

                if (attributes.Length > 0)
                    return attributes[0].Comment;
            }
            return string.Empty;
        }

        public static string ToolTip(this Enum val)
        {
            var info = val.GetType().GetField(val.ToString());
            if (info != null)
            {
                var attributes = (ToolTipAttribute[])info.GetCustomAttributes(typeof(ToolTipAttribute), false);

                if (attributes.Length > 0)
                    return attributes[0].ToolTip;
            }
            return string.Empty;
        }

        public static bool IsDisabled(this Enum val)
        {
            var info = val.GetType().GetField(val.ToString());
            if (info != null)
            {
                var attributes = (IsDisabledAttribute[])info.GetCustomAttributes(typeof(IsDisabledAttribute), false);

                if (attributes.Length > 0)
                    return attributes[0].IsDisabled;
            }
            return false;
        }

        public static T ToEnum<T>(this string valStr) where T : struct
        {
            // Enum.Parse throws on text that matches no member. Use the overload with a default to
            // avoid exceptions.
            return (T)System.Enum.Parse(typeof(T), valStr);
        }

        public static T ToEnum<T>(this string valStr, T defaulValue) where T : struct
        {
            T res;
            // Enum.TryParse also accepts numeric text, so "7" parses even when no member has the
            // value 7.
            return (System.Enum.TryParse(valStr, out res)) ? res : defaulValue;
        }
    }
}
