/*
 * Offers a property-grid drop-down that lists the installed font family names and returns the one
 * the user clicks. EditValue fills a reused, borderless, sorted list box from FontFamily.Families
 * and shows it through the editor service. It then returns the selected name, or the incoming
 * value when nothing is selected. A click on the list closes the drop-down, and GetEditStyle asks
 * for the drop-down style only when a property descriptor is present.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
namespace ThemeBuilder.CssHelper
{
	/// <summary>
	/// Summary description for CssPropertiesFontFamilyUITypeEditor.
	/// </summary>
	public class CssPropertiesFontFamilyUITypeEditor : UITypeEditor
	{
        private ITypeDescriptorContext _context;
        private IServiceProvider _provider;
        /// <summary>
        /// Kept from the latest EditValue call so that ListBox_Click can close the drop-down that
        /// call opened.
        /// </summary>
        internal IWindowsFormsEditorService _editorService;
        /// <summary>
        /// One list box serves every edit, so its items are cleared and refilled on each EditValue
        /// call.
        /// </summary>
        ListBox _listBox;
		public CssPropertiesFontFamilyUITypeEditor()
		{
            _listBox = new ListBox();
            _listBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
		}
        #region The override Methods
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            _context = context;
            _provider = provider;

            IDesignerHost idesignerhost = (IDesignerHost)provider.GetService(typeof(IDesignerHost));

            // Access the Property Browser's UITypeEditor editor service 
            _editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            _listBox.Items.Clear();
            // Sorted makes the list box keep the family names in alphabetical order as they are
            // added.
            _listBox.Sorted = true;
            _listBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            _listBox.Click += new EventHandler(ListBox_Click);
             foreach (FontFamily family in FontFamily.Families)
            {
               this._listBox.Items.Add(family.Name);
            }
            if (_listBox.Items.Count > 0)
            {
                // DropDownControl does not return until the drop-down closes, so the selection
                // below is read only after the user clicks or dismisses the list.
                _editorService.DropDownControl(_listBox);
                
            }
             
             // Clearing the items also clears the selection, so a dismissed list without a click
             // returns the original value unchanged.
             if (_listBox.SelectedItem != null)
                return _listBox.SelectedItem;
  
            return value;
          
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            //若当前属性没有Descriptor描述符，则不显示自定义属性窗口
            if (context != null && context.PropertyDescriptor != null)
                return UITypeEditorEditStyle.DropDown;

            return UITypeEditorEditStyle.None;
        }
        void ListBox_Click(object sender, EventArgs e)
        {  
            _editorService.CloseDropDown();
        }
        #endregion
    }

}
