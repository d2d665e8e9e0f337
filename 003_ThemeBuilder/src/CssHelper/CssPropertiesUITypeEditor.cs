/*
 * Supplies a property-grid drop-down whose choices come from a CssPropertiesValuesArgsAttribute
 * placed on the edited property. The attribute carries one comma-separated string. EditValue
 * splits it, fills a reused, borderless list box with the parts and shows it through the editor
 * service. It returns the clicked item, or the incoming value when nothing is picked. The
 * drop-down opens only when the list has entries, and a click on it closes it.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ThemeBuilder.CssHelper
{  
    /// <summary>
    /// Holds the choice list for CssPropertiesUITypeEditor as one comma-separated string. For
    /// example, "a,b" yields the entries "a" and "b", and spaces next to commas are kept because
    /// Split does not trim.
    /// </summary>
    public class CssPropertiesValuesArgsAttribute : Attribute
    {
        string _arguments;
        public CssPropertiesValuesArgsAttribute(string args)
        {         
            _arguments = args;

        }
        public string Arguments
        {
            get { return _arguments; }
        }
    }
    /// <summary>
    /// Summary description for CssPropertiesUITypeEditor.
    /// </summary>
    public class CssPropertiesUITypeEditor : UITypeEditor
	{
        private ITypeDescriptorContext _context;
        private IServiceProvider _provider;
        internal IWindowsFormsEditorService _editorService;
        ListBox _listBox;
		public CssPropertiesUITypeEditor()
		{           
            _listBox = new ListBox();
            _listBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
		}
        #region The override Methods
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            _context = context;
            _provider = provider;
            IDesignerHost idh = provider.GetService(typeof(IDesignerHost)) as IDesignerHost;


            // Access the Property Browser's UITypeEditor editor service 
            _editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            _listBox.Items.Clear();

          
            _listBox.BorderStyle = System.Windows.Forms.BorderStyle.None;


            _listBox.Click += new EventHandler(ListBox_Click);

            string args = "";
            // Looks the attribute up on the edited property's descriptor; when it is absent, args
            // stays empty and no list is built.
            CssPropertiesValuesArgsAttribute ca = (CssPropertiesValuesArgsAttribute)context.PropertyDescriptor.Attributes[typeof(CssPropertiesValuesArgsAttribute)];
            if (ca != null)
            {
                args = ca.Arguments;
            }

       
            // Empty and null arguments are both skipped, so a property without choices gets back
            // its value untouched.
            if (args!=string.Empty && args != null)
            {
                string[] argsplit = args.Split(',');
                for (int i = 0; i < argsplit.Length; i++)
                {
                    this._listBox.Items.Add(argsplit[i]);
                }
            }
 
      
            // With no entries the drop-down is never opened, and control falls through to return
            // the original value.
            if (_listBox.Items.Count > 0)
                _editorService.DropDownControl(_listBox);

           
            
                if (_listBox.SelectedItem != null)
                    return _listBox.SelectedItem;
                else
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
