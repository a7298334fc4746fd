/*
 * Attribute holding free text on any code element, which EnumHelpers.Comment reads from enum
 * members. A null or empty value reads back as the empty default.
 */
using System;

namespace TelnoVik.KZ.Common
{
    [AttributeUsage(AttributeTargets.All)]
    public class CommentAttribute : Attribute
    {
        private static readonly string CommentDefaultValue = string.Empty;

        public CommentAttribute() : this(string.Empty)
        {
        }

        public CommentAttribute(string comment)
        {
            CommentValue = comment;
        }

        private string CommentValue { get; set; }

        public string Comment
        {
            get
            {
                // A null passed to the constructor is stored as it is but read back as
                // string.Empty.
                if (!string.IsNullOrEmpty(CommentValue))
                    return CommentValue;
                return CommentDefaultValue;
            }
        }
    }
}
