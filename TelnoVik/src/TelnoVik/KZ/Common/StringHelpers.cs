/*
 * Extension helpers for strings: lenient number parsing that yields 0 instead of throwing,
 * trimming and length-limited cutting, joining, XML serialization, and a reversible escape scheme.
 * Shield writes chosen characters as a backslash plus two hex digits, and Unshield turns that text
 * back. TrimAndCut relies on SafeSubstring for its clamping.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using JetBrains.Annotations;

namespace TelnoVik.KZ.Common
{
	public static class StringHelpers
	{
		[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int atoi(string s);

		[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern double atof(string s);

		/// <summary>
		/// On null or unparsable input TryParse sets the out value to 0, so the result is 0 and no
		/// exception is thrown.
		/// </summary>
		public static long ToLong(this string s)
		{
			long ret;
			long.TryParse(s, out ret);
			return ret;
		}

		public static int ToInt(this string s)
		{
			int ret;
			int.TryParse(s, out ret);
			return ret;
		}

		/// <summary>
		/// The C runtime atoi reads a leading integer and ignores the rest, so "42abc" gives 42;
		/// null is caught here before the native call.
		/// </summary>
		public static int Atoi(this string s)
		{
			return s != null ? atoi(s) : 0;
		}

		public static double ToDouble(this string s)
		{
			double ret;
			// With invariant culture and NumberStyles.Number, "1,234.5" parses as 1234.5 whatever
			// the machine locale.
			double.TryParse(s, NumberStyles.Number, CultureInfo.InvariantCulture, out ret);
			return ret;
		}

		public static double Atof(this string s)
		{
			return s != null ? atof(s) : 0;
		}

		public static string TrimLeadingNumbers(this string s)
		{
			// Strips a leading list number, so "  12. Item " becomes "Item"; without a match the
			// string is only trimmed.
			var rex = new Regex(@"^\s*\d+\.{1}");
			var m = rex.Match(s);
			return m.Success ? s.Substring(m.Length).Trim() : s.Trim();
		}

		public static string TrimAndCut(this string str, int limit)
		{
			if (str == null)
				return null;
			return str.Trim().SafeSubstring(0, limit);
		}

		[NotNull]
		public static string SafeSubstring([NotNull] this string str, int startIndex, int length)
		{
			// Lengths past the end are clamped: "abc" from 1 with length 5 gives "bc", and a start
			// at or past the end gives "".
			if (str.Length <= startIndex)
				return "";
			else if (length < str.Length - startIndex)
				return str.Substring(startIndex, length);
			else
				return str.Substring(startIndex);
		}

		public static string ToStringF2(this double d)
		{
			return d.ToString("F2", CultureInfo.InvariantCulture);
		}

		public static string ToStringF2(this float d)
		{
			return d.ToString("F2", CultureInfo.InvariantCulture);
		}

		public static string Join(this string[] arr, char separator, int count)
		{
			// Only the first count items are used: {"a","b","c"} with ',' and 2 gives "a,b".
			var maxCount = Math.Min(count, arr.Length);
			var sb = new StringBuilder();
			for(var i = 0; i < maxCount; i++)
			{
				sb.Append(arr[i]);
				if(i < maxCount - 1)
					sb.Append(separator);
			}
			return sb.ToString();
		}

		public static string SerializeObject<T>(this T toSerialize)
		{
			// The runtime type is used rather than T, so a derived object serializes with its own
			// members; a null value fails here.
			var xmlSerializer = new XmlSerializer(toSerialize.GetType());
			using(var textWriter = new StringWriter())
			{
				xmlSerializer.Serialize(textWriter, toSerialize);
				return textWriter.ToString();
			}
		}

		private const char ShieldSymbol = '\\';

		public static bool ContainsAnyOf(this string s, IEnumerable<string> ar)
		{
			return ar.Any(s.Contains);
		}

		public static bool StartsWithAnyOf(this string s, IEnumerable<string> ar)
		{
			return ar.Any(s.StartsWith);
		}

		public static string NullIfWhiteSpace(this string s)
		{
			return !string.IsNullOrWhiteSpace(s) ? s : null;
		}

		public static bool BothEmptyOrEqual(this string s, string other)
		{
			return string.IsNullOrEmpty(s) && string.IsNullOrEmpty(other) || s == other;
		}

		public static string Shield(this string str, params char[] shieldSymbols)
		{
			// Codes above 255 do not fit in two hex digits, and the backslash is always escaped,
			// so neither may be listed.
			if (shieldSymbols.Any(ch => ch > 255 || ch == ShieldSymbol))
				throw new ArgumentException();
			var sb = new StringBuilder();
			for (var i = 0; i < str.Length; i++)
			{
				var c = str[i];
				// For example, "a;b" shielded for ';' becomes "a\3Bb".
				if (shieldSymbols.Contains(c) || c == ShieldSymbol)
				{
					sb.Append(ShieldSymbol);
					sb.Append(((int)c).ToString("X2"));
				}
				else
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}

		public static string Unshield(this string str)
		{
			var sb = new StringBuilder();
			for (var i = 0; i < str.Length; i++)
			{
				if (str[i] != ShieldSymbol)
				{
					sb.Append(str[i]);
					continue;
				}
				// An escape needs two hex digits after the backslash; i += 2 then skips past them.
				if (i > str.Length - 3)
					throw new ArgumentException();
				var inner = int.Parse(str.Substring(i + 1, 2), NumberStyles.AllowHexSpecifier);
				sb.Append((char)inner);
				i += 2;
			}
			return sb.ToString();
		}

		public static string[] SplitBySize(this string str, int chunkSize)
		{
			if(str == null)
				throw new ArgumentNullException();
			if(str.Length == 0)
				return new[]{ str };
			// Ceiling division: length 10 with size 4 gives 3 chunks of 4, 4 and 2.
			var count = 1 + (str.Length - 1) / chunkSize;
			var ret = new string[count];
			for(var i = 0; i < count; i++)
				ret[i] = str.Substring(i * chunkSize, Math.Min(chunkSize, str.Length - i * chunkSize));
			return ret;
		}
	}
}
