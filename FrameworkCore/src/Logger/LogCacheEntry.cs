namespace Framework.Core.Logger
{
	using System;

	/// <summary>
	/// A Log Cache Entry represents a signle logging event.  The cahce entry
	/// stores information about the time the event was generated and who generated the
	/// event.  In addition, the cache entry stores the stack trace for the event, if an
	/// exception occured.
	/// @version $version$
	/// </summary>
	public sealed class LogCacheEntry
	{
		/// <summary>
		/// Log Level.
		/// </summary>
		LogLevel type = LogLevel.Debug;
		/// <summary>
		/// Event caller.
		/// </summary>
		object caller = "[No caller detected]";
		/// <summary>
		/// Logging message.
		/// </summary>
		string message = "[No message specified]";
		/// <summary>
		/// Logging time.
		/// </summary>
		string time = "[Unknown time]";

		/// <summary>
		/// Create a new entry in the cache for logging
		/// </summary>
		/// <param name="type">the log classification</param>
		/// <param name="caller">the object generating the method.  The caller encapsulates information
		/// about the class and method*/</param>
		/// <param name="message">the message associated with the logging event, may be an exception</param>
		/// <param name="time">the time stamp for this event*/</param>
		public LogCacheEntry(LogLevel type, Object caller, string message,string time)
		{
			// The caller is kept as an object so the logger can derive class and method details
			// from it later; no field is validated here, so null arguments replace the placeholder
			// defaults.
			this.type = type;
			this.caller = caller;
			this.message = message;
			this.time = time;

		}
		/// <summary>
		/// Gets log level.
		/// </summary>
		public LogLevel Type
		{
			// Despite the summary, every property here is settable, so an entry can be rewritten
			// after it is created.
			get
			{
				return type;
			}
			set
			{
				type=value;
			}
		}
		/// <summary>
		/// Gets Caller.
		/// </summary>
		public object Caller
		{
			get
			{
				return caller;
			}
			set
			{
				caller=value;
			}
		}
		/// <summary>
		/// Gets Message.
		/// </summary>
		public string Message
		{
			get
			{
				return message;
			}
			set
			{
				message = value;
			}
		}
		/// <summary>
		/// Gets time.
		/// </summary>
		public string Time
		{
			get
			{
				return time;
			}
			set
			{
				time=value;
			}
		}


	}

}
