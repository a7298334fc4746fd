/*
 * Attribute holding tooltip text for any element, read by EnumHelpers.ToolTip. A null or empty
 * value passed in reads back as string.Empty.
 */
using System;

namespace TelnoVik.KZ.Common
{
    [AttributeUsage(AttributeTargets.All)]
    public class ToolTipAttribute : Attribute
    {
        private static readonly string ToolTipDefaultValue = string.Empty;

        public ToolTipAttribute() : this(string.Empty)
        {
        }

        public ToolTipAttribute(string tooltip)
        {
            ToolTipValue = tooltip;
        }

        private string ToolTipValue { get; set; }

        public string ToolTip
        {
            get
            {
                // The getter, not the constructor, turns a null into the empty default, so ToolTip
                // never returns null.
                if (!string.IsNullOrEmpty(ToolTipValue))
                    return ToolTipValue;
                return ToolTipDefaultValue;
            }
        }
    }
}
