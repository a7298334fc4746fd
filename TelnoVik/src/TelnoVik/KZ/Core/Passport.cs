/*
 * Parses the card's semicolon-separated document string into typed fields each time StringValue is
 * set.
 */
using System;
using TelnoVik.KZ.Common;

namespace TelnoVik.KZ.Core
{
    /// <summary>
    /// An identity document as the card keeps it: "code;series;number;issue date;issued by;division
    /// code;valid until", dates as "dd.MM.yyyy", missing trailing parts empty.
    /// </summary>
    public class Passport
    {
        private string _stringValue;

        public Passport(IReferences references)
        {
        }

        public string StringValue
        {
            get { return _stringValue; }
            set
            {
                // The raw string is kept as given, so the getter returns it unchanged and does not
                // rebuild it from the fields.
                _stringValue = value;
                // Null becomes a single empty part, so every field takes its empty value.
                var parts = (value ?? "").Split(';');
                // Each part is trimmed, and missing trailing parts read as "".
                Func<int, string> part = i => i < parts.Length ? parts[i].Trim() : "";
                TypeDoc = part(0).ToInt();
                Ser = part(1);
                Num = part(2);
                // Text that is not in dd.MM.yyyy becomes CommonConsts.EmptyDate through ToKDate.
                Date = part(3).ToKDate();
                Kem = part(4);
                KodPodr = part(5);
                DateEnd = part(6).ToKDate();
            }
        }

        public int TypeDoc { get; private set; }
        public string Ser { get; private set; }
        public string Num { get; private set; }
        public DateTime Date { get; private set; }
        public string Kem { get; private set; }
        public string KodPodr { get; private set; }
        public DateTime DateEnd { get; private set; }
    }
}
