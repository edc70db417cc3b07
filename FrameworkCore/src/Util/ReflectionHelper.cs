/*
 * Reflection helpers reached through one lazily created instance. They create an object of a given
 * type, set a property from the string form of a value, check whether a type equals or implements
 * an interface, and read every public static property value of a type.
 */
using System;
using System.Collections;
using System.Reflection;

namespace Framework.Core.Util
{
	/// <summary>
	/// Summary description for ReflectionHelper.
	/// </summary>
	public class ReflectionHelper
	{

		private ReflectionHelper()
		{
		}

		public static ReflectionHelper Instance
		{
			get
			{
				if (reflectionHelper == null)
					reflectionHelper = new ReflectionHelper();
				return reflectionHelper;
			}
		}

		public object CreateObject(Type type)
		{
			Assembly assemble = Assembly.GetAssembly(type);
			// The assembly is named by its display name, so the type needs a public parameterless
			// constructor. Unwrap takes the object out of the returned ObjectHandle.
			return System.Activator.CreateInstance(assemble.FullName, type.FullName).Unwrap();
		}

		public void SetPropertyValue(
			Object assignee, PropertyInfo property , object value)
		{
			// The value goes through ToString and then Parse, so 42 and "42" both set an int
			// property to 42. "False" parses for a bool but "1" throws FormatException. Any other
			// property type throws NotSupportedException.
			if (property.PropertyType == typeof(int))
				property.SetValue(assignee, int.Parse(value.ToString()), null);
			else if (property.PropertyType == typeof(long))
				property.SetValue(assignee, long.Parse(value.ToString()), null);
			else if (property.PropertyType == typeof(Boolean))
				property.SetValue(assignee, bool.Parse(value.ToString()), null);
			else if (property.PropertyType == typeof(string))
				property.SetValue(assignee, value.ToString(), null);
			else 
				throw new NotSupportedException("Unkown Object type:" + property.PropertyType);
		}

		public bool IsImplemented(Type typeClass, Type typeInterface)
		{
			// Only the type itself or one of its interfaces counts; a base class does not, so a
			// derived class tested against its base class gives false.
			if (typeClass.Equals( typeInterface))
				return true;
			Type[] aInterfaceTypes=typeClass.GetInterfaces();
			foreach(Type t in aInterfaceTypes)
			{
				if (t.Equals( typeInterface))
					return true;
			}
			return false;
		}

		public bool IsImplemented(object obj, Type typeInterface)
		{
			return IsImplemented(obj.GetType(), typeInterface);
		}

		public IList GetAttributeValues(Type typeClass )
		{
			// Only public static properties are read, so the target passed to GetValue is null.
			PropertyInfo[] infos=typeClass.GetProperties(BindingFlags.Static | BindingFlags.Public);
			ArrayList list = new ArrayList();
			for(int i=0;i<infos.Length;i++)
			{
				PropertyInfo info = infos[i];
				list.Add(info.GetValue(null,null));
			}
			return list;
		}


		/// <summary>
		/// Filled on the first read of Instance, and shared by every later read.
		/// </summary>
		private static ReflectionHelper reflectionHelper= null;
	}
}
