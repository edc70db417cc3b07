/*
 * Keeps one lazily created instance that records the current user's application-data folder as its
 * configuration directory, and implements the IService lifecycle only by raising events.
 * InitializeService and UnloadService each go through a protected virtual raiser, which passes the
 * service itself as sender and EventArgs.Empty to the Initialize or Unload subscribers.
 * ConfigDirectory can be replaced at any time.
 */
using System;
using System.Resources;
using System.Xml.Serialization;
using System.IO;


namespace Framework.Core.Services
{
    public class StringResourceService : IService
    {
        private static StringResourceService propertyService = null;

        private const string propertyFileName = "ApplicationResource";
        private const string propertyExtention = "properties";


        //Config file and directory

        private string configDirectory = null;
        //Properties data
        private string language = null;





        #region Compensating

        /// <summary>
        /// The constructor is private, so the only way to get an instance is through Instance. The
        /// separator is appended so that a file name can be concatenated straight onto the
        /// directory.
        /// </summary>
        private StringResourceService()
        {
            configDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                + Path.DirectorySeparatorChar;
        }

        public static StringResourceService Instance
        {
            get
            {
                // The first read creates the instance, and every later read returns that same
                // object.
                if (propertyService == null)
                    propertyService = new StringResourceService();
                return propertyService;
            }
        }

        public string ConfigDirectory
        {
            get { return configDirectory; }
            set { configDirectory = value; }
        }

        #endregion

        #region Implementation of IService
        public virtual void InitializeService()
        {
            OnInitialize(EventArgs.Empty);
        }

        public virtual void UnloadService()
        {
            OnUnload(EventArgs.Empty);
        }

        protected virtual void OnInitialize(EventArgs e)
        {
            // Checking for subscribers first means raising the event with no handlers attached
            // does nothing, instead of throwing NullReferenceException.
            if (Initialize != null)
            {
                Initialize(this, e);
            }
        }

        protected virtual void OnUnload(EventArgs e)
        {
            if (Unload != null)
            {
                Unload(this, e);
            }
        }

        #endregion

        #region Event area (registe service event)

        public event EventHandler Initialize;
        public event EventHandler Unload;

        #endregion
    }
}
