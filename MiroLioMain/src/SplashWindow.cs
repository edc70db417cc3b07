using System;
using System.Drawing;
using System.Windows.Forms;
using Framework.Core.Services.ImageService;
using MiroLio.Main.Resource;

namespace MiroLio.Main
{
	/// <summary>
	/// The window shown while the main form loads, showing the splash bitmap.
	/// </summary>
	public class SplashWindow : Form
	{
		public SplashWindow()
		{
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.CenterScreen;
			ShowInTaskbar = false;
			TopMost = true;
		}

		/// <summary>
		/// The bitmap is registered by MiroLioResource.InitIcons, so it is read when shown.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			Bitmap splash = PictureService.Instance.GetBitmap(MiroLioResource.IMAGE_SPLASH);
			if (splash != null)
			{
				BackgroundImage = splash;
				ClientSize = splash.Size;
			}
			base.OnLoad(e);
		}
	}
}
