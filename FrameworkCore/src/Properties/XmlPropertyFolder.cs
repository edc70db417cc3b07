/*
 * Treats one element of a shared XmlDocument as a property folder. Child elements named "Property"
 * with key and value attributes are its properties, and any other child element is a sub-folder.
 * Every wrapper made from a folder shares its document and file path, so edits land in one
 * in-memory tree, which reaches disk only through SaveProperties.
 */
namespace Framework.Core.Properties
{
	using System;
	using System.Xml;
	using System.Collections;
	public class XmlPropertyFolder:IPropertyFolder
	{
		public const string PROPERTY_LABLE_NAME ="Property";

		public string XmlFilePath
		{
			get
			{
				return xmlFilePath;
			}
			set
			{
				xmlFilePath=value;
			}
		}
		public string Name
		{
			get
			{
				return folder.Name;
			}
		}
		public bool IsNoProperty
		{
			get
			{
				return isNoProperty;
			}
		}

		protected string xmlFilePath=string.Empty;
		protected bool isNoProperty = true;
	
		protected XmlDocument doc = null;
		protected XmlNode folder = null;
		
		/// <summary>
		/// Leaves folder null with an empty document; a subclass must set folder, as
		/// XmlPropertyTree's loading does.
		/// </summary>
		protected XmlPropertyFolder()
		{
			doc = new XmlDocument();
		}
		public XmlPropertyFolder(XmlDocument doc , string xmlFilePath , XmlNode folder)
		{
			this.doc = doc;
			this.xmlFilePath = xmlFilePath;
			this.folder = folder;
		}

		public void CreateProperty(string key, string value)
		{
			Console.Out.WriteLine("Create new property: "+key+"="+value);
			
			XmlElement newPropertyNode=doc.CreateElement(PROPERTY_LABLE_NAME);
			XmlAttribute keyAttri=doc.CreateAttribute("key");
			keyAttri.InnerText=key;
			XmlAttribute valueAttri=doc.CreateAttribute("value");
			valueAttri.InnerText=value;
			
			newPropertyNode.Attributes.Append(keyAttri);
			newPropertyNode.Attributes.Append(valueAttri);
			// The new element goes last, and no check for an existing key is made here;
			// SetProperty does that check.
			folder.AppendChild(newPropertyNode);
		}

		public bool RemoveProperty(string name)
		{
			foreach(XmlNode childNode in folder.ChildNodes)
			{
				// Non-element children such as comments have no attributes.
				XmlAttribute propertyItem= childNode.Attributes == null ? null : childNode.Attributes["key"];
				
				if(childNode.Name == PROPERTY_LABLE_NAME && propertyItem != null && propertyItem.InnerText.Equals(name))
				{
					folder.RemoveChild(childNode);
					// Only the first match is removed, and returning at once stops the loop from
					// going on over the changed child list.
					return true;
				}

			}
			return false;
		}
		public void RemoveAllProperty()
		{
			// Walking backwards keeps the indexes of unvisited children valid as later ones are
			// removed; sub-folders stay.
			for(int i=folder.ChildNodes.Count-1; i>=0  ; i--)
			{
				XmlNode childNode = folder.ChildNodes.Item(i);
				Console.Out.WriteLine(childNode);
				if(childNode.Name== PROPERTY_LABLE_NAME)
					folder.RemoveChild(childNode);
			}
		}

		public string GetProperty(string key)
		{
			foreach(XmlNode childNode in folder.ChildNodes)
			{
				if(childNode.Name == PROPERTY_LABLE_NAME) 
				{
					XmlAttribute keyAttri= childNode.Attributes["key"];
					// The first matching entry wins; a missing key gives String.Empty.
					if(keyAttri != null && keyAttri.InnerText.Equals(key))
									return childNode.Attributes["value"].InnerText;
				
				}
			}
			return string.Empty;
		}
		public IDictionary GetProperties()
		{
			Hashtable properties = new Hashtable(folder.ChildNodes.Count);
			int i=0;
			foreach(XmlNode childNode in folder.ChildNodes)
			{
				
			 // Any child with a key attribute counts, whatever its name. Two entries with the same
			 // key make Hashtable.Add throw ArgumentException.
			 XmlAttribute keyAttri = childNode.Attributes == null ? null : childNode.Attributes["key"];
				if(keyAttri != null) 
					properties.Add(keyAttri.InnerText,childNode.Attributes["value"].InnerText);
			i++;
			}
			return properties;
		}
		public void SetProperty(string key, string value)
		{
			// Comment and text nodes in the folder are passed over.
			foreach(XmlNode childNode in folder.ChildNodes)
			{
				if(childNode.Name == PROPERTY_LABLE_NAME) 
				{
					XmlAttribute keyAttri = childNode.Attributes["key"];
					if(keyAttri != null && keyAttri.InnerText.Equals(key))
					{
						((XmlElement)childNode).SetAttribute("value",value);
						return;
					}
				}
			}
			// With no match the property is appended, so SetProperty both updates and creates.
			this.CreateProperty(key,value);			
		}
		public IPropertyFolder[] GetSubFolders()
		{
			ArrayList subFolders = new ArrayList();
			
			foreach(XmlNode childNode in folder.ChildNodes)
			{
				// Text and comment nodes are skipped; each call builds new wrappers over the same
				// nodes.
				if(childNode.Name != PROPERTY_LABLE_NAME && childNode is XmlElement)
					subFolders.Add(childNode);
			}
			
			XmlPropertyFolder[] folders = new XmlPropertyFolder[subFolders.Count]; 

			for(int i=0;i<folders.Length; i++)
			{
				folders[i]=new XmlPropertyFolder(doc,xmlFilePath,(XmlNode)subFolders[i]);
			}
			return folders;			
			
		}
		public IPropertyFolder GetSubFolder(string name)
		{
			XmlNode subFolder = null;
			foreach(XmlNode childNode in folder.ChildNodes)
			{
				// Given <Command><Property key="a" value="1"/></Command>, GetSubFolder("Command")
				// gives a folder whose IsNoProperty is false; a name with no match gives null.
				if(childNode.Name != PROPERTY_LABLE_NAME && childNode.Name == name)
				{
					subFolder = childNode;
					break;
				}
			}
			if(subFolder != null)
			{
				XmlPropertyFolder propertyFolder = new XmlPropertyFolder(doc,xmlFilePath,subFolder);
				foreach(XmlNode childNode in subFolder.ChildNodes)
					if(childNode.Name == PROPERTY_LABLE_NAME)
					{
						propertyFolder.isNoProperty = false;
						break;
					}
					
				return propertyFolder;
			}
			return null;

			
		}
		public IPropertyFolder CreateSubFolder(string name)
		{
			// An element is appended even if one of that name exists, and CreateElement throws
			// XmlException for an invalid XML name.
			XmlElement newNode = doc.CreateElement(name);
			folder.AppendChild(newNode);
			return new XmlPropertyFolder(doc,xmlFilePath,newNode); 
			
		}
		public IPropertyFolder RemoveSubFolder(string name)
		{
			foreach(XmlNode childNode in folder.ChildNodes)
			{
				if(childNode.Name != PROPERTY_LABLE_NAME && childNode.Name == name)
				{
				  XmlNode oldNode = folder.RemoveChild(childNode);
				  // The returned wrapper points at the detached node, which is no longer in the
				  // document that gets saved.
				  return new XmlPropertyFolder(doc,xmlFilePath,oldNode); 
				  
				}

			}
			return null ; // not found
		}
		
		public void SaveProperties()
		{
			// Writes the whole shared document, not just this folder.
			doc.Save(xmlFilePath);
		}


		public virtual void LoadAllProperties()
		{
			throw new NotImplementedException("Method LoadAllProperties() has not been implemented!");
		}		
		
		
		
		
	}
}
