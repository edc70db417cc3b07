using System;
using System.Windows.Forms;
using Framework.Core.Logger;
using Framework.Controls.Dialogs;
using Framework.Core.Services.MessageService;

namespace MiroLio.Main
{
	/// <summary>
	/// Startup class of SourceCodeControl
	/// </summary>
	/// <version>0.1</version>
	public class StartUp
	{
		/// <summary>
		/// The field is static so the catch in Main can pass the form, or null if its constructor
		/// threw, to the logger.
		/// </summary>
		public static MiroLioMain mainForm = null;
		private static SplashWindow splashWindow = new SplashWindow();

		public StartUp()
		{
		}

		// The main entry point for the application.
		[STAThread]
		static void Main() 
		{				
			// Any exception from the form's constructor or its message loop ends the program after
			// being logged and shown in a message box.
			try
			{
				mainForm = new MiroLioMain();
				mainForm.Loaded += new EventHandler(mainForm_Loaded);
				splashWindow.Show();

				Application.Run(mainForm);
			}
			catch(Exception e)
			{
				LogManager.Instance.GetLogger().Error(mainForm, e);
				MessageBox.Show(e.Message + e.StackTrace);
			}
		}

		/// <summary>
		/// Hides the splash window once the form has loaded.
		/// </summary>
		private static void mainForm_Loaded(object sender, EventArgs e)
		{
			splashWindow.Hide();
		}
	}
}
