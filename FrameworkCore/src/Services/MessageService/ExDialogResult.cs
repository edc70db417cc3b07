/*
 * Dialog outcomes, extending the usual set with yes-to-all and no-to-all.
 */
namespace Framework.Core.Services.MessageService
{
	public enum ExDialogResult 
	{ 
		OK,
		Cancel,
		Yes,
		No,
		Abort,
		Retry,
		Ignore,
		YesToAll,
		NoToAll
	}; 
}
