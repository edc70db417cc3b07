/*
 * Keeps the application-wide preferences: a default project path, four background colors for file
 * states, and four fonts, each exposed as a property with Category and Description attributes for
 * display in a property grid. Save writes only the four colors, as ARGB integers, and the default
 * path into the shared PropertyService under "Preferences." keys, then asks that service to
 * persist its store. The fonts start as null and are never written by Save.
 */
using System.ComponentModel;
using System.Drawing;
using Framework.Controls.Dialogs.Preferences;
using Framework.Core.Logger;
using Framework.Core.Services;

namespace MiroLio.Preferences
{
	/// <summary>
	/// Summary description for MiroLioPreferences.
	/// </summary>
	public class MiroLioPreferences : PreferencesBase
	{
		/// <summary>
		/// Initial value until the DefaultProjectPath setter replaces it; Save writes whatever this
		/// holds at the time.
		/// </summary>
		protected string defaultProjectPath = "M://myProject/";

		protected Color	localFileColor = Color.White;
		/// <summary>
		/// FromArgb with three arguments gives a fully opaque color (alpha 255); these pale tints
		/// are the defaults until a setter replaces them.
		/// </summary>
		protected Color	libraryColor = Color.FromArgb( 225, 239, 255 );
		protected Color	synchronizedColor = Color.FromArgb( 242, 254, 218 );
		protected Color	conflictColor = Color.FromArgb( 254, 231, 224 );

		/// <summary>
		/// All four fonts start as null and stay null until their setters are called; nothing in
		/// this class gives them a default.
		/// </summary>
		protected Font	mainWindowFont = null;
		protected Font	dialogFont = null;
		protected Font	treeFont = null;
		protected Font	fileListFont = null;

		public MiroLioPreferences()
		{
		}

		#region Properties - Common
		/// <summary>
		/// The empty Category places this property outside the "Color" and "Font" groups used
		/// below.
		/// </summary>
		[Description("Default project path.")]
		[Category("")]
		public string DefaultProjectPath
		{
			get
			{
				return this.defaultProjectPath;
			}

			set
			{
				this.defaultProjectPath = value;
			}
		}
		#endregion

		#region Proeprties - Color
		[Category("Color")]
		[Description("Color of local file exist.")]
		public Color LocalFileColor
		{
			get
			{
				return this.localFileColor;
			}

			set
			{
				this.localFileColor = value;
			}
		}

		[Category("Color")]
		[Description("Color of library document exist.")]
		public Color LibraryColor
		{
			get
			{
				return this.libraryColor;
			}

			set
			{
				this.libraryColor = value;
			}
		}

		[Category("Color")]
		[Description("Color of bothe exist in local and library.")]
		public Color SynchronizedColor
		{
			get
			{
				return this.synchronizedColor;
			}

			set
			{
				this.synchronizedColor = value;
			}
		}

		[Category("Color")]
		[Description("Color of conflict.")]
		public Color ConflictColor
		{
			get
			{
				return this.conflictColor;
			}

			set
			{
				this.conflictColor = value;
			}
		}
		#endregion

		#region Proeprties - Font Setting
		[Category("Font")]
		[Description("Font of main window.")]
		public Font MainWindowFont
		{
			get
			{
				return this.mainWindowFont;
			}

			set
			{
				this.mainWindowFont = value;
			}
		}
		
		[Category("Font")]
		[Description("Font of main tree.")]
		public Font TreeFont
		{
			get
			{
				return this.treeFont;
			}

			set
			{
				this.treeFont = value;
			}
		}

		[Category("Font")]
		[Description("Font of main file list.")]
		public Font FileListFont
		{
			get
			{
				return this.fileListFont;
			}

			set
			{
				this.fileListFont = value;
			}
		}
		
		[Category("Font")]
		[Description("Font of main file dialog.")]
		public Font DialogFont
		{
			get
			{
				return this.dialogFont;
			}

			set
			{
				this.dialogFont = value;
			}
		}
		#endregion

		#region Save & Load
		public override void Save()
		{
			// ToArgb packs alpha, red, green and blue into one int, so an opaque color comes out
			// negative; for example, White gives 0xFFFFFFFF, which is -1.
			PropertyService.Instance	.SetProperty( "Preferences.Colors.LocalColor", LocalFileColor.ToArgb() );
			PropertyService.Instance	.SetProperty( "Preferences.Colors.LibraryColor", LibraryColor.ToArgb() );
			PropertyService.Instance	.SetProperty( "Preferences.Colors.SynchronizedColor", SynchronizedColor.ToArgb() );
			PropertyService.Instance	.SetProperty( "Preferences.Colors.ConflictColor", ConflictColor.ToArgb() );

			// The path is stored as the plain string, with no check that it exists or is well
			// formed.
			PropertyService.Instance	.SetProperty( "Preferences.DefaultProjectPath", DefaultProjectPath );

			// Called last, so all five values set above are included in what the service persists.
			PropertyService.Instance	.SaveProperties();	
		}

		#endregion
	}
}
