/*
 * Finds attributes on a type's public properties by comparing each attribute's exact runtime type
 * with the requested one, so a subclass of the requested attribute type never counts.
 * GetAttributesOfClass gathers every match across all properties. GetAttribute picks the first
 * match from an array the caller already holds. The two property lookups return either the first
 * property carrying a match or all of them. Attributes are read with inherit set to false.
 */
using System;
using System.Collections;
using System.Reflection;

namespace Framework.Core.Util
{
	/// <summary>
	/// Summary description for AttributeUtil.
	/// </summary>
	public class AttributeUtil
	{
		public static Attribute[] GetAttributesOfClass(Type entityType,Type attributeType)
		{
			ArrayList attributes = new ArrayList();

			PropertyInfo[] properties =  entityType.GetProperties() ;

			foreach(PropertyInfo property in properties)
			{
				Attribute[] attrs = Attribute.GetCustomAttributes(property,false);
				for(int i=0;i<attrs.Length;i++)
					if(attrs[i].GetType()==attributeType)
						attributes.Add(attrs[i]);
			}
			Attribute[] atts = new Attribute[attributes.Count];
			for(int i=0;i<attributes.Count;i++)
				atts[i]=(Attribute)attributes[i];

			// The typed ToArray gives an Attribute[] in property order, and an empty array when
			// nothing matched.
			return (Attribute[])attributes.ToArray(typeof(Attribute));

		}

		public static Attribute GetAttribute(Attribute[] attributes,Type wantedType)
		{
			for(int i=0; i<attributes.Length; i++ )
				if(attributes[i].GetType()==wantedType)
					return attributes[i];
			// Null is returned for no match, including when the array is empty.
			return null;
		}
		public static PropertyInfo GetPropertyByAttributeType(Type classType,Type attributeType)
		{
			PropertyInfo[] properties = classType.GetProperties();
			for(int i=0;i<properties.Length;i++)
			{
				Attribute[] attrs = Attribute.GetCustomAttributes(properties[i],false);
				foreach(Attribute  attr in attrs)
					if(attr.GetType()==attributeType)
					   return properties[i];
			}
			return null;
		}

		public static PropertyInfo[] GetPropertiesByAttributeType(Type classType,Type attributeType)
		{
			ArrayList properties = new ArrayList();
			PropertyInfo[] props = classType.GetProperties();
			for(int i=0;i<props.Length;i++)
			{
				Attribute[] attrs = Attribute.GetCustomAttributes(props[i],false);
				foreach(Attribute  attr in attrs)
					if(attr.GetType()==attributeType)
					{
						properties.Add(props[i]);
						// The break stops a property that carries two matching attributes from
						// being added twice.
						break;
					}
			}
			return (PropertyInfo[])properties.ToArray(typeof(PropertyInfo));
		}

	}
}
