/*
 * Reads key=value lines from a UTF-8 text file into a case-insensitive StringDictionary when it is
 * built, and answers lookups from that dictionary. Lines starting with # are skipped, and so are
 * lines without '='. If the file cannot be opened, the dictionary stays null, and GetString then
 * throws ResourcesNotFoundException, as it also does when no valid entries were read.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Text;

using Framework.Core.Logger;

namespace Framework.Core.Services.Resources
{
	/// <summary>
	/// 从属性文件中读取字符串
	/// </summary>
	public class ResourcesText: IResources 
	{
		private const char SEPERATOR = '=';
		private StreamReader reader  = null;
		private StringDictionary resources = null;

		public ResourcesText(string path)
		{
			try
			{
				// If opening fails, the constructor logs and returns, leaving reader and resources
				// null.
				reader = new StreamReader (path, Encoding.UTF8);
			}
			catch(Exception e)
			{
				Console.Write(e);
				LogManager.Instance.GetLogger().Warning(this, "Can not read resoureces from {0}", path);
				return;
			}

			this.resources = new StringDictionary();

			LoadResources();
		}

		public StringDictionary LoadResources()
		{
			try
			{
				string line = reader.ReadLine();

				while(line != null)
				{
					if (line.StartsWith("#"))
					{
                        // Comment
                        line = reader.ReadLine();
						continue;
					}

					// Splits at every '=', but only the first two parts are kept, so "a=b=c"
					// stores key "a" with value "b".
					string[] keyValue = line.Split(SEPERATOR);
					// Catches lines without '=', such as blank lines.
					if(keyValue == null || keyValue.Length < 2) 
					{
                        // Invalid String, may be an empty line 
                        line = reader.ReadLine();
						continue;
					}

					// StringDictionary keys ignore case; a repeated key keeps the last value.
					resources[keyValue[0].Trim()] = keyValue[1].Trim();

					line = reader.ReadLine();
				}
			}
			catch (Exception e)
			{
				// A read error keeps the entries read so far.
				Console.Out.WriteLine(e.Message + e.StackTrace);
			}
			finally
			{
				// The reader is closed after this single pass.
				reader.Close();
			}
			return resources;
		}

		public string GetString (string key)
		{
            if (resources == null || resources.Count == 0) 
                throw new ResourcesNotFoundException();

            // A key that is not present returns null, which ResourceService turns into its
            // default.
            return this.resources[key];
		}
	}
}
