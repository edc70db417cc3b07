/*
 * Reads plain text from the clipboard, returning an empty string when no text format is present.
 */
using System.Windows.Forms;

namespace Framework.Core.Util
{
	public class SystemTools
	{
        public static string GetClipBoardText()
        {
            IDataObject data = Clipboard.GetDataObject();
            
            if( data.GetDataPresent(DataFormats.Text) )
                return (string)data.GetData(DataFormats.Text);
            else
                return "";
        }
	}
}
