/*
 * Keeps one shared instance with four image lists, at 16, 32, 48 and 64 pixels in 32-bit colour,
 * and a table from icon key plus size name to an index in the matching list. Instance creates the
 * service and runs InitializeService, which reads named icons from the assembly's resources and
 * passes each to AddIcons. AddIcons renders the icon at each of the four sizes and stores each
 * rendering through AddIcon(key, icon, size). GetIconIndex and GetIcon look entries up by the same
 * composite key, and GetIcon turns the stored bitmap into a new Icon. UnloadService empties the
 * lists and the table together, so any index handed out earlier no longer points at anything.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Reflection;
using System.Collections;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Framework.Core.Logger;

namespace Framework.Core.Services.ImageService {
	public sealed class IconService : ImageService {
		#region Constant fields
		/// <summary>
		/// Matches the -1 that GetIconIndex and AddIcon return when there is no entry.
		/// </summary>
		public const int ICON_NOT_FOUND = -1;

		/// <summary>
		/// Keys for the message icons; each is loaded in InitializeService from the resource named
		/// by its last segment.
		/// </summary>
		public const string INTERNAL_ICON_NAMESPACE = "Core.Service.MessageService.";
		public const string INTERNAL_ICON_ERROR = "Core.Service.MessageService.Error";
		public const string INTERNAL_ICON_QUESTION = "Core.Service.MessageService.Question";
		public const string INTERNAL_ICON_INFORMATION = "Core.Service.MessageService.Information";
		public const string INTERNAL_ICON_WARNING = "Core.Service.MessageService.Warning";

		/// <summary>
		/// Keys for general-purpose icons, each paired in InitializeService with a resource name
		/// and loaded at every size the resource provides.
		/// </summary>
		public const string COMMON_SETTINGS = "Common.Settings";
		public const string COMMON_HELP = "Common.Help";
		public const string COMMON_FAVOURITES = "Common.Favourites";
		public const string COMMON_FIND = "Common.Find";
		public const string COMMON_KEY = "Common.Key";
		public const string COMMON_SHORTCUT = "Common.Shortcut";
		public const string COMMON_REFRESH = "Common.Refresh";
		public const string COMMON_OPENED_FOLDER = "Common.OpenedFolder";
		public const string COMMON_CLOSED_FOLDER = "Common.ClosedFolder";
		public const string COMMON_RECYCLE = "Common.Recycle";
		public const string COMMON_RECYCLE_WITH_RUBBISH = "Common.RecycleWithRubbish";
		public const string COMMON_SHUT_DOWN = "Common.ShutDown";
		public const string COMMON_PRINTER = "Common.Printer";
		public const string COMMON_COMPUTER = "Common.Computer";
		public const string COMMON_FLOPPY = "Common.Floppy";
		public const string COMMON_CDROM = "Common.CDROM";
		public const string COMMON_TERMINAL = "Common.Terminal";
		public const string COMMON_PROPERTY = "Common.Property";
		public const string COMMON_PLAIN_TEXT = "Common.PlainText";
		public const string COMMON_DELETE = "Common.Delete";
		public const string COMMON_INTERNET = "Common.Internet";
		public const string COMMON_INTERNET_USER = "Common.InternetUser";
		public const string COMMON_INTERNET_EMAIL = "Common.Internet.Email";
		public const string COMMON_INTERNET_DOWNLOAD = "Common.Internet.Download";
		public const string COMMON_INTERNET_UPLOAD = "Common.Internet.Upload";
		public const string COMMON_INTERNET_HOMEPAGE = "Common.Internet.Homepage";
		public const string COMMON_USERS = "Common.Users";
		public const string COMMON_STATISTICS = "Common.Statistics";

		/// <summary>
		/// Loaded through AddIcon(key, icon), so it lands only in the list that matches the
		/// resource icon's own width.
		/// </summary>
		public const string DEFAULT_LIVE_VIEW_ITEM = "Controls.ListView.ExListView.DefaultItem";
		#endregion

		#region Members & Startup
		private static IconService serviceInstance		= null;		

		private ImageList iconList16				= new ImageList();
        private ImageList iconList32               = new ImageList();
        private ImageList iconList48               = new ImageList();
        private ImageList iconList64               = new ImageList();
        /// <summary>
        /// Maps the IconSize member name, such as the ToString of IconSize.Icon16, to its image
        /// list; AddIcon finds its target list here.
        /// </summary>
        private Hashtable iconListMap              = new Hashtable();
        /// <summary>
        /// Key is the icon key with the size name appended, e.g. "Common.Help" with Icon32 gives
        /// "Common.HelpIcon32"; value is the image's index in that size's list.
        /// </summary>
        private Hashtable keyIndexMapping          = new Hashtable();

		/// <summary>
		/// Exposes the live list, so indices from GetIconIndex(key, IconSize.Icon16) index straight
		/// into it.
		/// </summary>
		public ImageList IconList16{
			get{
				return this.iconList16;
			}
		}
        public ImageList IconList32
        {
            get
            {
                return this.iconList32;
            }
        }
        public ImageList IconList48
        {
            get
            {
                return iconList48;
            }
        }
        public ImageList IconList64
        {
            get
            {
                return iconList64;
            }
        }

		#endregion
        /// <summary>
        /// Private, so Instance is the only way to get the service; each list gets its size and
        /// depth before anything is added, so every stored image has that size.
        /// </summary>
        private IconService() {

            this.iconList16.ImageSize = new Size(16, 16);
            this.iconList16.ColorDepth = ColorDepth.Depth32Bit;

            this.iconList32.ImageSize = new Size(32, 32);
            this.iconList32.ColorDepth = ColorDepth.Depth32Bit;

            this.iconList48.ImageSize = new Size(48, 48);
            this.iconList48.ColorDepth = ColorDepth.Depth32Bit;

            this.iconList64.ImageSize = new Size(64, 64);
            this.iconList64.ColorDepth = ColorDepth.Depth32Bit;

            iconListMap.Add(IconSize.Icon16.ToString(), iconList16);
            iconListMap.Add(IconSize.Icon32.ToString(), iconList32);
            iconListMap.Add(IconSize.Icon48.ToString(), iconList48);
            iconListMap.Add(IconSize.Icon64.ToString(), iconList64);
        }

		/// <summary>
		/// Created and initialized on first access. An exception from initialization is only shown
		/// in a message box; the instance is kept with whatever icons loaded before the failure,
		/// and initialization is not attempted again.
		/// </summary>
		public static IconService Instance {
			get {
				if ( serviceInstance == null ) {
					serviceInstance = new IconService();
					try {
						serviceInstance.InitializeService();
					} catch(Exception e) {
						System.Windows.Forms.MessageBox.Show("Initialize IconService exception. \r\n" + e.Message);
					}								
				}
				return serviceInstance;
			}
		}

		#region public methods
		
		/// <summary>
		/// The resource base name is the runtime type's full name, looked up in the executing
		/// assembly.
		/// </summary>
		public override void InitializeService() {
            
			ResourceManager resManager = new ResourceManager(base.GetType().FullName, Assembly.GetExecutingAssembly()); 
			if(resManager == null) 
				throw new ServiceIntialFailedException(base.GetType().FullName);			
            
            
			System.Console.WriteLine("IconService.InitializeService");
			// A missing resource makes GetObject yield null, so AddIcons throws; that is logged
			// here and rethrown as ServiceIntialFailedException, and icons added before it stay
			// registered.
			try {
				AddIcons(INTERNAL_ICON_ERROR,(Icon)resManager.GetObject("Error"));
				AddIcons(INTERNAL_ICON_QUESTION,(Icon)resManager.GetObject("Question"));
				AddIcons(INTERNAL_ICON_INFORMATION,(Icon)resManager.GetObject("Information"));
				AddIcons(INTERNAL_ICON_WARNING,(Icon)resManager.GetObject("Warning"));

 
				AddIcons(COMMON_SETTINGS,(Icon)resManager.GetObject("Settings"));
				AddIcons(COMMON_HELP,(Icon)resManager.GetObject("Help"));
				AddIcons(COMMON_FAVOURITES,(Icon)resManager.GetObject("Favourites"));
				AddIcons(COMMON_FIND,(Icon)resManager.GetObject("Find"));
				AddIcons(COMMON_KEY,(Icon)resManager.GetObject("Key"));
				AddIcons(COMMON_SHORTCUT,(Icon)resManager.GetObject("Shortcut"));
				AddIcons(COMMON_REFRESH,(Icon)resManager.GetObject("Refresh"));
				AddIcons(COMMON_OPENED_FOLDER,(Icon)resManager.GetObject("OpenedFolder"));
				AddIcons(COMMON_CLOSED_FOLDER,(Icon)resManager.GetObject("ClosedFolder"));
				AddIcons(COMMON_RECYCLE,(Icon)resManager.GetObject("Recycle"));
				AddIcons(COMMON_RECYCLE_WITH_RUBBISH,(Icon)resManager.GetObject("RecycleWithRubbish"));
				AddIcons(COMMON_SHUT_DOWN,(Icon)resManager.GetObject("ShutDown"));
				AddIcons(COMMON_PRINTER,(Icon)resManager.GetObject("Printer"));
				AddIcons(COMMON_COMPUTER,(Icon)resManager.GetObject("Recycle"));
				AddIcons(COMMON_FLOPPY,(Icon)resManager.GetObject("Floppy"));
				AddIcons(COMMON_CDROM,(Icon)resManager.GetObject("CDROM"));
				AddIcons(COMMON_TERMINAL,(Icon)resManager.GetObject("Terminal"));
				AddIcons(COMMON_PROPERTY,(Icon)resManager.GetObject("Property"));
				AddIcons(COMMON_PLAIN_TEXT,(Icon)resManager.GetObject("PlainText"));
				AddIcons(COMMON_DELETE,(Icon)resManager.GetObject("Delete"));
				AddIcons(COMMON_INTERNET,(Icon)resManager.GetObject("Internet"));	
				AddIcons(COMMON_INTERNET_USER,(Icon)resManager.GetObject("InternetUser"));	
				AddIcons(COMMON_INTERNET_EMAIL,(Icon)resManager.GetObject("Email"));	
				AddIcons(COMMON_INTERNET_DOWNLOAD,(Icon)resManager.GetObject("Download"));	
				AddIcons(COMMON_INTERNET_UPLOAD,(Icon)resManager.GetObject("Upload"));	
				AddIcons(COMMON_INTERNET_HOMEPAGE,(Icon)resManager.GetObject("Homepage"));	
				AddIcons(COMMON_USERS, (Icon)resManager.GetObject("Users"));
				AddIcons(COMMON_STATISTICS,(Icon)resManager.GetObject("Statistics"));
                
                // Stored only in the list picked by casting the icon's pixel width to IconSize,
                // not at all four sizes.
                AddIcon(DEFAULT_LIVE_VIEW_ITEM, (Icon)resManager.GetObject("Notebook"));

			} catch ( Exception e ) {    
				LogManager.Instance.GetLogger().Error(this, e);
                
				throw new ServiceIntialFailedException(this.GetType().Name);
			}
		}

		/// <summary>
		/// Drops every registered icon.
		/// </summary>
		public override void UnloadService() {
			// The lists and the index table are cleared together so that no table entry is left
			// pointing at a removed image.
			foreach (ImageList images in iconListMap.Values)
				images.Images.Clear();
			keyIndexMapping.Clear();
		}

		/// <summary>
		/// Defaults to the 32-pixel size, whereas GetIcon(key) defaults to 16.
		/// </summary>
		public int GetIconIndex(string key) {
			return GetIconIndex(key, IconSize.Icon32);
		}

		/// <summary>
		/// Returns -1 when the key has no entry at this size, e.g. a key added only at 16 pixels
		/// asked for at 48.
		/// </summary>
		public int GetIconIndex(string key, IconSize iconSize) {
            if (keyIndexMapping[key + iconSize] != null)
                return (int)keyIndexMapping[key + iconSize];
            else
                return -1;
		}

        /// <summary>
        /// The first index stored for a key and size wins, and later calls leave it unchanged. A
        /// stored -1 also counts as an entry, so AddIcon then returns -1 for that key and size
        /// without adding anything.
        /// </summary>
        public void AddIconIndex(string key, int index, IconSize iconSize)
        {
            if (keyIndexMapping[key + iconSize] == null)
                keyIndexMapping.Add(key + iconSize, index);
        }

        /// <summary>
        /// 为新建的一个键值（字符串）添加相同的图标的位置索引号
        /// </summary>
        /// <param name="keyNew">新建的键值</param>
        /// <param name="keyOld">图标</param>
        public void AddIconIndex(string keyNew,string keyOld, IconSize iconSize)
        {
            // Gives keyNew the same image as keyOld at one size; when keyOld has no entry there,
            // -1 is stored under keyNew.
            IconService.Instance.AddIconIndex(keyNew, IconService.Instance.GetIconIndex(keyOld, iconSize), iconSize);
        }

        /// <summary>
        /// 根据key值获取icon对象的副本。
        /// </summary>
        /// <returns>
        /// returns a copy of the icon object which corresponds to the key.
        /// </returns>
		public Icon GetIcon(string key) {
			return GetIcon(key, IconSize.Icon16);
		}


        /// <summary>
        /// An icon of its own from an icon handle, which is then released through user32's
        /// DestroyIcon, which only Windows has.
        /// </summary>
        private static Icon IconOfHandle(IntPtr handle)
        {
            // Clone gives the returned Icon its own copy, independent of the handle that
            // FromHandle wraps, so that handle can then be released.
            Icon icon = (Icon)Icon.FromHandle(handle).Clone();
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                DestroyIcon(handle);
            return icon;
        }

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr handle);

        /// <summary>
        /// 从对应大小的ImageList中取得对应key的图标对象
        /// </summary>
        /// <param name="key"></param>
        /// <param name="iconSize"></param>
        /// <returns></returns>
        public Icon GetIcon(string key, IconSize iconSize)
        {
            // Looks up the index, then checks it against that size's list before reading the
            // image.
            int index = GetIconIndex(key, iconSize);

            switch (iconSize)
            {
                case IconSize.Icon16:
                    if (index >= 0 && index < this.iconList16.Images.Count)
                    {
                        //使用Bitmap的GetHicon方法代替Icon类的FromHandle方法
                        //因为后者会抛出异常：Parameter is not Valid 
                        using (Bitmap bmp = (Bitmap)this.iconList16.Images[index])
                            return IconOfHandle(bmp.GetHicon());
                    }
                    else
                        break;
                case IconSize.Icon32:
                    if (index >= 0 && index < this.iconList32.Images.Count)
                    {
                        using (Bitmap bmp = (Bitmap)this.iconList32.Images[index])
                            return IconOfHandle(bmp.GetHicon());
                    }
                    else
                        break;
                case IconSize.Icon48:
                    if (index >= 0 && index < this.iconList48.Images.Count)
                    {
                        using (Bitmap bmp = (Bitmap)this.iconList48.Images[index])
                            return IconOfHandle(bmp.GetHicon());
                    }
                    else
                        break;

                case IconSize.Icon64:
                    if (index >= 0 && index < this.iconList64.Images.Count)
                    {
                        using (Bitmap bmp = (Bitmap)this.iconList64.Images[index])
                            return IconOfHandle(bmp.GetHicon());
                    }
                    else
                        break;
            }
            // Reached for an unknown key, an index outside the list, or a size the switch does not
            // cover.
            return null;
        }


        /// <summary>
        /// A null icon throws with the key in the message. For each size, new Icon(icon, size)
        /// takes the closest image the icon holds, and the rendering is added only when it comes
        /// out at exactly that size, so a source without, say, a 48-pixel image is left out of the
        /// 48 list. A key already present at a size keeps its old image there.
        /// </summary>
        public void AddIcons(string key, Icon icon) {            
            if(icon == null) 
                throw new IconServiceException("Add icon failed : " + key);

            Size size = new Size(16,16);
            Icon icon16 = new Icon(icon, size);
            if(icon16.Size == size)
                AddIcon(key, icon16, IconSize.Icon16);

            size = new Size(32,32);            
            Icon icon32 = new Icon(icon, size);
            if(new Icon(icon, size).Size == size)
                AddIcon(key, icon32, IconSize.Icon32);

            size = new Size(48,48);            
            Icon icon48 = new Icon(icon, size);
            if(new Icon(icon, size).Size == size)
                AddIcon(key, icon48, IconSize.Icon48);
            
            size = new Size(64,64);
            Icon icon64 = new Icon(icon, size);
            if(new Icon(icon, size).Size == size)
                AddIcon(key, icon64, IconSize.Icon64);
        }

        /// <summary>
        /// 添加图标文件
        /// </summary>
        /// <remarks>
        /// 防止根据图标文件抛出异常</remarks>
        public void AddIcon(string key, string filePath)
        {
            // Any failure, such as a missing or unreadable file, is only shown in a message box,
            // so the caller gets no sign that nothing was added.
            try
            {
                Icon icon16 = new Icon(filePath);
                AddIcons(key, icon16);
            }
            catch(Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(key+"----"+ex.ToString());
            }
        }

		/// <summary>
		/// Returns -1 for null; otherwise the icon's width picks the size through a cast to
		/// IconSize.
		/// </summary>
		public int AddIcon(string key, Icon icon)  {
            if (icon == null)
                return -1;
			Size size = icon.Size;
			return AddIcon(key, icon,(IconSize)size.Width);
		}

		/// <summary>
		/// An existing key and size returns its stored index without adding, so a second icon under
		/// the same key is ignored. Otherwise the icon is appended and its index recorded, e.g. a
		/// list holding 3 images gives the new one index 3. Returns -1 for null or for a size with
		/// no list.
		/// </summary>
		public int AddIcon(string key, Icon icon, IconSize iconSize) {
            
			
            if (icon == null)
                return -1;
            if (keyIndexMapping.Contains(key + iconSize.ToString()))
            {
                return (int)keyIndexMapping[key + iconSize.ToString()];
            }

			ImageList images = (ImageList)iconListMap[iconSize.ToString()];
			if (images != null) {
				// The image list stores the icon at the list's ImageSize.
				images.Images.Add(icon);
                keyIndexMapping.Add(key + iconSize.ToString(), images.Images.Count - 1);

                return images.Images.Count - 1;
			}

			return -1;
		}
		#endregion


	}

	/// <summary>
	/// Passes IconService's class name and the message to ServiceException.
	/// </summary>
	public class IconServiceException : ServiceException{
		public IconServiceException(string message): base(typeof(IconService).Name, message){			
		}
	}
}
