using System;
using System.IO;
using System.Text;

namespace Installer
{
	/// <summary>
	/// Appends timestamped lines to the uninstaller's log file in the temporary folder.
	/// </summary>
	public class Logger
	{
		public static string LogFile = Path.Combine(Path.GetTempPath(), "lantatia_uninstall.log");
		private readonly string name;
		private StreamWriter writer;

		public Logger(string name)
		{
			this.name = name;
		}

		public void Info(string message) { Write("INFO", message); }
		public void Error(string message) { Write("ERROR", message); }

		private void Write(string level, string message)
		{
			// Opened on first write in append mode, so runs add to one file; a write after
			// FileClose reopens it.
			if (writer == null) writer = new StreamWriter(LogFile, true, Encoding.UTF8);
			writer.WriteLine("{0:yyyy/MM/dd HH:mm:ss} {1} [{2}] {3}", DateTime.Now, level, name, message);
			// Flushed per line so nothing written is lost if FileClose is never called.
			writer.Flush();
		}

		public void FileClose()
		{
			if (writer != null) writer.Close();
			writer = null;
		}
	}
}
