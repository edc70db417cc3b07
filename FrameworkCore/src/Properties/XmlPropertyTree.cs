namespace Framework.Core.Properties
{

	using System;
	using System.IO;
	using System.Xml;

	using Framework.Core.Logger;
	using Framework.Core.Util;
	
	using Microsoft.Win32;
	
	/// <summary>
	///  The assembly which provides mechanisms to wrap up common operations of configutation file  ,it has some advantages as follow:
	/// 
	/// (1) Easy to get property and change the value.
	/// 
	/// (2) Get Intance with its name,a name sugar like the NameSpace concept.
	/// 
	/// @version 2005.01.20
	/// </summary>
	public class XmlPropertyTree : XmlPropertyFolder
	{
		
		public string  RootNodeTagName 
		{
			set 
			{
				if(value!=null && value.Length != 0)
				{	
					rootNodeTagName = value;
				}
			}
			get
			{
				return rootNodeTagName;
			}
		}
		private   string  rootNodeTagName = "SoftwareProperties"     ;
		
		/// <summary>
		/// Constructs a property tree from a XML file path.
		/// </summary>
		
		public XmlPropertyTree(string path)
		{
			// Relative paths are resolved against the current directory at construction, e.g.
			// ".\Properties.xml" becomes "<current dir>\Properties.xml".
			if(Path.IsPathRooted(path))   
				xmlFilePath = path;
			else if(path.StartsWith(@".\"))
				xmlFilePath = Directory.GetCurrentDirectory()+PathUtil.PATH_SEPERATOR+path.Substring(2);
			else
				xmlFilePath = Directory.GetCurrentDirectory()+PathUtil.PATH_SEPERATOR+path;

			LogManager.Instance.GetLogger().Debug(this,"Set property tree path to be "+xmlFilePath);
			Console.Out.WriteLine("Set property tree path to be "+xmlFilePath);
		}

		/// <summary>
		/// Load all properties.
		/// </summary>
		public override void LoadAllProperties()
		{
			String configPath = xmlFilePath; 
			
			try
			{  
				// Any load failure becomes a PropertyFileLoadException with the cause's message
				// appended.
				doc.Load(configPath);
			}
			catch(Exception exception)
			{
			throw new PropertyFileLoadException("Load Property XML File Error:"+configPath+exception.Message);
			}
			Console.Out.WriteLine("Root XML node name: "+rootNodeTagName);			
			// Only top-level nodes are searched, and the first one whose name equals the root tag
			// becomes this folder.
			foreach(XmlNode childNode in doc.ChildNodes)
			{
				if(childNode.Name == rootNodeTagName )
				{
					folder = childNode;
					break;
					 	
					
				}
			}
			if(folder==null)
				throw new PropertyFolderNotFoundException("Root folder "+rootNodeTagName);
			
			foreach(XmlNode subFolderNode in folder.ChildNodes)
				if(subFolderNode.Name == PROPERTY_LABLE_NAME)
					isNoProperty = false;
			
		}
		
		
		
		
	}
}
