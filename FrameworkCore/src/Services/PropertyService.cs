/*
 * Holds the application's properties in one lazily created singleton whose storage comes from
 * DefaultProperties, set up as an XML document source with null file and root names. It also
 * follows the service lifecycle. Initializing raises Initialize. Unloading first saves the
 * property tree and then raises Unload, so Unload handlers run after the save is done.
 */
using System;
using System.IO;

using Framework.Core.Properties;

namespace Framework.Core.Services
{
	/// <summary>
	/// A singletone service for acess properties
	/// </summary>
	public class PropertyService : DefaultProperties, IService
    {
        /// <summary>
        /// String forms under which boolean property values are compared and stored.
        /// </summary>
        public const string PROPERTY_VALUE_TRUE  = "True";
        public const string PROPERTY_VALUE_FALSE = "False";

        private static PropertyService propertyService = null;

        /// <summary>
        /// Passed to the base constructor together with the two null names below.
        /// </summary>
        private const PropertySourceType defaultPropertySourceType = PropertySourceType.XMLDocument;

        private const string propertyFileName = null;
        private const string rootNodeName     = null;

        private string configDirectory = null;

        /// <summary>
        /// Defaults the config directory to the per-user ApplicationData folder with a separator at
        /// the end, so a file name can be added directly.
        /// </summary>
        private PropertyService() : base(defaultPropertySourceType, propertyFileName, rootNodeName)
        {
            configDirectory = System.Environment.GetFolderPath(
                System.Environment.SpecialFolder.ApplicationData) + System.IO.Path.DirectorySeparatorChar;
        }

        public static PropertyService Instance
        {
            get
            {
                if (propertyService == null)
                    propertyService = new PropertyService();

                return PropertyService.propertyService;
            }
        }

		/// <summary>
		/// Settable, so callers can point the directory elsewhere after the singleton is built.
		/// </summary>
		public string ConfigDirectory
		{
			get { return this.configDirectory; }
			set { this.configDirectory = value; }
		}

        public void SaveProperties()
        {
            this.PropertyTree.SaveProperties();
        }

        #region Implements IService

        public virtual void InitializeService()
        {
            OnInitialize(EventArgs.Empty);
        }

        public virtual void UnloadService()
        {
            // Saves first, so Unload handlers see properties already written.
            SaveProperties();
            OnUnload(EventArgs.Empty);
        }

        protected virtual void OnInitialize(EventArgs e)
        {
            // Checks for null because no handler may be attached.
            if (Initialize != null) Initialize(this, e);
        }

        protected virtual void OnUnload(EventArgs e)
        {
            if (Unload != null) Unload(this, e);
        }

        public event EventHandler Initialize;
        public event EventHandler Unload;
        #endregion
    }
}
