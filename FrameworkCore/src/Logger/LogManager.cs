namespace Framework.Core.Logger
{
	/// <summary>
	/// It Provides logging interface to help logging user operations.
	/// </summary>
	public class LogManager
	{
		private bool isShowDate = false;
		private bool isShowNamespace = false;
		private LogLevel logLevel = LogLevel.Debug;
				
		private ILogger logger=null;
		private static LogManager logManager = null;
		/// <summary>
		/// Every instance logs through a FileLogger created here; the logger is never replaced
		/// afterwards.
		/// </summary>
		private LogManager()
		{
			logger = new FileLogger();

		}
		/// <summary>
		/// Signle instance of LogManager
		/// </summary>
		public static LogManager Instance
		{	get
			{
				// Lazy creation without a lock, so two threads racing on first use can each build
				// a LogManager and its FileLogger.
				if (logManager == null)
				{
					logManager = new LogManager();
				}
				return logManager;
			}
		
		}
		/// <summary>
		/// Runs at finalization, so the closing message and flush happen only when the garbage
		/// collector collects the singleton, at no fixed time.
		/// </summary>
		~LogManager()
		{
			if(logger != null)
			{
				logger.Info(this,"Logger session terminated");
				logger.Flush();
				logger.Close();
			}
		}

		/// <summary>
		/// Gets Logger.
		/// </summary>
		/// <returns></returns>
		public ILogger GetLogger()
		{
			return logger;
		}
		/// <summary>
		/// Is show log time.
		/// </summary>
		public bool IsShowDate
		{
			get
			{
				return isShowDate;
			}
			set
			{
				isShowDate = value;
			}
		}
		/// <summary>
		/// Is show caller namespace.
		/// </summary>
		public bool IsShowNamespace
		{
			get
			{
				return isShowNamespace;
			}
			set
			{
				isShowNamespace = value;
			}
		}
		/// <summary>
		/// Log Level,only method with a higher log level than the current level can pprint its log info.
		/// </summary>
		public LogLevel LogLevel
		{
			// Stored here only; the filtering it describes is not applied by any code in this
			// class.
			get
			{
				return logLevel;
			}
			set
			{
				logLevel = value;
			}
		}


	}

}
