/*
 * User-facing message contract with a shared caption. It shows errors from text, format arguments
 * or exceptions, as well as warnings and plain messages, and it asks yes/no questions whose answer
 * comes back as a bool.
 */
using System;
using System.Windows.Forms;

namespace Framework.Core.Services.MessageService
{
	public interface IMessageService
	{
		string Caption {get; set;}
		void ShowError(Exception ex);
		void ShowError(string message);
		void ShowError(string message, params object[] args);
		void ShowError(Exception ex, string message);
		void ShowError(Exception ex, string message, params object[] args);

		void ShowWarning(string message);
		void ShowWarning(string message, params object[] args);

		void ShowMessage(string message);
		void ShowMessage(string message, params object[] args);

		bool AskQuestion(string question);
		bool AskQuestion(string question, params object[] args);
	}
}
