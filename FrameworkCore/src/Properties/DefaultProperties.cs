namespace Framework.Core.Properties
{
	using System;
	using System.Collections;
	using System.Diagnostics;
	using Framework.Core.Logger;
	using Framework.Core.Util;

	/// <summary>
	/// Default implementation of IProperties.
	/// </summary>
	public class DefaultProperties :IProperties
	{

		/// <summary>
		/// Property keys are dot-separated folder paths ending in the property name, e.g.
		/// "Command.Timeout".
		/// </summary>
		public static readonly char PROPERTY_PATH_SEPERATOR ='.';
		
		private const int DEFAULT_CACHE_SIZE = 32; 		// Cache 32 properties ,by default.
		private const string DEFAULT_XML_FILE_PATH = "Properties.xml";
		private const string DEFAULT_REG_SOFTWARE_NAME = "RalraLio";
		/// <summary>
		/// Cache properties.
		/// </summary>
		private Hashtable propertiesCache = new Hashtable(DEFAULT_CACHE_SIZE);

		private IPropertyFolder propertyTree=null;
		/// <summary>
		/// If we should create a new folder if the folder is not found ,by default ,
		/// we will create a new folder.
		/// </summary>
		private bool create = true;

		protected DefaultProperties(){}


		/// <summary>
		/// Any source type other than XMLDocument or Registry leaves propertyTree null, and later lookups
		/// then fail on it.
		/// </summary>
		public DefaultProperties(PropertySourceType propertySourceType,string path,string rootNodeName)
		{
			if(propertySourceType == PropertySourceType.XMLDocument)
			{
				// A relative path is resolved against the current directory by XmlPropertyTree.
				if(path==null || path.Length==0) path=DEFAULT_XML_FILE_PATH;
				propertyTree = new XmlPropertyTree(path);
				((XmlPropertyTree)propertyTree).RootNodeTagName=rootNodeName;
				// The XML file is read at construction, so a missing or unreadable file throws
				// PropertyFileLoadException here.
				propertyTree.LoadAllProperties();
			}
			else if(propertySourceType==PropertySourceType.Registry)
			{
				if(path==null || path=="") path = DEFAULT_REG_SOFTWARE_NAME;
				propertyTree = new RegPropertyTree(path);
			}
		}
	
		/// <summary>
		/// Gets subfolder names of a given folder.
		/// </summary>
		/// <param name="parentFolderName"></param>
		/// <returns></returns>
		public string[] GetFolderNames(string parentFolderName)
		{
			// The whole argument is treated as a folder path; missing folders are created along
			// the way while Create is true.
			IPropertyFolder folder = GetFolderByDirPath(parentFolderName,this.PropertyTree);
			IPropertyFolder[] foldersArray = folder.GetSubFolders();
			string[] namesArray = new String[foldersArray.Length];
			
			for(int i=0;i<foldersArray.Length ;i++)
				namesArray[i]=foldersArray[i].Name;

			return namesArray;
		}
		public void CreateFoldersByPath(string path)
		{}

		/// <summary>
		/// Get folder by path
		/// </summary>
		/// <param name="path">like "Command.FmGetNocReceivedCommand"</param>
		private IPropertyFolder GetFolderByPath(string path,IPropertyFolder propertyTree)
		{
			// For "Command.Timeout" this returns the folder "Command"; a key without a dot
			// resolves to the root folder.
			int lastDot = path.LastIndexOf(PROPERTY_PATH_SEPERATOR);
			if(lastDot<0) return propertyTree;
			string folderPath = path.Substring(0,lastDot);

			return GetFolderByDirPath(folderPath,propertyTree);
		}
		/// <summary>
		/// Get folder by its path , like "Command.FmGetNocReceivedCommand"
		/// </summary>
		/// <param name="path"></param>
		/// <param name="propertyTree"></param>
		/// <returns></returns>
		private IPropertyFolder GetFolderByDirPath(string folderPath,IPropertyFolder propertyTree)
		{
			string[] folderNames = folderPath.Split(PROPERTY_PATH_SEPERATOR);
			int index = 0;
			return GetSubFolder(folderNames,index,propertyTree);
		}
		/// <summary>
		/// Get subfolder of a given parentFolder
		/// </summary>
		/// <param name="folderNames"></param>
		/// <param name="index"></param>
		/// <param name="parentFolder"></param>
		/// <returns></returns>
		private IPropertyFolder GetSubFolder(string[] folderNames,int index,IPropertyFolder parentFolder)
		{
			// Recurses one path segment per call; with Create false a missing segment gives null,
			// and the next level then fails on it.
			IPropertyFolder subFolder = parentFolder.GetSubFolder(folderNames[index]);
			if(subFolder == null)
			{
				LogManager.Instance.GetLogger().Debug(this,"Create ? {0}",create);
				if(create) subFolder = parentFolder.CreateSubFolder(folderNames[index]);
			}
			// Returns once the last segment of the path has been reached.
			if(index < folderNames.Length-1)
				return GetSubFolder(folderNames,index+1,subFolder);		
			else
				return subFolder;
		}		
		
		
		/// <summary>
		/// Gets all properies whose name is the sequence of folder node names seperated by "."(dots) .
		/// If found nothing,an empty hashtable will be returned .
		/// </summary>
		/// <param name="parseName">name</param>
		/// <returns>result properties</returns>
		public IDictionary GetProperties(string key)
		{		
			// The key names a folder, not a property, e.g. "Command" returns all properties stored
			// under that folder.
			IPropertyFolder folder =GetFolderByDirPath(key,this.propertyTree);
			
			return folder.GetProperties();
		}
		/// <summary>
		/// Gets property according to its name .
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public Object GetProperty(String key,Object defaultValue)
		{
			// Cached values are returned as strings, including cached defaults.
			if(propertiesCache.ContainsKey(key)) 
				return propertiesCache[key].ToString();

			
			IPropertyFolder folder = GetFolderByPath(key,propertyTree);
			if(folder == null)
				throw new PropertyFolderNotFoundException(key);

			// Takes the text after the last dot, e.g. "Command.Timeout" gives "Timeout".
			String subKey = key.Substring(key.LastIndexOf(PROPERTY_PATH_SEPERATOR)+1);
			String value = folder.GetProperty(subKey);
			
			// An empty stored value is treated like a missing one, so the default is used instead.
			if(value != null && value!=string.Empty) 
			{
				// Add throws if the key is already present; reaching this point requires a cache
				// miss, so the key is new.
				propertiesCache.Add(key,value);
				return value.ToString();
			}
			else
			{
				Console.WriteLine("Property "+key+" not found , Add default property : "+defaultValue+" to service!");    			
				//Add default property
				if(defaultValue != null)
					propertiesCache.Add(key,defaultValue);
				// A null default is not cached and gives null.
				return defaultValue == null ? null : defaultValue.ToString();
			}
			
			
		}
		/// <summary>
		/// Gets property according to its name.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public Object GetProperty(String key)
		{
			// Callers of this overload get the literal "[Default Value]" text when the property is
			// absent.
			return GetProperty(key,"[Default Value]");
		}
		public int GetProperty(string key , int defaultValue)
		{
			// The typed overloads round-trip through text, so a stored value that does not parse
			// as the requested type throws a FormatException.
			return int.Parse(GetProperty(key,(object)defaultValue).ToString()) ;
		}
		public bool GetProperty(string key , bool defaultValue)
		{
			return bool.Parse(GetProperty(key,(object)defaultValue).ToString()) ;
		}
		public short GetProperty(string key , short defaultValue)
		{
			return short.Parse(GetProperty(key,(object)defaultValue).ToString()) ;
		}
		public byte GetProperty(string key , byte defaultValue)
		{
			return byte.Parse(GetProperty(key,(object)defaultValue).ToString()) ;
		}
		public string GetProperty(string key , string defaultValue)
		{
			return GetProperty(key,(object)defaultValue).ToString() ;
		}
		public Enum GetProperty(string key , Enum defaultValue)
		{
			// The stored text must name a member of the default value's enum type.
			return (Enum) Enum.Parse(defaultValue.GetType(),GetProperty(key,(object)defaultValue).ToString());
		}

		/// <summary>
		/// Sets a property's value .
		/// </summary>
		/// <param name="parseName">property name</param>
		/// <param name="value">property value</param>
		public void SetProperty(string key , Object value)
		{
			// A key that is not cached yet gives null here, so a new value always counts as
			// changed; a null value throws on Equals.
			object oldValue = propertiesCache[key];
			
			if(!value.Equals(oldValue))
			{
				// The cache is updated before the folder is resolved, so it keeps the new value
				// even if the folder lookup then throws.
				propertiesCache[key]=value;
				IPropertyFolder folder = GetFolderByPath(key,this.propertyTree);
				if(folder!=null) 
				{
					// The change is written to the in-memory tree only; SaveProperties must be
					// called to persist it.
					folder.SetProperty(StringUtil.GetTail(key,PROPERTY_PATH_SEPERATOR),value.ToString());
					OnPropertyChanged(new PropertyEventArgs(this,key,oldValue,value));
				}
				else
				{
					throw new PropertyFolderNotFoundException(key);
				}
			}
			else
			{
				LogManager.Instance.GetLogger().Debug(this,"The value of property \""+key+"\" has already been \""+value+"\"");
			}
		}
		/// <summary>
		/// Sets the value of a property folder .
		/// </summary>
		/// <param name="folderNodePath"></param>
		/// <param name="value"></param>
		public void SetProperties(string folderNodePath , object[] values)
		{
			object oldValue = propertiesCache[folderNodePath];
			// The array is compared by reference, so a new array with the same contents still
			// counts as a change.
			if(!values.Equals(oldValue))
			{
				propertiesCache[folderNodePath]=values;
				IPropertyFolder folder = GetFolderByPath(folderNodePath,this.propertyTree);
				if(folder!=null) 
				{	
					// The folder's properties are replaced by keys "0", "1", "2" and so on, one
					// for each array element in order.
					folder.RemoveAllProperty();
					for(int i=0; i<values.Length ; i++)
					{
						folder.SetProperty(i.ToString(),values[i].ToString());
					}
					OnPropertyChanged(new PropertyEventArgs(this,folderNodePath,oldValue,values));
				}
				else
				{
					throw new PropertyFolderNotFoundException(folderNodePath);
				}
			}
			else
			{
				LogManager.Instance.GetLogger().Debug(this,"The value of property \""+folderNodePath+"\" has already been \""+values+"\"");
			}
		}
		
		
		public void RemoveProperty(string key)
		{
			IPropertyFolder folder = GetFolderByPath(key , this.propertyTree);
			
			
			if(folder != null)
			{
				// A property that could not be removed leaves the cache untouched and throws.
				if(folder.RemoveProperty(StringUtil.GetTail(key,PROPERTY_PATH_SEPERATOR)))
					propertiesCache.Remove(key);
				else
					throw new PropertyException("Failed to remove property: "+key);
				
			}else
			{
				throw new PropertyFolderNotFoundException(key);
			}
			
		}
		/// <summary>
		/// Clones itself.
		/// </summary>
		public IProperties Clone( )
		{
			// The copy reads and writes the same tree; its cache is its own.
			DefaultProperties properties = new DefaultProperties();
			properties.propertyTree = this.propertyTree;
			properties.propertiesCache = (Hashtable)this.propertiesCache.Clone() ;
			return properties;
			
			
		}
		///Property event.
		protected virtual void OnPropertyChanged(PropertyEventArgs e)
		{
			// Handlers run on the caller's thread, after the tree has been updated.
			if (PropertyChanged != null)
			{
				PropertyChanged(this,e);
			}
		}
		

		public event PropertyEventHandler PropertyChanged;


		public IPropertyFolder PropertyTree
		{
			get
			{
				return propertyTree;
			}
		}	

		public bool Create
		{
			get
			{
				return create;
			}
			set
			{
				create=value;
			}
		}

	}
}
