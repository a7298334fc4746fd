using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace TelnoVik.KZ.Core
{
    /// <summary>
    /// A sum by the months of a quarter and the part of the year before it. The year sum leaves out
    /// BeforeQuarter in the first quarter, which has nothing before it.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class YearQuarterMonthSum
    {
        [XmlAttribute]
        public double BeforeQuarter { get; set; }
        [XmlAttribute]
        public double FirstMonth { get; set; }
        [XmlAttribute]
        public double SecondMonth { get; set; }
        [XmlAttribute]
        public double ThirdMonth { get; set; }
        [XmlAttribute]
        public bool IsFirstQuarter { get; set; }

        [XmlIgnore]
        public double Quarter
        {
            get { return FirstMonth + SecondMonth + ThirdMonth; }
        }

        [XmlIgnore]
        public double Year
        {
            get { return IsFirstQuarter ? Quarter : BeforeQuarter + Quarter; }
        }

        public static YearQuarterMonthSum operator -(YearQuarterMonthSum a, YearQuarterMonthSum b)
        {
            return new YearQuarterMonthSum
            {
                BeforeQuarter = a.BeforeQuarter - b.BeforeQuarter,
                FirstMonth = a.FirstMonth - b.FirstMonth,
                SecondMonth = a.SecondMonth - b.SecondMonth,
                ThirdMonth = a.ThirdMonth - b.ThirdMonth,
                IsFirstQuarter = a.IsFirstQuarter
            };
        }
    }
}
