/*
 * Looks up localized UI strings by name, using an IResources reader chosen in InitializeService
 * and a cache of resolved values. The Instance getter creates and initializes the singleton at
 * once. That reads the UILanguage property from PropertyService and, for text resources, opens a
 * file whose name contains the language. GetString checks the cache first, then the reader, then
 * expands ${key} references through recursive GetString calls, and caches the expanded text.
 * AddString can put values straight into the cache.
 */
using System;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;

using Framework.Core.Logger;
using Framework.Core.Properties;

namespace Framework.Core.Services.Resources
{
	/// <summary>
    /// Service for resource manage
	/// </summary>
	public class ResourceService : AbstractService
	{
        /// <summary>
        /// Property key read at initialization to choose the language and, for text resources, the
        /// file name.
        /// </summary>
        public static string PROPERTY_UI_LANGUAGE_KEY = "UILanguage";
        public static string LAN_USA                  = "usa";
        public static string LAN_CHN                  = "chn";
        public static string LAN_JPN                  = "jpn";

        /// <summary>
        /// Default returned by the one-argument GetString; reference expansion compares against it
        /// to skip references that cannot be resolved.
        /// </summary>
        private const string UNKNOWN_RESOURCE = "[Unknown Resource]";

        /// <summary>
        /// Matches a ${...} reference; for example "${File}" matches with group content "File".
        /// </summary>
        private static readonly Regex pattern = new Regex(@"\$\{([^\}]*)\}");

        private static ResourceService resourceService = null;

		private IResources resources = null;
		/// <summary>
		/// Name-to-text cache; a missing name reads as null.
		/// </summary>
		private Hashtable cache = null;

		/// <summary>
		/// Chooses the reader built in InitializeService; with TextFile the language-specific file
		/// is opened.
		/// </summary>
		private StringResourceType defaultStringResourceType = StringResourceType.TextFile;

		private string defaultFileName   = "resources";
		private string defaultTxtFileExt = ".properties";

		/// <summary>
		/// When true, uncached lookups return the caller's default without asking the reader.
		/// </summary>
		private bool isDefaultLanguage = false;

		private ResourceService ()
		{
			cache = new Hashtable();
		}

		public static ResourceService Instance
		{
			get
			{
				// Initialization runs right after construction, so the first Instance read already
				// reads PropertyService and opens the resource source.
				if (resourceService == null){
					resourceService = new ResourceService();
					resourceService.InitializeService();
				}
				return ResourceService.resourceService;
			}
		}

		public override void InitializeService ()
		{
			base.InitializeService();

			// Must be non-null, because Equals is called on it on the next line.
			object language = PropertyService.Instance.GetProperty(PROPERTY_UI_LANGUAGE_KEY);

			// Only the exact value "usa" counts as the default language.
			isDefaultLanguage = (language.Equals(LAN_USA));

			switch (this.defaultStringResourceType)
			{
				case StringResourceType.ResFile:
					resources = new ResourcesResFile(null);
					break;
				case StringResourceType.TextFile:

					// For example, language "chn" gives "resources_chn.properties", opened
					// relative to the current directory as the log line shows.
					string defaultResourceFileName = this.defaultFileName + "_" + 
                        language + this.defaultTxtFileExt;

					resources = new ResourcesText(defaultResourceFileName);

                    logger.Info(this, "Read resources from: " + Environment.CurrentDirectory +
                        "\\" + defaultResourceFileName);
					break;
                case StringResourceType.XML:
                    // The XML source uses one file for every language.
                    resources = new ResourcesXML(defaultFileName + ".xml");
                    break;
			}
		}

		public string GetString(string name)
		{
			return GetString(name, ResourceService.UNKNOWN_RESOURCE);
		}

		/// <summary>
		/// Use default resource language
		/// </summary>
		/// <param name="name"></param>
		/// <param name="defaultValue"></param>
		/// <returns></returns>
		public string GetString(string name, string defaultValue)
		{
			string result = (string) this.cache[name];

			// Empty cached values are treated like misses and looked up again.
			if (result == null || result.Length == 0)
			{
				// Can not find String Resource
				if (resources == null){
                    LogManager.Instance.GetLogger().Warning(
                        this, "String resources not found");
					return defaultValue;
				}

				try
				{
					// Returns before the reader is asked, and nothing is cached for the default
					// language.
					if (isDefaultLanguage) return defaultValue;
					// Reader errors, such as ResourcesNotFoundException from an empty text source,
					// fall into the catch below and return the default.
					result = this.resources.GetString(name);
				}
				catch (Exception)
				{
					LogManager.Instance.GetLogger().Warning(this, "String resource '{0}' not found", name);
					return defaultValue;
				}

				// A missing key returns the default and is not cached, so a later call asks the
				// reader again.
				if (result == null) return defaultValue;

				int pos = 0;
				MatchCollection matchCol = pattern.Matches(result);
				if (matchCol.Count > 0)
				{
					StringBuilder builder = new StringBuilder(result.Length * 2);

					foreach (Match match in matchCol)
					{
						// Index + 2 skips "${" and Length - 3 drops "${" and "}". For "Save
						// ${File}", the match at 5 with length 7 gives Substring(7, 4) = "File".
						string key     = result.Substring(match.Index + 2, match.Length - 3);
						// Nested references are resolved through the same cache and expansion.
						string subText = this.GetString(key);

						// pos is not advanced, so an unresolved ${...} stays in the output
						// unchanged as part of the next copied span.
						if (subText == UNKNOWN_RESOURCE) continue;

						builder.Append(result.Substring(pos, match.Index - pos));
						// Copies the literal text before the match, then the resolved text run
						// through StringUtil.TrimShotCutKey.
						builder.Append(Framework.Core.Util.StringUtil.TrimShotCutKey(subText));
						pos = match.Index + match.Length;
					}

					// Adds any text after the last replaced reference.
					if (pos < result.Length) builder.Append(result.Substring(pos, 
											   result.Length - pos));
					result = builder.ToString();
				}

				// Only reader results are cached, stored after expansion.
				this.cache[name] = result;
			}

			return result;
		}

		public void AddString (string key, string value)
		{
			// An existing key is never overwritten, so the first value stored wins.
			if (!this.cache.Contains(key)) this.cache.Add(key, value);
		}

		public bool IsDefaultLanguage
		{
			// Write-only; setting true makes later uncached lookups return defaults.
			set { isDefaultLanguage = value; }
		}
	}
}
