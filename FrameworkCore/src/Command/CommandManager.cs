using System;
using System.Collections;

namespace Framework.Core.Command
{
	/// <summary>
	/// Creates the commands and keeps one of each type and constructor arguments, so the menu and
	/// the toolbar share it.
	/// </summary>
	public sealed class CommandManager
	{
		private static CommandManager commandManager = null;
		private Hashtable commands = new Hashtable();

		private CommandManager()
		{
		}

		public static CommandManager Instance
		{
			get
			{
				if (commandManager == null)
					commandManager = new CommandManager();
				return commandManager;
			}
		}

		/// <summary>
		/// The command of this type made with the constructor taking these arguments.
		/// </summary>
		public ICommand GetCommand(Type type, params object[] ctorArgs)
		{
			string key = type.FullName;
			foreach (object arg in ctorArgs)
				key += "|" + arg;
			if (!commands.Contains(key))
				commands.Add(key, Activator.CreateInstance(type, ctorArgs));
			return (ICommand) commands[key];
		}
	}
}
