/*
 * Preferences page that edits one font per area of a PreferencesFont object. The constructor
 * localizes the labels, builds the controls, takes the shared PreferencesFont from
 * PreferenceHelper and fills the name, style and size lists. Loading turns each area into a combo
 * item holding a Font; choosing an area writes its font's parts into the text boxes, and any list
 * change rebuilds the preview font and stores it in the selected area. Saving turns every area's
 * Font back into a string for Fonts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Framework.Controls.ExTextBox;
using Framework.Controls.ExListBox;
using Framework.Core.Logger;
using Framework.Core.Services.FontService;
using Framework.Core.Services.Resources;

namespace Framework.Controls.Dialogs.Preferences {
	/// <summary>
	/// Summary description for PreferencesPageFont.
	/// </summary>
	public class PreferencesPageFont: PreferencesPage{
		private System.Windows.Forms.Label lblArea;
		private System.Windows.Forms.Label lblFont;
		private System.Windows.Forms.Label lblFontStyle;
		private System.Windows.Forms.Label lblSize;
		private ListBoxBase lstFontName;
		private ListBoxBase lstFontStyle;
		private ListBoxBase lstFontSize;
		private Framework.Controls.ExTextBox.ExTextBox txtFontName;
		private Framework.Controls.ExTextBox.ExTextBox txtFontStyle;
		private Framework.Controls.ExTextBox.ExTextBox txtFontSize;
		private ExComboBox cmbFontArea;
		private System.Windows.Forms.Label previewArea;
		private System.Windows.Forms.Label lblPreview;
		
		protected PreferencesFont PreferencesFont = null;
		
		/// <summary>
		/// English defaults, replaced in the constructor by resource lookups that fall back to
		/// these texts; InitializeComponent copies them into the labels, so the lookups must run
		/// before it.
		/// </summary>
		private string PREF_FONT_AREA = "Area";
		private string PREF_FONT_NAME = "Font";
		private string PREF_FONT_STYLE = "Font Style";
		private string PREF_FONT_SIZE = "Size";
		private string PREF_FONT_PREVIEW = "Preview";

		public PreferencesPageFont(): base() {
			// Init Resource String
			PREF_FONT_AREA = ResourceService.Instance.GetString("PREF_FONT_AREA", PREF_FONT_AREA);
			PREF_FONT_NAME = ResourceService.Instance.GetString("PREF_FONT_NAME", PREF_FONT_NAME);
			PREF_FONT_STYLE = ResourceService.Instance.GetString("PREF_FONT_STYLE", PREF_FONT_STYLE);
			PREF_FONT_SIZE = ResourceService.Instance.GetString("PREF_FONT_SIZE", PREF_FONT_SIZE);
			PREF_FONT_PREVIEW = ResourceService.Instance.GetString("PREF_FONT_PREVIEW", PREF_FONT_PREVIEW);
			InitializeComponent();
			// The cached object is shared: any other caller asking PreferenceHelper for
			// PreferencesFont gets this same instance.
			preferences = PreferenceHelper.Instance.GetPreferenceObject(typeof(PreferencesFont));
			PreferencesFont = preferences as PreferencesFont;
			cmbFontArea.SelectedIndexChanged += new EventHandler(cmbFontArea_SelectedIndexChanged);
			InitFontFamilies();
		}
		
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.cmbFontArea = new ExComboBox();
			this.lblArea = new System.Windows.Forms.Label();
			this.lblFont = new System.Windows.Forms.Label();
			this.lblFontStyle = new System.Windows.Forms.Label();
			this.lblSize = new System.Windows.Forms.Label();
			this.lstFontName = new ListBoxBase();
			this.txtFontName = new Framework.Controls.ExTextBox.ExTextBox();
			this.lstFontSize = new ListBoxBase();
			this.lstFontStyle = new ListBoxBase();
			this.txtFontStyle = new Framework.Controls.ExTextBox.ExTextBox();
			this.txtFontSize = new Framework.Controls.ExTextBox.ExTextBox();
			this.previewArea = new System.Windows.Forms.Label();
			this.lblPreview = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// cmbFontArea
			// 
			this.cmbFontArea.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cmbFontArea.Location = new System.Drawing.Point(112, 16);
			this.cmbFontArea.Name = "cmbFontArea";
			this.cmbFontArea.Size = new System.Drawing.Size(212, 22);
			this.cmbFontArea.DropDownStyle = ComboBoxStyle.DropDownList;
			// 
			// lblArea
			// 
			this.lblArea.Location = new System.Drawing.Point(12, 16);
			this.lblArea.Name = "lblArea";
			this.lblArea.Size = new System.Drawing.Size(88, 20);
			this.lblArea.Text = PREF_FONT_AREA;
			// 
			// lblFont
			// 
			this.lblFont.Location = new System.Drawing.Point(12, 44);
			this.lblFont.Name = "lblFont";
			this.lblFont.Size = new System.Drawing.Size(160, 20);
			this.lblFont.Text = PREF_FONT_NAME;
			// 
			// lblFontStyle
			// 
			this.lblFontStyle.Location = new System.Drawing.Point(188, 44);
			this.lblFontStyle.Name = "lblFontStyle";
			this.lblFontStyle.Size = new System.Drawing.Size(72, 20);
			this.lblFontStyle.Text = PREF_FONT_STYLE;
			// 
			// lblSize
			// 
			this.lblSize.Location = new System.Drawing.Point(276, 44);
			this.lblSize.Name = "lblSize";
			this.lblSize.Size = new System.Drawing.Size(44, 20);
			this.lblSize.Text = PREF_FONT_SIZE;
			// 
			// lstFontName
			// 
			this.lstFontName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lstFontName.ItemHeight = 12;
			this.lstFontName.Location = new System.Drawing.Point(8, 92);
			this.lstFontName.Name = "lstFontName";
			this.lstFontName.Size = new System.Drawing.Size(164, 218);
			//
			// txtFontName
			//
			this.txtFontName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtFontName.IsLoopExist = false;
			this.txtFontName.Location = new System.Drawing.Point(8, 68);
			this.txtFontName.Name = "txtFontName";
			this.txtFontName.Size = new System.Drawing.Size(164, 21);
			this.txtFontName.Text = "";
			// 
			// lstFontSize
			// 
			this.lstFontSize.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lstFontSize.ItemHeight = 12;
			this.lstFontSize.Location = new System.Drawing.Point(272, 92);
			this.lstFontSize.Name = "lstFontSize";
			this.lstFontSize.Size = new System.Drawing.Size(48, 86);
			// 
			// lstFontStyle
			// 
			this.lstFontStyle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lstFontStyle.ItemHeight = 12;
			this.lstFontStyle.Location = new System.Drawing.Point(184, 92);
			this.lstFontStyle.Name = "lstFontStyle";
			this.lstFontStyle.Size = new System.Drawing.Size(76, 86);
			// 
			// txtFontStyle
			// 
			this.txtFontStyle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtFontStyle.IsLoopExist = false;
			this.txtFontStyle.Location = new System.Drawing.Point(184, 68);
			this.txtFontStyle.Name = "txtFontStyle";
			this.txtFontStyle.Size = new System.Drawing.Size(76, 21);
			this.txtFontStyle.Text = "";
			// 
			// txtFontSize
			// 
			this.txtFontSize.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtFontSize.IsLoopExist = false;
			this.txtFontSize.Location = new System.Drawing.Point(272, 68);
			this.txtFontSize.Name = "txtFontSize";
			this.txtFontSize.Size = new System.Drawing.Size(48, 21);
			this.txtFontSize.Text = "";			
			// 
			// previewArea
			// 
			this.previewArea.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.previewArea.Location = new System.Drawing.Point(184, 200);
			this.previewArea.Name = "previewArea";
			this.previewArea.Size = new System.Drawing.Size(136, 104);
			this.previewArea.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblPreview
			this.lblPreview.Location = new System.Drawing.Point(188, 180);
			this.lblPreview.Name = "lblPreview";
			this.lblPreview.Size = new System.Drawing.Size(132, 20);
			this.lblPreview.Text = PREF_FONT_PREVIEW;
			this.lblPreview.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// PreferencesPageFont
			//
			this.Controls.Add(this.lblPreview);
			this.Controls.Add(this.previewArea);
			this.Controls.Add(this.txtFontSize);			
			this.Controls.Add(this.txtFontStyle);
			this.Controls.Add(this.lstFontStyle);
			this.Controls.Add(this.lstFontSize);			
			this.Controls.Add(this.txtFontName);
			this.Controls.Add(this.lstFontName);
			this.Controls.Add(this.lblSize);
			this.Controls.Add(this.lblFontStyle);
			this.Controls.Add(this.lblFont);
			this.Controls.Add(this.lblArea);
			this.Controls.Add(this.cmbFontArea);
			this.Name = "PreferencesPageFont";
			this.Size = new System.Drawing.Size(332, 324);
			
			this.Load += new System.EventHandler(this.PreferencesPageFont_Load);
			this.ResumeLayout(false);
		}
		#endregion

		protected override int SetTabIndexes() {
			// Indexes follow the base value 600: cmbFontArea 601, txtFontName 602, lstFontName
			// 603, txtFontStyle 604, lstFontStyle 605, txtFontSize 606, lstFontSize 607; the
			// returned value, lstFontStyle's plus one, is 606.
			cmbFontArea.TabIndex = base.SetTabIndexes() + 1;
			txtFontName.TabIndex = cmbFontArea.TabIndex + 1;
			lstFontName.TabIndex = txtFontName.TabIndex + 1;
			txtFontStyle.TabIndex = lstFontName.TabIndex + 1;
			lstFontStyle.TabIndex = txtFontStyle.TabIndex + 1;
			txtFontSize.TabIndex = lstFontStyle.TabIndex + 1;
			lstFontSize.TabIndex = txtFontSize.TabIndex + 1;

			return lstFontStyle.TabIndex + 1;
		}
		
		private void InitFontFamilies() {
			lstFontName.Items.AddRange(FontService.Instance.GetAllFontsName());
			
			// Enum.GetNames lists FontStyle in value order, so index 0, selected below, is
			// Regular.
			lstFontStyle.Items.AddRange(Enum.GetNames(typeof(FontStyle)));
				
            lstFontSize.Items.AddRange(FontService.FONT_SIZE_SET_LARGE);
			
			//  Subscribe data exchange between Lists and TextBox
			lstFontName.Subscribe(txtFontName);
			lstFontStyle.Subscribe(txtFontStyle);
			lstFontSize.Subscribe(txtFontSize);
			
		    txtFontName.Subscribe(lstFontName);
		    txtFontStyle.Subscribe(lstFontStyle);
		    txtFontSize.Subscribe(lstFontSize);

			lstFontStyle.SelectedIndex = 0;
			lstFontSize.SelectedIndex = 0;
			lstFontName.SelectedIndex = lstFontName.IndexOf(FontService.DEFUALT_FONT.Name);

			txtFontName.IsLoopExist = true;
			txtFontStyle.IsLoopExist = true;
			txtFontSize.IsLoopExist = true;
				
			// Preview Font
			this.lstFontName.SelectedIndexChanged += new System.EventHandler(this.FontChangeHandler);
			this.lstFontStyle.SelectedIndexChanged += new System.EventHandler(this.FontChangeHandler);
			this.lstFontSize.SelectedIndexChanged += new System.EventHandler(this.FontChangeHandler);
		}

		public override void UpdateValuesFromDataObjectToPage() {
			
			// One combo item per key, labelled from Tags at the same index; with 3 keys and 2
			// fonts the third item gets a null font, replaced by the default font once that area
			// is selected.
			string[] tags = PreferencesFont.Keys;
			string[] fonts = PreferencesFont.Fonts;
			cmbFontArea.Items.Clear();
			for (int i = 0; i < tags.Length; i ++) {
				Font font = (i < fonts.Length) ? 
							FontService.Instance.StringToFont(fonts[i]) : null;
				cmbFontArea.AddItem(PreferencesFont.Tags[i], font);
			}
			// Selecting the first item raises SelectedIndexChanged, which fills the text boxes
			// from that area's font.
			if (cmbFontArea.Items.Count > 0)
				cmbFontArea.SelectedIndex = 0;
		}
		
		public override void StoreValuesFromPageToDataObject() {
			// Update current values first;
			FontChangeHandler(this, new EventArgs() );

			// Store values
			string[] fonts = new string[cmbFontArea.Items.Count];
			for(int i = 0; i < cmbFontArea.Items.Count; i ++) {
				ExComboItem item = cmbFontArea.Items[i] as ExComboItem;
				fonts[i] = (item.Value == null) ? string.Empty :
										FontService.Instance.FontToString((Font) item.Value);
				LogManager.Instance.GetLogger().Debug(this, "Set value " + 
					fonts[i] + " to " +
					this.PreferencesFont.Tags[i] + "[" + 
						this.Preferences.Keys[i] + "]"
					);
				
			}
			PreferencesFont.Fonts = fonts;
		}
		
		// "Font,Style,Size"
		private void cmbFontArea_SelectedIndexChanged(object sender, EventArgs e) {
			ExComboItem item = cmbFontArea.SelectedItem as ExComboItem;
			if (item.Value == null) {
			    // default Font
				LogManager.Instance.GetLogger().Debug(this, "No Font setting for " + item.Name + ", use default Font");
				// The default is stored into the item, so a later save writes it instead of an
				// empty string.
				item.Value = FontService.DEFUALT_FONT;
			}
			string fontStr = FontService.Instance.FontToString((Font) item.Value);
			string[] fontKeys = fontStr.Split(new char[] {','});
			LogManager.Instance.GetLogger().Debug(this, "Font of area " + item.Name + " is " + fontStr);
			// FontToString is expected to give "name,style,size", e.g. "Tahoma,Regular,9", where a
			// style of several flags holds commas too; with fewer than three parts the boxes are
			// left unchanged.
			if (fontKeys == null || fontKeys.Length < 3) {
				LogManager.Instance.GetLogger().Debug(this, "Format of Font string is not correct");
			} else {
				txtFontName.Text = fontKeys[0];
				// Everything between the first and last part is joined back: parts A,B,C,D give
				// name A, style B,C and size D.
				txtFontStyle.Text = String.Join(",", fontKeys, 1, fontKeys.Length - 2);
				txtFontSize.Text = fontKeys[fontKeys.Length - 1];
			}
		}

		private void PreferencesPageFont_Load(object sender, System.EventArgs e) {
			
		}

		private void FontChangeHandler(object sender, System.EventArgs e) {
			// A list without a selection stops the update, leaving the preview and the area's font
			// unchanged.
			if (lstFontName.SelectedItem == null
					|| lstFontStyle.SelectedItem == null
					|| lstFontSize.SelectedItem == null) {
				LogManager.Instance.GetLogger().Warning(this, "No correct Font name, style or size selected ");
				return;
			}

			string selectedFont = lstFontName.SelectedItem.ToString();
			FontStyle selectedStyle= (FontStyle)Enum.Parse(typeof(FontStyle), lstFontStyle.SelectedItem.ToString());
			int selectedSize = int.Parse(lstFontSize.SelectedItem.ToString());
			
			LogManager.Instance.GetLogger().Debug(this, "Select FontStyle: " + selectedStyle);
			try {
				// Building the Font can throw, for example when the family lacks the chosen style;
				// the error is logged and the preview keeps its earlier font.
				previewArea.Font = new System.Drawing.Font(new FontFamily(selectedFont), selectedSize, selectedStyle);
				previewArea.Text = selectedFont;
			} catch(Exception ex) {
				string errStr = "Preview " + selectedFont + " failed, may be this Font family is not support font style: " +
					selectedStyle + " or size: " + selectedSize + ".";
				errStr = errStr + "\r\n" + ex.Message;
				LogManager.Instance.GetLogger().Error(this, errStr );
			}
				
			ExComboItem selectedArea = (ExComboItem) cmbFontArea.SelectedItem;
			if (selectedArea != null) {
				// The preview's font, new or kept after a failure, becomes the selected area's
				// value, which is how list picks reach StoreValuesFromPageToDataObject.
				selectedArea.Value = previewArea.Font;
			}		
		}	
	}
}
