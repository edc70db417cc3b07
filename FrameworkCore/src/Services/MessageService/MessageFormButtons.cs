/*
 * Button sets for message forms, including yes-all and no-all variants.
 */
namespace Framework.Core.Services.MessageService
{
	public enum MessageFormButtons 
	{
		AbortRetryIgnore,
		OK,
		OKCancel,
		RetryCancel,
		YesNo,
		YesNoCancel,
		YesAllNoCancel,
		YesNoAllCancel,
		YesAllNoAllCancel
	}
}
