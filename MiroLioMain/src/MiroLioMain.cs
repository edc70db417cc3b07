/*
 * Builds the main window: a project tree panel on the left, and on the right a tab control with
 * the file list, recycle and comparison views. The constructor sets up logging, captions, icons
 * and the start-up window state from preferences. The Load handler then builds the tree, toolbar,
 * views, status bar and menu in a fixed order, runs Refresh, and raises Loaded once all are in
 * place. On closing, the user may be asked to confirm, and on close the window state, size and
 * location are written to the stored properties.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Framework.Controls.ExTabControl;
using Framework.Controls.Common;
using Framework.Core.GUI;
using Framework.Core.Command;
using Framework.Core.Logger;
using Framework.Core.Properties;
using Framework.Core.Util;
using Framework.Core.Services;
using Framework.Core.Services.FontService;
using Framework.Core.Services.ImageService;
using Framework.Core.Services.MenuService;
using Framework.Core.Services.MessageService;
using Framework.Core.Services.Resources;
using Framework.Core.Services.StatusService;
using Framework.Core.Services.ToolbarService;
using MiroLio.Main.Commands;
using MiroLio.Main.ProjectTree;
using MiroLio.Main.Views;
using MiroLio.Main.Resource;
using MiroLio.Main.Views.Filter;
using MiroLio.Main.Commands.FileCommands;

namespace MiroLio.Main
{
	/// <summary>
	/// Summary description for MiroLioMain.
	/// </summary>
	public sealed class MiroLioMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Serves as the window title, the default message caption and the SOFTWARE_NAME string
		/// resource.
		/// </summary>
		public const string SOFTWARE_NAME = "MiroLio";

		/// <summary>
		/// Built-in captions, replaced by localized strings in InitStringResource; being static,
		/// they are shared by every instance of the form.
		/// </summary>
		private static string 
			FILE_LIST_VIEW_CAPTION = "File List",
			RECYCLE_VIEW_CAPTION = "Recycle",
			COMPARISON_VIEW_CAPTION = "Comparison",
			PROJECTS_TITLE = "Projects",
			EXIT_CONFIRM = "Are you sure to quit?";

		// Border of each block from form's border.
		private static int BORDER_DISTANCE = 8;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Stays null until LoadProjectTree runs from the Load handler.
		/// </summary>
		private ProjectTreeView projectTree = null;

		//Events
		public event EventHandler Loaded;

		#region Controls
		/// <summary>
		/// Layout from InitializeComponent: pnlTree docks left at 200 pixels wide, the splitter
		/// sits at its edge, and pnlViews fills the rest and holds tbcViewer.
		/// </summary>
		private System.Windows.Forms.Panel pnlTree;
		private MiroLioTabControl tbcViewer;
		private System.Windows.Forms.Panel pnlViews;
		private System.Windows.Forms.Splitter splitter1;
		#endregion

		public MiroLioMain()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Set title 
						
			LogManager.Instance.LogLevel = LogLevel.Debug;
			// The caption is set here and used as the default message caption below.
			this.Text = SOFTWARE_NAME;
						
			// Set default title caption
			MessageService.Instance.DefaultCaption = SOFTWARE_NAME;

			// Must invoke this function first !!! before preference loading
			MiroLioResource.Instance.InitIcons();

			// Set icon
			this.Icon = IconService.Instance.GetIcon("MiroLio.Main.Resource.Logo");

			// Create property if not existed
			PropertyService.Instance.Create = true;

			// Check if window should be maxmized at startup
			if(PropertyService.Instance.GetProperty(
				"Preferences.General.MaximumWhenStartup").Equals("True"))
			{
				// Only a stored value equal to "True" maximizes the window at start-up.
				this.WindowState = FormWindowState.Maximized;
			}
			
			//Set global font
			FontService.Instance.GlobalTextFont = this.Font;

			// Add string to string service
			ResourceService.Instance.AddString("SOFTWARE_NAME", SOFTWARE_NAME);		
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// The order matters: captions are localized before the tree and views read them, Refresh
		/// runs before the views exist, and Loaded is raised last. This handler subscribes OnLoaded
		/// first, so Loaded always has a handler when it is invoked.
		/// </summary>
		private void MiroLioMain_Load(object sender, System.EventArgs e)
		{
			this.Loaded += new EventHandler(OnLoaded);

			InitStringResource();
			LoadProjectTree();

			// Add toolbar in pnlTab to controls and initialize it
			ToolBar toolBar = ToolBarService.Instance.CreateToolbar(new ToolBarButtons());
			this.Controls.Add(toolBar);

			// When startup checkout createtor's document
			ICommand refresh = new Refresh();
			// Runs the Refresh command once at start-up.
			refresh.Run();			
			
			LoadAllViews();
			// Add status bar
			this.Controls.Add(DefaultStatusService.Instance.Control);

			// Add menu
			IMenuItems menus = new MenuItems();
			this.Menu = MenuService.Instance.CreateMainMenu(menus);
			
			// Send Loaded event after form initialization
			Loaded(this, new EventArgs());
		}

		
		#region Initialization
		/// <summary>
		/// Initialize string resource
		/// </summary>
		private void InitStringResource()
		{
			// Each caption falls back to its built-in text when the resource has no entry for the
			// key.
			FILE_LIST_VIEW_CAPTION = ResourceService.Instance.GetString(
				"FILE_LIST_TITLE", FILE_LIST_VIEW_CAPTION);

			RECYCLE_VIEW_CAPTION = ResourceService.Instance.GetString(
				"RECYCLE_TITLE", RECYCLE_VIEW_CAPTION);

			COMPARISON_VIEW_CAPTION = ResourceService.Instance.GetString(
				"COMPARISON_TITLE", COMPARISON_VIEW_CAPTION);

			PROJECTS_TITLE = ResourceService.Instance.GetString(
				"PROJECTS_TREE_TITLE", PROJECTS_TITLE);

			EXIT_CONFIRM = ResourceService.Instance.GetString(
				"EXIT_CONFIRM", EXIT_CONFIRM);
		}


		/// <summary>
		/// Load project tree
		/// </summary>
		private void LoadProjectTree()
		{
			// Initialize ProjectTree control				
			projectTree = new ProjectTreeView();

			// Add project tree
			projectTree.ClientSize = new Size(pnlTree.Width - BORDER_DISTANCE, pnlTree.Height - BORDER_DISTANCE);

			// Add filter
			string propertyPath = "Preferences.Fonts" + 
				DefaultProperties.PROPERTY_PATH_SEPERATOR +
				"Project Tree";

			// The stored font text is turned into a Font by FontService.
			String fontString = PropertyService.Instance.GetProperty(
				propertyPath).ToString();

			projectTree.Font = FontService.Instance.StringToFont(fontString);

			// Folders named in this comma-separated list are filtered out of the tree; the list
			// shown is used when no preference is stored.
			string folderFilter = PropertyService.Instance.GetProperty(
				"Preferences.Filter.Folder", "bin, classes, CVS, lib").ToString();

			projectTree.Filter = new FolderFilter(folderFilter);

			// Create tree project
			projectTree.InitProjects();

			// The decorator wraps the tree with the localized Projects title and fills the left
			// panel.
			PanelBarDecorator textPanelBar = new PanelBarDecorator(projectTree);
			textPanelBar.Dock = DockStyle.Fill;
			textPanelBar.Text = PROJECTS_TITLE;
				
			this.pnlTree.Controls.Add(textPanelBar);

			// DocumentManager.SynchronizeDocuments later finds this tree through Workbench.GetPad
			// by its type.
			Workbench.Instance.ShowPad(projectTree);
		}


		/// <summary>
		/// Load all views
		/// </summary>
		private void LoadAllViews()
		{
			String propertyPath;


			propertyPath = "Preferences.Fonts" + 
				DefaultProperties.PROPERTY_PATH_SEPERATOR +
				"File List";

			String listFont = PropertyService.Instance.GetProperty(propertyPath).ToString();

			propertyPath = "Preferences.Fonts" + 
				DefaultProperties.PROPERTY_PATH_SEPERATOR +
				"Comparison";

			String comparisonFont = PropertyService.Instance.GetProperty(propertyPath).ToString();

			// Initialize tab containing file list viewer
			FileListTabPage fileListViewerPage = new FileListTabPage(FILE_LIST_VIEW_CAPTION);
			fileListViewerPage.Font = FontService.Instance.StringToFont(listFont);
			tbcViewer.Controls.Add(fileListViewerPage);
			Workbench.Instance.ShowPad(fileListViewerPage);

			RecycleTabPage recycleTabPage = new RecycleTabPage(RECYCLE_VIEW_CAPTION);
			// The recycle page reuses the file list's font rather than reading its own preference.
			recycleTabPage.Font = fileListViewerPage.Font;
			tbcViewer.Controls.Add(recycleTabPage);
			Workbench.Instance.ShowPad(recycleTabPage);
			
			// Initialize tab containing text comparison
			SyncTextControl textCompare = new SyncTextControl();
			textCompare.TextFont = FontService.Instance.StringToFont(comparisonFont);
			textCompare.Dock = DockStyle.Fill;
			// The comparison control sits in a plain ExTabPage, and the control itself, not the
			// page, is passed to ShowPad.
			ExTabPage tabPage2 = new ExTabPage(COMPARISON_VIEW_CAPTION);
			tabPage2.Controls.Add(textCompare);
			tbcViewer.Controls.Add(tabPage2);
			Workbench.Instance.ShowPad(textCompare);
		}
		#endregion

		#region Event handlers
		/// <summary>
		/// If quitting needs confirmation, answering no cancels the close.
		/// </summary>
		private void MiroLioMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(PropertyService.Instance.GetProperty(
				"Preferences.General.ConfirmWhenQuit").Equals("True"))
				e.Cancel = !MessageService.Instance.AskQuestion(EXIT_CONFIRM);
		}


		/// <summary>
		/// The window state is always saved; size and location are saved only when the window is
		/// not maximized, so a maximized session keeps the previously stored bounds.
		/// </summary>
		private void MiroLioMain_Closed(object sender, System.EventArgs e)
		{
			PropertyService propertyService = PropertyService.Instance;
			
			propertyService.SetProperty(
				MiroLioResource.Instance.PROPERTY_COMMON_WINDOW_STATE, 
				this.WindowState.ToString());

			//  Save window size and location in properties 
		
			if(this.WindowState != FormWindowState.Maximized)
			{
				propertyService.SetProperty(
					MiroLioResource.Instance.PROPERTY_COMMON_WINDOW_SIZE, 
					this.Size);
				
				propertyService.SetProperty(
					MiroLioResource.Instance.PROPERTY_COMMON_WINDOW_LOCATION, 
					this.Location);
			}

			// Writes all properties, including the window values set above.
			PropertyService.Instance.SaveProperties();
		}

		private void MiroLioMain_Activated(object sender, System.EventArgs e)
		{
		}

		private void MiroLioMain_Resize(object sender, System.EventArgs e)
		{
		}

		private void OnLoaded(object sender, EventArgs e)
		{
		}
		#endregion


		#region windows form designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlTree = new System.Windows.Forms.Panel();
			this.tbcViewer = new MiroLio.Main.Views.MiroLioTabControl();
			this.pnlViews = new System.Windows.Forms.Panel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.pnlViews.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlTree
			// 
			this.pnlTree.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlTree.Location = new System.Drawing.Point(0, 0);
			this.pnlTree.Name = "pnlTree";
			this.pnlTree.Size = new System.Drawing.Size(200, 493);
			this.pnlTree.TabIndex = 1;
			// 
			// tbcViewer
			// 
			this.tbcViewer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbcViewer.Location = new System.Drawing.Point(8, 4);
			this.tbcViewer.Name = "tbcViewer";
			this.tbcViewer.SelectedIndex = 0;
			this.tbcViewer.Size = new System.Drawing.Size(512, 484);
			this.tbcViewer.TabIndex = 0;
			// 
			// pnlViews
			// 
			this.pnlViews.Controls.AddRange(new System.Windows.Forms.Control[] {
																								   this.tbcViewer});
			this.pnlViews.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlViews.Location = new System.Drawing.Point(200, 0);
			this.pnlViews.Name = "pnlViews";
			this.pnlViews.Size = new System.Drawing.Size(532, 493);
			this.pnlViews.TabIndex = 5;
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(200, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(6, 493);
			this.splitter1.TabIndex = 7;
			this.splitter1.TabStop = false;
			// 
			// MiroLioMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(732, 493);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.splitter1,
																		  this.pnlViews,
																		  this.pnlTree});
			this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.IsMdiContainer = true;
			this.Name = "MiroLioMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Resize += new System.EventHandler(this.MiroLioMain_Resize);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MiroLioMain_Closing);
			this.Load += new System.EventHandler(this.MiroLioMain_Load);
			this.Closed += new System.EventHandler(this.MiroLioMain_Closed);
			this.Activated += new System.EventHandler(this.MiroLioMain_Activated);
			this.pnlViews.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
