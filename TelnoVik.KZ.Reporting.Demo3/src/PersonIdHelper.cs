/*
 * Adds a string extension that wraps the text in a new PersonId.
 */
namespace TelnoVik.KZ.Reporting.Demo3
{
    using TelnoVik.KZ.Core;

    public static class PersonIdHelper
    {
        #region Public Methods and Operators

        public static PersonId ToPersonId(this string s)
        {
            return new PersonId(s);
        }

        #endregion
    }
}
