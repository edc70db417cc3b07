/*
 * Static helpers that read the parts of a dot-separated version string and build one from two
 * numbers. Parse failures are logged at debug level and return fixed fallback values instead of
 * throwing.
 */
using System;
using Framework.Core.Logger;

namespace MiroLio.Main.Util
{
	/// <summary>
	/// Description of VersionUtil.
	/// </summary>
	public class VersionUtil
	{
        public const string SEPERATOR = ".";
        /// <summary>
        /// Returned by both GetMajorVersion and GetMinorVersion when parsing fails.
        /// </summary>
        public const int INVALID_MINOR_VERSION = -1;
        public const string INVALID_VERSION = "0.0";
        
        public static int GetMajorVersion( string version )
        {
            // Null or empty input gives 0, not the failure value.
            if( version == null || version.Length <= 0 )
                return 0;
            try
            {
                // Takes the text before the first "."; "3.7" gives 3, while "12" has no dot, so
                // Substring throws and -1 is returned.
                string str = version.Substring( 0, version.IndexOf(".") );
               return Convert.ToInt32(str);
            }
            catch (Exception e)
            {
            	LogManager.Instance.GetLogger().Debug( typeof(VersionUtil) , "Get major version error for: " + version + "\r\n" + e.StackTrace );
            	return INVALID_MINOR_VERSION;
            }
        }
        
        public static int GetMinorVersion( string version )
        {
            if( version == null || version.Length <= 0 )
                return 0;
            try
            {
                // Takes the second dot-separated part: "3.7.2" gives 7, and "3" has no second
                // part, so indexing throws and -1 is returned.
                string str = version.Split(SEPERATOR.ToCharArray())[1];
                int result = Convert.ToInt32(str);
                return result;
            }
            catch (Exception e)
            {
            	LogManager.Instance.GetLogger().Debug( typeof(VersionUtil) , "Get minor version error for: " + version + "\r\n" + e.StackTrace );
            	return INVALID_MINOR_VERSION;
            }
        }
        
        public static string GetPublicVersion( string version )
        {
            if( version == null || version.Length <= 0 )
                return INVALID_VERSION;
            try
            {
                string[] strs = version.Split(SEPERATOR.ToCharArray());
                // Keeps only the first two parts: "3.7.2" gives "3.7"; "3" throws on strs[1] and
                // gives "0.0".
                return strs[0] + SEPERATOR + strs[1];
            }
            catch (Exception e)
            {
            	LogManager.Instance.GetLogger().Debug( typeof(VersionUtil) , "Get public version error for: " + version + "\r\n" + e.StackTrace );
            	return INVALID_VERSION;
            }
        }
        
        public static string toVersionString( int marjorVersion, int minorVersion )
        {
            // toVersionString(3, 7) gives "3.7".
            return marjorVersion + SEPERATOR + minorVersion;
        }
	}
}
