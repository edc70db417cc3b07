using System;
using System.Text;
using Framework.Core.Util;

namespace Framework.Data
{
    public sealed class SqlValueFilter
    {
        public const string ESCAPTE_WORD = "\\";

        private SqlValueFilter()
        {
        }

        private static SqlValueFilter sqlValueFilter = null;
        public static SqlValueFilter Instance
        {
            get
            {
                if (sqlValueFilter == null)
                    sqlValueFilter = new SqlValueFilter();
                return sqlValueFilter;
            }
        }

        /// <summary>
        /// Parallel to SUBSTITUTE_WORDS: index i in one array pairs with index i in the other, so
        /// both need the same length and order.
        /// </summary>
        private string[] ILLEGAL_WORDS = {
		        "?",		// QC mask
	            "#"			// PK mask
        };

        /// <summary>
        /// Each substitute begins with the escape character. This is why Filter doubles backslashes
        /// before substituting.
        /// </summary>
        private string[] SUBSTITUTE_WORDS={
            "\\q",
            "\\s"
        };
        /// <summary>
        /// filter all the illegal words in the 'text' 
        /// and return a new char-array instance
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public string Filter(string text)
        {
            // Order matters. Doubling backslashes first keeps an input "\q" (becoming "\\q") apart
            // from a "?" turned into "\q". Example: "a?b'c" gives "a\qb''c".
            StringBuilder buf = new StringBuilder(text);
            //replace '\' with '\\'
            buf.Replace(ESCAPTE_WORD, ESCAPTE_WORD + ESCAPTE_WORD);
            //substitute all illegal words
            for (int i = 0; i < ILLEGAL_WORDS.Length; i++)
                buf.Replace(ILLEGAL_WORDS[i], SUBSTITUTE_WORDS[i]);
            //optional query condition: replace ' to ''
            buf.Replace("'", "''");
            return buf.ToString();
        }

        /// <summary>
        /// Replace the substitute with the corresponding illegal words.
        /// If need add escape-char, replace the ESCAPTE_WORD with a ESCAPTE_WORD.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public string DeFilter(string text)
        {
            // Splitting on the doubled escape means a restored single backslash is never read as
            // the start of "\q" or "\s". Example: "\\q" gives "\q", not "\?".
            StringBuilder buf = new StringBuilder();
            //split the text with '\\'
            string[] strs = StringUtil.SplitString(text, ESCAPTE_WORD + ESCAPTE_WORD);
            int beginIndex = 0;
            int length = 0;

            for (int i = 0; i < strs.Length; i++)
            {
                // The single backslash that was doubled by Filter goes back between segments.
                if (i > 0) buf.Append(ESCAPTE_WORD);
                buf.Append(strs[i]);
                length = strs[i].Length;
                for (int j = 0; j < SUBSTITUTE_WORDS.Length; j++)
                {
                    // The range covers only the segment just appended, so earlier text, including
                    // the separating backslash, is not rescanned.
                    length = buf.Length - beginIndex;
                    buf.Replace(SUBSTITUTE_WORDS[j], ILLEGAL_WORDS[j], beginIndex, length);
                }
                length = buf.Length - beginIndex;
                buf.Replace("''", "'", beginIndex, length);
                // The next iteration first appends one backslash, so its segment starts one past
                // the current end.
                beginIndex = buf.Length + 1;
            }
            return buf.ToString();
        }

    }
}
