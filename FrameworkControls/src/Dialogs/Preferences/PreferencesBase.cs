/*
 * Maps properties marked with PreferenceAttribute to entries in the shared property service. Load,
 * Save and RestoreDefault each find these properties by reflection and treat each property's first
 * custom attribute as its PreferenceAttribute. Dictionary-typed properties map to a group of
 * entries under the attribute key, string arrays map to one entry per name in Keys, and other
 * types map to a single entry with the attribute's default. Save writes every mapped property and
 * then persists the whole store once. Keys must be set before Load or Save handles a string-array
 * property.
 */
#region

using System;
using System.Collections;
using System.Reflection;
using Framework.Core.Properties;
using Framework.Core.Services;
using Framework.Core.Util;
using Logger = Framework.Core.Logger.LogManager;

#endregion

namespace Framework.Controls.Dialogs.Preferences
{
	public abstract class PreferencesBase
	{
		/// <summary>
		/// Entry names for string-array properties: element i of the array pairs with Keys[i].
		/// </summary>
		private string[] keys = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public PreferencesBase()
		{
		}

		public string[] Keys
		{
			get { return this.keys; }
			set { this.keys = value; }
		}

		/// <summary>
		/// ReadPreference from IPropertyService to override inherit class properties
		/// </summary>
		public virtual void Load()
		{
			PropertyInfo[] properties = AttributeUtil.GetPropertiesByAttributeType(GetType(),
				typeof (PreferenceAttribute));
			foreach (PropertyInfo property in properties)
			{
				object[] attribute = property.GetCustomAttributes(false);
				if (attribute != null && attribute.Length > 0)
				{
					PreferenceAttribute preferenceAttribute = (PreferenceAttribute) attribute[0];
					// A dictionary property is replaced by the dictionary the service returns; a
					// null result leaves the property unchanged.
					if (ReflectionHelper.Instance.IsImplemented(property.PropertyType, typeof (IDictionary)))
					{
						IDictionary dicProperties =
							PropertyService.Instance.GetProperties(preferenceAttribute.PropertyKey);
						if (dicProperties == null)
						{
							Framework.Core.Logger.LogManager.Instance.GetLogger().Warning(this, "Failed to load preference setting " + preferenceAttribute.PropertyKey + " as a " +  property.PropertyType);
						}
						else{
							property.SetValue(this, dicProperties, null);
							Framework.Core.Logger.LogManager.Instance.GetLogger().Debug(this, "Load IDictinary preference " + preferenceAttribute.PropertyKey + " to be " + dicProperties);
						}
					}
					else if(property.PropertyType.Equals(typeof(System.String[])))
					{
						IDictionary dicProperties =
							PropertyService.Instance.GetProperties(preferenceAttribute.PropertyKey);
						if (dicProperties == null)
						{
							Framework.Core.Logger.LogManager.Instance.GetLogger().Warning(this, "Failed to load preference setting " + preferenceAttribute.PropertyKey + " as a " +  property.PropertyType);
						}
						else{
							// One value per key; a key the store lacks gives an empty value.
							string[] mergevalue = new String[this.keys.Length];
							for(int i = 0; i < this.keys.Length; i++)
								mergevalue[i] = Convert.ToString(dicProperties[keys[i]]);

							property.SetValue(this, mergevalue, null);
							Framework.Core.Logger.LogManager.Instance.GetLogger().Debug(this, "Load String[] preference " + preferenceAttribute.PropertyKey + " to be String[] object:" + mergevalue);
						}
					}
					else
					{
						// The attribute's default is passed in as the fallback; a null result
						// leaves the property at its field initializer.
						object value = PropertyService.Instance.GetProperty(preferenceAttribute.PropertyKey, preferenceAttribute.DefaultValue);
						if (value == null)
						{
							Framework.Core.Logger.LogManager.Instance.GetLogger().Warning(this, "Failed to load preference setting " + preferenceAttribute.PropertyKey + " as a " +  property.PropertyType + ", use default setting");
						}
						else
						{
							ReflectionHelper.Instance.SetPropertyValue(this, property, value);
							Framework.Core.Logger.LogManager.Instance.GetLogger().Debug(this, "Load preference {0} to be {1}",
								preferenceAttribute.PropertyKey, value);
						}
					}
				}
			}
		}

		/// <summary>
		/// Save Preference to save inherit class properties
		/// </summary>
		public virtual void Save()
		{
			PropertyInfo[] properties = AttributeUtil.GetPropertiesByAttributeType(GetType(),
				typeof (PreferenceAttribute));
			foreach (PropertyInfo property in properties)
			{
				object[] attribute = property.GetCustomAttributes(false);
				if (attribute != null && attribute.Length > 0)
				{
					PreferenceAttribute preferenceAttribute = (PreferenceAttribute) attribute[0];
					object value = property.GetValue(this, null);
					Core.Logger.LogManager.Instance.GetLogger().Debug(this,
						"Save preference " + preferenceAttribute.PropertyKey + " to be " + value);

					if (ReflectionHelper.Instance.IsImplemented(property.PropertyType, typeof (IDictionary)))
					{
						IDictionary props = (IDictionary) value;
						// Copies the entries before writing; for example, entry "w" of property
						// key "X" is stored as "X" + separator + "w".
						foreach (DictionaryEntry item in CollectionUtil.EnumeratorToArray(props.GetEnumerator()))
						{
							string propName = preferenceAttribute.PropertyKey
							                  + DefaultProperties.PROPERTY_PATH_SEPERATOR + item.Key.ToString();
							PropertyService.Instance.SetProperty(propName, item.Value);
						}
					}
					else if(property.PropertyType.Equals(typeof(string[])))
					{
						string[] mergeprops = (string[]) value;
						for(int i = 0; i < this.keys.Length; i++)
						{
							// A missing or short array writes null for the remaining names; for
							// example, Keys {a,b,c} with {"1"} writes "1", null, null.
							string propvalue = (mergeprops == null || i >= mergeprops.Length) ? null : mergeprops[i];
							string propname = preferenceAttribute.PropertyKey + DefaultProperties.PROPERTY_PATH_SEPERATOR + keys[i]; 
                            Logger.Instance.GetLogger().Debug(this, "Save property " + propname +
                                " to be " + propvalue);
							PropertyService.Instance.SetProperty(propname, propvalue);
						}
					}
					else
					{
						PropertyService.Instance.SetProperty(preferenceAttribute.PropertyKey,
						                                                           value);
					}
				}
			}
			// Persists the store once, after every property has been written.
			PropertyService.Instance.SaveProperties();
		}

		/// <summary>
		/// Reset Preference to default values
		/// </summary>
		public virtual void RestoreDefault()
		{
			PropertyInfo[] properties = AttributeUtil.GetPropertiesByAttributeType(GetType(),
				typeof (PreferenceAttribute));
			foreach (PropertyInfo property in properties)
			{
				object[] attribute = property.GetCustomAttributes(false);
				if (attribute != null && attribute.Length > 0)
				{
					PreferenceAttribute preferenceAttribute = (PreferenceAttribute) attribute[0];
					Framework.Core.Logger.LogManager.Instance.GetLogger().Debug(this, "Restore preference " + preferenceAttribute.PropertyKey + " to be: " + preferenceAttribute.DefaultValue);

					// The exception leaves properties handled earlier in the loop already reset
					// and later ones untouched.
					if (ReflectionHelper.Instance.IsImplemented(property.PropertyType, typeof (IDictionary)))
						throw new NotImplementedException(
							"Pending: Need to be implemented when using IDictionary");
					// Assigns the default directly; reflection throws ArgumentException if its
					// type cannot be assigned to the property.
					property.SetValue(this, preferenceAttribute.DefaultValue, null);
				}
			}
		}
	}
}
