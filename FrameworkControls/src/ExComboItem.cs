/*
 * Holds a display name, a value that ExComboBox publishes when the item is selected, and a
 * category that ExComboBox compares with its filter; ToString returns the name, which is the text
 * drawn in the list.
 */
namespace Framework.Controls
{
    /// <summary> 
    /// Item of an <code>ExComboBox</code>, and it is associated with
    /// a item name, a value and its <code>Category</code>.
    /// </summary> 
    public sealed class ExComboItem
    {
        private string name;
        private object value;
        private string category;

        public string Name
        {
            get{return this.name;}
            set{this.name=value;}
        }

        public object Value
        {
            get{return value;}
            set{this.value=value;}
        }

        public string Category
        {
            get{return this.category;}
            set{this.category=value;}
        }

        /// <summary>
        /// Leaves Category null, so the item is listed only while the box's filter is empty.
        /// </summary>
        public ExComboItem(string name, object value)
        {
            this.name = name;
            this.value = value;
        }

        public ExComboItem(string name, object value, string category)
        {
            this.name = name;
            this.value = value;
            this.category = category;
        }

        public override string ToString()
        {
            return name;
        }
    }
}
