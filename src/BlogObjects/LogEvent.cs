/*
 * LogEventArgs carries a log message and the name of the function that sent it, such as
 * Blog.Upgrade.
 */
using System;
namespace Galvirel.Applications.BlogObjects
{
	public delegate void LogEventHandler(object sender, LogEventArgs e);

	public class LogEventArgs : EventArgs
	{
		public string Message;
		public string Function;

		public LogEventArgs(string message, string function)
		{
			Message = message;
			Function = function;
		}
	}
}
