/*
 * Checks that the Exit command asks first: answering No leaves the main window open, and Yes
 * closes it and saves its state and size into the settings file PreferencesTests reads.
 */
using System.Drawing;
using MiroLio.Main;
using MiroLio.Main.Commands.FileCommands;
using Xunit;

namespace MiroLio.Tests
{
	/// <summary>
	/// Exit closes the shared main window, so it runs last.
	/// </summary>
	public class ExitTests
	{
		[Fact]
		public void ExitAsksFirstAndSavesTheWindow()
		{
			MiroLioMain form = Gui.MainForm;
			Gui.Run(delegate
			{
				form.WindowState = System.Windows.Forms.FormWindowState.Normal;
				form.Size = new Size(700, 500);
				// Points StartUp.mainForm at the window these tests opened.
				StartUp.mainForm = form;
			});
			Gui.Answer(Gui.Click("btnNo"));
			Gui.Command(typeof(Exit));
			Assert.True(Gui.Run(() => form.Visible));
			Gui.Answer(Gui.Click("btnYes"));
			Gui.Command(typeof(Exit));
			Assert.Equal("", Gui.Unanswered());
			Assert.False(Gui.Run(() => form.Visible));
			Assert.Contains("<Property key=\"State\" value=\"Normal\" />", PreferencesTests.Saved());
			Assert.Contains("<Property key=\"Size\" value=\"{Width=700, Height=500}\" />", PreferencesTests.Saved());
		}
	}
}
