/*
 * Lazily created singleton holding the program's resource keys and loading its images. InitIcons
 * reads the resources embedded under the class's full name, registering each icon with IconService
 * and the splash bitmap with PictureService under the ICON_ and IMAGE_ constants. Code such as
 * ProjectNode's constructor then passes those keys to IconService, so InitIcons has to run before
 * those lookups.
 */
#region

using System;
using System.Drawing;
using System.Reflection;
using System.Resources;
using Framework.Core.Services;
using Framework.Core.Services.ImageService;
using Framework.Core.Services.MessageService;

#endregion

namespace MiroLio.Main.Resource
{
    public class MiroLioResource
    {
        public const string IMAGE_SPLASH = "MiroLio.Main.Resource.Splash";
        public const string ICON_LOGO = "MiroLio.Main.Resource.Logo";
        public const string ICON_PROJECT = "MiroLio.Main.Resource.Project";
        public const string ICON_SET_WORKING_FOLDER = "MiroLio.Main.Resource.SetWorkingFolder";
        public const string ICON_REFRESH = "MiroLio.Main.Resource.Refresh";
        public const string ICON_UPDATE = "MiroLio.Main.Resource.Update";
        public const string ICON_COMMIT = "MiroLio.Main.Resource.Commit";
        public const string ICON_COMPARE = "MiroLio.Main.Resource.Compare";
        /// <summary>
        /// Property keys under which the main window's state, size and location are saved.
        /// </summary>
        public readonly string PROPERTY_COMMON_WINDOW_STATE = "Common.Window.State";
        public readonly string PROPERTY_COMMON_WINDOW_SIZE = "Common.Window.Size";
        public readonly string PROPERTY_COMMON_WINDOW_LOCATION = "Common.Window.Location";
        /// <summary>
        /// Holds the single instance, created on the first Instance access and reused after.
        /// </summary>
        private static MiroLioResource menuService = null;

        private MiroLioResource()
        {
        }

        public static MiroLioResource Instance
        {
            get
            {
                if (menuService == null)
                {
                    menuService = new MiroLioResource();
                }
                return menuService;
            }
        }

        public void InitIcons()
        {
            ResourceManager manager = null;
            try
            {
                // The resource base name is this class's full name, so the embedded resources must
                // sit under that name in this assembly.
                manager = new ResourceManager(GetType().FullName, Assembly.GetExecutingAssembly());
                if (manager == null)
                {
                    throw new ResourceNotFoundException(GetType().FullName);
                }
            }
            catch (Exception ex)
            {
                Console.Write(ex);
                MessageService.Instance.ShowError(ex, "Resource not found!");
            }
            Console.WriteLine("IconService.InitializeService");
            // Each entry is cast to Icon, so a resource of another type throws
            // InvalidCastException.
            IconService.Instance.AddIcons(ICON_LOGO, (Icon) manager.GetObject("MiroLio"));
            IconService.Instance.AddIcons(ICON_PROJECT, (Icon) manager.GetObject("Project"));
            IconService.Instance.AddIcons(ICON_SET_WORKING_FOLDER, (Icon) manager.GetObject("SetWorkingFolder"));
            // ICON_REFRESH reuses the MiroLio resource, registering the same image as ICON_LOGO.
            IconService.Instance.AddIcons(ICON_REFRESH, (Icon) manager.GetObject("MiroLio"));
            IconService.Instance.AddIcons(ICON_UPDATE, (Icon) manager.GetObject("Update"));
            IconService.Instance.AddIcons(ICON_COMMIT, (Icon) manager.GetObject("Commit"));
            IconService.Instance.AddIcons(ICON_COMPARE, (Icon) manager.GetObject("Compare"));
            // The splash image goes to PictureService as a Bitmap, not as an icon.
            PictureService.Instance.AddBitmap(IMAGE_SPLASH, (Bitmap) manager.GetObject("SplashScreen"));
        }
    }
}
