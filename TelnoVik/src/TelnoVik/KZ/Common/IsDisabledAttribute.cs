/*
 * Attribute marking an element as disabled, read by EnumHelpers.IsDisabled. With no argument the
 * value is false, and so is the value for unmarked members.
 */
using System;

namespace TelnoVik.KZ.Common
{
    [AttributeUsage(AttributeTargets.All)]
    public class IsDisabledAttribute : Attribute
    {
        public IsDisabledAttribute() : this(false)
        {
        }

        public IsDisabledAttribute(bool value)
        {
            IsDisabledValue = value;
        }

        private bool IsDisabledValue { get; set; }

        public bool IsDisabled
        {
            get { return IsDisabledValue; }
        }
    }
}
