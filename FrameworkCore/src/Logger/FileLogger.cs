using System;
using System.IO;
using System.Reflection;

namespace Framework.Core.Logger
{
	/// <summary>
	/// ILogger writing one line per message to "&lt;entry assembly name&gt;.log" in the current
	/// directory, appending to what earlier runs wrote. The caller may be null, an object or a Type.
	/// Messages below LogManager.LogLevel are left out. A failing write is dropped, so logging never
	/// throws, even when LogManager's finalizer writes after the file was closed.
	/// </summary>
	public class FileLogger : ILogger
	{
		private StreamWriter writer = null;
		private string name;

		public FileLogger()
		{
			Assembly entry = Assembly.GetEntryAssembly();
			name = Path.GetFullPath((entry == null ? "Framework" : entry.GetName().Name) + ".log");
			try
			{
				FileStream stream = new FileStream(name, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
				writer = new StreamWriter(stream);
				writer.AutoFlush = true;
			}
			catch (Exception e)
			{
				Console.WriteLine("Can not open log file " + name + ": " + e.Message);
			}
		}

		#region ILogger
		/// <summary>
		/// The log file's full path.
		/// </summary>
		public string Name
		{
			get
			{
				return name;
			}
		}

		public void Error(object caller, string message)
		{
			Write(LogLevel.Error, caller, message);
		}

		public void Error(object caller, string message, params object[] args)
		{
			Write(LogLevel.Error, caller, Format(message, args));
		}

		public void Error(object caller, Exception e)
		{
			Write(LogLevel.Error, caller, e == null ? "" : e.ToString());
		}

		public void Warning(object caller, string message)
		{
			Write(LogLevel.Warning, caller, message);
		}

		public void Warning(object caller, string message, params object[] args)
		{
			Write(LogLevel.Warning, caller, Format(message, args));
		}

		public void Info(object caller, string message)
		{
			Write(LogLevel.Info, caller, message);
		}

		public void Info(object caller, string message, params object[] args)
		{
			Write(LogLevel.Info, caller, Format(message, args));
		}

		public void Debug(object caller, string message)
		{
			Write(LogLevel.Debug, caller, message);
		}

		public void Debug(object caller, string message, params object[] args)
		{
			Write(LogLevel.Debug, caller, Format(message, args));
		}

		public void Flush()
		{
			try
			{
				if (writer != null)
					writer.Flush();
			}
			catch (Exception)
			{
			}
		}

		public void Close()
		{
			try
			{
				if (writer != null)
					writer.Close();
			}
			catch (Exception)
			{
			}
			writer = null;
		}
		#endregion

		#region Helpers
		private static string Format(string message, object[] args)
		{
			try
			{
				return string.Format(message, args);
			}
			catch (FormatException)
			{
				return message;
			}
		}

		/// <summary>
		/// Writes "[date] LEVEL Caller: message", the date and the caller's namespace as LogManager
		/// says.
		/// </summary>
		private void Write(LogLevel level, object caller, string message)
		{
			LogManager manager = LogManager.Instance;
			if (writer == null || level < manager.LogLevel)
				return;

			Type type = caller == null ? null : (caller as Type ?? caller.GetType());
			string callerName = type == null ? "-" : (manager.IsShowNamespace ? type.FullName : type.Name);
			string date = manager.IsShowDate ? "[" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "] " : "";
			try
			{
				writer.WriteLine(date + level.ToString().ToUpper() + " " + callerName + ": " + message);
			}
			catch (Exception)
			{
			}
		}
		#endregion
	}
}
