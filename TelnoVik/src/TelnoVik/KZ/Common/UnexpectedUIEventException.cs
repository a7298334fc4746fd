/*
 * Exception that only passes its message to the base class.
 */
using System;

namespace TelnoVik.KZ.Common
{
	public class UnexpectedUIEventException : Exception
	{
		public UnexpectedUIEventException(string s) : base(s)
		{
		}
	}
}
