/*
 * Event data carrying a message, which ToString appends, and a DontShow flag.
 */
using System;

namespace TelnoVik.KZ.Common
{
	public class UIHookEventArgsBase : EventArgs
	{
		public string Message;

		public bool DontShow { get; set; }

		public override string ToString()
		{
			return base.ToString() + "\nMessage: " + Message;
		}
	}
}
