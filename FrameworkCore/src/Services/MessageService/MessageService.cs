/*
 * Shows errors, warnings, information and yes/no questions through the shared MessageForm, using
 * one lazily created MessageService instance. Overloads with params arguments first load the
 * template into the shared MessageParser, then pass the substituted text to the plain overload, so
 * the parser's Init and ReplaceWith always run back to back. A caption set through Caption lasts
 * for one dialog only. Each display path falls back to DefaultCaption when the caption is null,
 * then calls ClearInformation, which nulls both caption and detail. The multi-answer questions
 * also record Yes to All and No to All in flags that callers can read afterwards.
 */
using System;
using System.Windows.Forms;

using Framework.Core.Parser;

namespace Framework.Core.Services.MessageService
{
    /// <summary>
    /// Display message with MessageForm
    /// </summary>
    public sealed class MessageService : AbstractService, IMessageService
    {
        /// <summary>
        /// Added as a second line of the shown text whenever an exception is passed, pointing the
        /// user to the detail pane.
        /// </summary>
        public const string DEFAULT_ERROR_MESSAGE_BASE = "See detail for more information";

        /// <summary>
        /// Backing field for the singleton; Instance fills it on first read.
        /// </summary>
        private static MessageService messageService = null;

        /// <summary>
        /// Used whenever caption is null, which is the normal state after any dialog has closed.
        /// </summary>
        private string defaultCaption = "Default Caption";
        /// <summary>
        /// One-shot caption: ClearInformation resets it to null after every dialog, so it must be
        /// set again before each call that needs it.
        /// </summary>
        private string caption = null;
        /// <summary>
        /// ClearInformation sets this to null after the first dialog, so the initial text lasts
        /// only until then.
        /// </summary>
        private string detail = "[No detail information]";

        /// <summary>
        /// Written by the AskQuestion*ToAll methods and kept until the next such call or a setter
        /// changes them.
        /// </summary>
        private bool isYesToAll = false;
        private bool isNoToAll  = false;

        /// <summary>
        /// Private so the only instance comes from Instance.
        /// </summary>
        private MessageService()
        {
        }

        public static MessageService Instance
        {
            get
            {
                // Created on first access; later reads return the same object.
                if (messageService == null) messageService = new MessageService();
                return MessageService.messageService;
            }
        }

        public string DefaultCaption
        {
            get { return this.defaultCaption; }
            set { this.defaultCaption = value; }
        }

        public string Caption
        {
            get { return this.caption; }
            set { this.caption = value; }
        }

        public string Detail
        {
            get { return this.detail; }
            set { this.detail = value; }
        }

        public void ShowError(string message)
        {
            // No exception here, so showDetail is false and the form hides its detail area.
            ShowError(message, this.caption, null, false);
        }

        public void ShowError(string message, params object[] args)
        {
            // Init must come before ReplaceWith, because both act on the one shared parser
            // instance.
            MessageParser.Instance.Init(message);
            ShowError(MessageParser.Instance.ReplaceWith(args));
        }

        public void ShowError(System.Exception ex)
        {
            // With a null message the shown text is just a line break followed by
            // DEFAULT_ERROR_MESSAGE_BASE.
            ShowError(ex, null);
        }

        public void ShowError(System.Exception ex, string message)
        {
            // Passing true makes the form show the detail area that holds the exception text.
            ShowError(message, this.caption, ex, true);
        }

        public void ShowError(Exception ex, string message, params object[] args)
        {
            MessageParser.Instance.Init(message);
            ShowError(ex, MessageParser.Instance.ReplaceWith(args));
        }

        /// <summary>
        /// Display error message with specific caption and exception detail
        /// </summary>
        /// <param name="message"></param>
        /// <param name="caption"></param>
        /// <param name="ex"></param>
        private void ShowError(string message, string caption, System.Exception ex, bool showDetail)
        {
            // Set before Show so the form knows whether to offer the detail area for this dialog.
            MessageForm.Instance.IsShowDetail = showDetail;

            string displayMessage = string.Empty;
            string detailMessage = string.Empty;

            // Assigns the parameter, not the field, so the fallback caption is never stored.
            if (caption == null) caption = this.defaultCaption;

            if (message != null) displayMessage += message;

            // For example, message "Save failed" with an exception shows "Save failed", a line
            // break and "See detail for more information", and puts ex.Message, a line break and
            // the stack trace in the detail text.
            if (ex != null)
            {
                displayMessage += "\r\n";
                displayMessage += DEFAULT_ERROR_MESSAGE_BASE;

                detailMessage += ex.Message;
                detailMessage += "\r\n" + ex.StackTrace;
            }

            MessageForm.Instance.Show(displayMessage, detailMessage, 
                caption, 
                MessageFormButtons.OK, MessageBoxIcon.Error);

            // Resets the field caption, so a Caption set before this call does not carry over to
            // the next dialog.
            ClearInformation();
        }

        public void ShowWarning(string message)
        {
            // Writes the default into the field, but ClearInformation nulls it again right after
            // the dialog.
            if (caption == null) caption = this.defaultCaption;

            // This path does not set IsShowDetail, so the form keeps the value the previous call
            // left.
            MessageForm.Instance.Show(
                message,
                caption,
                MessageFormButtons.OK,
                MessageBoxIcon.Warning);

            // Reset caption
            ClearInformation();
        }

        public void ShowWarning(string message, params object[] args)
        {
            MessageParser.Instance.Init(message);
            ShowWarning(MessageParser.Instance.ReplaceWith(args));
        }

        public bool IsYesToAll
        {
            get { return isYesToAll; }
            set { isYesToAll = value; }
        }

        public bool IsNoToAll
        {
            get { return isNoToAll; }
            set { isNoToAll = value; }
        }

        public bool AskQuestion(string question)
        {
            if (caption == null) caption = this.defaultCaption;

            // Only Yes gives true; No or closing the form gives false.
            bool result = (MessageForm.Instance.Show(question, caption, MessageFormButtons.YesNo,
                MessageBoxIcon.Question) == ExDialogResult.Yes);

            // Reset caption
            ClearInformation();
            return result;
        }

        public bool AskQuestion(string question, params object[] args)
        {
            MessageParser.Instance.Init(question);
            return AskQuestion(MessageParser.Instance.ReplaceWith(args));

        }

        /// <summary>
        /// Returns true only for Yes to All; a plain Yes returns false. The No to All flag is
        /// always cleared.
        /// </summary>
        public bool AskQuestionYesToAll(string question)
        {
            MessageForm.Instance.IsShowDetail = false;

            ExDialogResult result = AskQuestionMultiResult(question, MessageFormButtons.YesAllNoCancel);

            // Set from the same result as the return value, so the flag and return value always
            // agree.
            isYesToAll = (result == ExDialogResult.YesToAll);
            isNoToAll  = false;

            return (result == ExDialogResult.YesToAll);
        }

        /// <summary>
        /// Returns true only for a plain Yes. No to All sets IsNoToAll and returns false, and
        /// IsYesToAll is always cleared.
        /// </summary>
        public bool AskQuestionNoToAll(string question)
        {
            MessageForm.Instance.IsShowDetail = false;

            ExDialogResult result = AskQuestionMultiResult(question, MessageFormButtons.YesNoAllCancel);
            
            isYesToAll = false;
            isNoToAll = (result == ExDialogResult.NoToAll);

            return (result == ExDialogResult.Yes);
        }

        /// <summary>
        /// Both flags follow the answer. Yes and Yes to All return true; No, No to All and Cancel
        /// return false.
        /// </summary>
        public bool AskQuestionYesNoToAll(string question)
        {
            MessageForm.Instance.IsShowDetail = false;

            ExDialogResult result = AskQuestionMultiResult(question, MessageFormButtons.YesAllNoAllCancel);

            isYesToAll = (result == ExDialogResult.YesToAll);
            isNoToAll = (result == ExDialogResult.NoToAll);

            return (result == ExDialogResult.Yes || result == ExDialogResult.YesToAll);
        }

        /// <summary>
        /// Shared by the three ToAll questions, which differ only in the button set and how they
        /// read the result.
        /// </summary>
        private ExDialogResult AskQuestionMultiResult(string question, MessageFormButtons buttons)
        {
            if (caption == null) caption = this.defaultCaption;

            ExDialogResult result = MessageForm.Instance.Show(question, caption, 
                buttons,
                MessageBoxIcon.Question);

            // Runs before the caller reads the result, so the caption is already cleared when the
            // flags are set.
            ClearInformation();

            return result;
        }


        public void ShowMessage(string message)
        {
            if (caption == null) caption = this.defaultCaption;

            MessageForm.Instance.Show(message, caption, 
                MessageFormButtons.OK, MessageBoxIcon.Information);

            // Reset caption
            ClearInformation();
        }

        public void ShowMessage(string message, params object[] args)
        {
            MessageParser.Instance.Init(message);
            ShowMessage(MessageParser.Instance.ReplaceWith(args));
        }

        /// <summary>
        /// Called after every dialog. This is what makes Caption, and the detail text, last for a
        /// single use.
        /// </summary>
        private void ClearInformation()
        {
            this.caption = null;
            this.detail = null;
        }

    }
}
