using System.Diagnostics;

namespace TelnoVik.KZ.Common
{
	/// <summary>
	/// Every method here carries [Conditional("BETA")], so calls to them are dropped at compile
	/// time unless BETA is defined in the calling code. The arguments are then not evaluated
	/// either.
	/// </summary>
	public static class Beta
	{
		//	BETA call the debugger when the condition is false.  The 'assert'
		//	and 'fail' function names are used to signal to the user that this
		//	is not to be used in production software.
		[Conditional("BETA")]
        public static void Assert(bool condition)
		{
			if (condition)
				return;

			// This overload has no message, so an empty string is passed to Trace.Fail.
			System.Diagnostics.Trace.Fail(string.Empty);
		}

		//	BETA call the debugger when the condition is false.  The 'assert'
		//	and 'fail' function names are used to signal to the user that this
		//	is not to be used in production software.
		[Conditional("BETA")]
        public static void Assert(bool condition, string message)
		{
			if (condition)
				return;

			System.Diagnostics.Trace.Fail(message);
		}

		//	BETA call the debugger when the condition is false.  The 'assert'
		//	and 'fail' function names are used to signal to the user that this
		//	is not to be used in production software.
		[Conditional("BETA")]
        public static void Assert(bool condition, string message, string detailMessage)
		{
			if (condition)
				return;

			System.Diagnostics.Trace.Fail(message, detailMessage);
		}

		//	BETA call the debugger when reached.  The 'assert'
		//	and 'fail' function names are used to signal to the user that this
		//	is not to be used in production software.
		[Conditional("BETA")]
        public static void Fail(string message)
		{
			System.Diagnostics.Trace.Fail(message);
		}

		//	BETA call the debugger when reached.  The 'assert'
		//	and 'fail' function names are used to signal to the user that this
		//	is not to be used in production software.
		[Conditional("BETA")]
        public static void Fail(string message, string detailMessage)
		{
			System.Diagnostics.Trace.Fail(message, detailMessage);
		}
	
	}
}
