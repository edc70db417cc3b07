namespace Framework.Core.Services.FontService
{
	using System;
	using System.Drawing;
	using System.Globalization;
	
	using Framework.Core.Services.Resources;
	using Framework.Core.Logger;
	/// <summary>
	/// Summary description for FontService.
	/// 
	/// @version 2005.1.2
	/// </summary>
	public class FontService
	{
		public const char FONT_STRING_SPERATOR = ',';
		/// <summary>
		/// Point sizes offered as text for size pickers, in ascending order.
		/// </summary>
		public static readonly string[] FONT_SIZE_SET_LARGE = 
		{"8","9","10","11","12","13","14",
		 "15","16","17","18","20","22","24",
		 "26","28","30","32","34","36","40",
		 "44","48","56","64","72" };

		public static readonly string[] FONT_SIZE_SET_SMALL = 
		{"8","9","10","11","12","13","14",
		 "15","16","17","18","20","22","24",
		 };
		private static FontService fontService = null;
		
		private Font globalTextFont = new Font(new FontFamily("Tahoma"),9);
		private Font globalTitleFont = new Font(new FontFamily("Tahoma"),9,FontStyle.Bold);
					
		public Font GlobalTextFont
		{
			get
			{
				return globalTextFont;
			}
			set
			{
				globalTextFont = value;
			}
		}
		public Font GlobalTitleFont
		{
			get
			{
				return globalTitleFont;
			}
			set
			{
				globalTitleFont = value;
			}
		}	
		
		private FontService()
		{}
		public static FontService Instance
		{
			get
			{
				if( fontService == null)
				{
					fontService = new FontService();
				}
				return fontService;
			}
		}
		/// <summary>
		/// Gets all installed font names.
		/// </summary>
		/// <returns></returns>
		public string[] GetAllFontsName()
		{
			// Looks up the installed font families on every call, so the result follows fonts
			// installed while the program runs.
			FontFamily[] families = FontFamily.Families;
			
			string[] fontsName = new String[families.Length];
			
			for(int i=0; i<families.Length ; i++)  
				fontsName[i] = families[i].GetName(0);

			return fontsName;

		}
		public string FontToString(Font font)
		{
			if( font == null) return "[Unkown Font]";
			// Produces "name,style,size", e.g. "Tahoma,Bold,9"; styles with several flags contain
			// commas of their own, so StringToFont takes the size from the end.
			return font.Name	+ FONT_STRING_SPERATOR
							+ font.Style
							+ FONT_STRING_SPERATOR
							+ font.Size.ToString(CultureInfo.InvariantCulture);
		}
		public Font ToFont(string name,string styleName,string sizeStr)
		{
			FontStyle style = (FontStyle) Enum.Parse(typeof(FontStyle),styleName);
			// A fractional size such as "8.25" from FontToString is read as it was written.
			float size = float.Parse(sizeStr, CultureInfo.InvariantCulture);

			// A family name this machine lacks falls back to the default font.
			Font font = null;
			try
			{
				font = new Font(new FontFamily(name) , size ,style );
			}
			catch(ArgumentException)
			{
			}
		
			if(font == null  )  font = DEFUALT_FONT;
			
			return font;
		}
		public Font StringToFont(string fontString)
		{		
			string[] fontConfig = fontString.Split(FONT_STRING_SPERATOR);
			
			// Fewer than three parts falls back to Arial 9; the parts between the name and the size
			// are the style, e.g. "Bold, Italic".
			if(fontConfig==null || fontConfig.Length <3)
			{
				LogManager.Instance.GetLogger().Debug(this,"Font string format not correct "+fontString);
				 return DEFUALT_FONT;
			}
			else
				return ToFont(fontConfig[0],String.Join(FONT_STRING_SPERATOR.ToString(),fontConfig,1,fontConfig.Length-2),fontConfig[fontConfig.Length-1]) ; 
			
		}
		
		public static readonly Font DEFUALT_FONT = new Font(new FontFamily("Arial"),9);
	}
}
