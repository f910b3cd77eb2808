/*
 * Appends timestamped lines to a log file named after the running executable.
 */
using System;
using System.IO;
using System.Reflection;

namespace Syvetix.GSUtils
{
	public class Logger
	{
		public static void WriteToLog(string message)
		{
			WriteToLog(message, null);
		}

		public static void WriteToLog(string message, Exception e)
		{
			// The file is created on first write, and any exception message follows the text.
			File.AppendAllText(Path.ChangeExtension(Assembly.GetEntryAssembly().Location, ".log"), DateTime.Now + " " + message + (e == null ? "" : " " + e.Message) + Environment.NewLine);
		}
	}
}
