/*
 * Logging contract with error, warning, info and debug calls. Each call takes the calling object
 * plus either a message or a format string with arguments, and errors may also take an exception;
 * Flush and Close end output.
 */
using System;

namespace Framework.Core.Logger
{
	/// <summary>
	/// Interface ILogger
	/// Provide logging mechanism
	/// </summary>
	public interface ILogger
	{
		string Name {get;}

		void Error(object caller, string message);
		void Error(object caller, string message, params object[] args);
		void Error(object caller, Exception e);
		void Warning(object caller, string message);
		void Warning(object caller, string message, params object[] args);
		void Info(object caller, string message);
		void Info(object caller, string message, params object[] args);
		void Debug(object caller, string message);
		void Debug(object caller, string message, params object[] args);
		void Flush();
		void Close();
	}
	/// <summary>
	/// Levels rise with severity, with Off as the highest value.
	/// </summary>
	public enum LogLevel 
	{
		Debug   = 0,
		Info    = 1,
		Warning = 2,
		Error   = 3,
		Off     = 4
	};
}
