/*
 * Checks the string conversion, trimming, cutting, joining, escaping and splitting helpers, and
 * the enum attribute readers and parsers, each on normal, edge and bad input. The assembly-wide
 * CollectionBehavior attribute makes xUnit run every test class of this assembly one at a time, so
 * tests that share static state, such as the UIHooks handlers, do not overlap.
 */
using System;
using System.ComponentModel;
using TelnoVik.KZ.Common;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TelnoVik.Tests.Common
{
    public class StringHelpersTests
    {
        [Fact]
        public void Conversions_GiveZeroOnBadInput_AndCRuntimeReadsLeadingDigits()
        {
            // The To* conversions give 0 for null or unparsable text. "1,234.5" reads as 1234.5,
            // so the comma is taken as a group separator and the dot as the decimal point.
            Assert.Equal(42, "42".ToInt());
            Assert.Equal(0, "4x2".ToInt());
            Assert.Equal(0L, ((string)null).ToLong());
            Assert.Equal(1234.5, "1,234.5".ToDouble());
            Assert.Equal(0.0, "abc".ToDouble());
            // Atoi and Atof read only the leading number, so "12ab" gives 12 and null gives 0.
            Assert.Equal(12, "12ab".Atoi());
            Assert.Equal(0, ((string)null).Atoi());
            Assert.Equal(3.25, "3.25xyz".Atof());
        }

        [Fact]
        public void TrimLeadingNumbers_StripsOnlyANumberWithDot()
        {
            // Only a number followed by a dot is stripped; without the dot, the text is just
            // trimmed.
            Assert.Equal("Title", " 3. Title ".TrimLeadingNumbers());
            Assert.Equal("3 Title", " 3 Title ".TrimLeadingNumbers());
        }

        [Fact]
        public void TrimAndCut_AndSafeSubstring_ClampToTheString()
        {
            // From index 4, "abcdef" has only 2 characters left, so a length of 5 is clamped to
            // give "ef". A start equal to the length gives "".
            Assert.Equal("ef", "abcdef".SafeSubstring(4, 5));
            Assert.Equal("", "abc".SafeSubstring(3, 1));
            Assert.Equal("ab", "  abcd ".TrimAndCut(2));
            Assert.Null(((string)null).TrimAndCut(2));
        }

        [Fact]
        public void Join_TakesAtMostCountItems()
        {
            Assert.Equal("a;b", new[] { "a", "b", "c" }.Join(';', 2));
            Assert.Equal("a;b;c", new[] { "a", "b", "c" }.Join(';', 9));
        }

        [Fact]
        public void ShieldAndUnshield_RoundTrip_AndMalformedEscapeThrows()
        {
            // Each listed character and the backslash itself become a backslash plus two hex
            // digits of the character code: ';' becomes 3B, '\' becomes 5C, '\n' becomes 0A. An
            // escape with fewer than two digits throws, and listing the backslash as a character
            // to shield throws.
            var shielded = "a;b\\c\n".Shield(';', '\n');
            Assert.Equal("a\\3Bb\\5Cc\\0A", shielded);
            Assert.Equal("a;b\\c\n", shielded.Unshield());
            Assert.Throws<ArgumentException>(() => "ab\\4".Unshield());
            Assert.Throws<ArgumentException>(() => "x".Shield('\\'));
        }

        [Fact]
        public void SplitBySize_LastChunkHoldsTheRest()
        {
            Assert.Equal(new[] { "abcd", "efgh", "ij" }, "abcdefghij".SplitBySize(4));
            Assert.Equal(new[] { "" }, "".SplitBySize(4));
            Assert.Throws<ArgumentNullException>(() => ((string)null).SplitBySize(4));
        }
    }

    public class EnumHelpersTests
    {
        private enum Sample
        {
            /// <summary>
            /// Second carries IsDisabled without an argument, which reads as false, and Third has
            /// no attributes, so its readers give "".
            /// </summary>
            [Description("Первый"), Comment("коммент"), ToolTip("подсказка"), IsDisabled(true)]
            First,
            [IsDisabled]
            Second,
            Third
        }

        [Fact]
        public void AttributesAreRead_WithEmptyFallbacks()
        {
            Assert.Equal("Первый", Sample.First.Description());
            Assert.Equal("коммент", Sample.First.Comment());
            Assert.Equal("подсказка", Sample.First.ToolTip());
            Assert.True(Sample.First.IsDisabled());
            Assert.False(Sample.Second.IsDisabled());
            Assert.Equal("", Sample.Third.Description());
            Assert.Equal("", Sample.Third.Comment());
            Assert.Equal("", Sample.Third.ToolTip());
            // 7 is not a defined member, and it still gives "" rather than throwing.
            Assert.Equal("", ((Sample)7).Description());
        }

        [Fact]
        public void ToEnum_ParsesNames_AndFallsBackToTheDefault()
        {
            Assert.Equal(Sample.Second, "Second".ToEnum<Sample>());
            // The generic parse is case-sensitive and throws on an unknown name. The overload with
            // a default returns that default instead.
            Assert.Throws<ArgumentException>(() => "second".ToEnum<Sample>());
            Assert.Equal(Sample.Third, "nothing".ToEnum(Sample.Third));
            Assert.Equal(Sample.First, "First".ToEnum(Sample.Third));
        }
    }
}
