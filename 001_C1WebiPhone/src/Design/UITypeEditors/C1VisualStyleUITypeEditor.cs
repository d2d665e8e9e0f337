/*
 * Offers a designer drop-down of visual styles for a control implementing IC1ThemeSupport and
 * writes the choice back to the control. EditValue lists the control's embedded style names and
 * every subfolder of its visual style path that holds a styles.css for the control's type. It
 * preselects the current style and shows the list. Clicking an item sets VisualStyle and
 * UseEmbeddedVisualStyles through property descriptors, and EditValue returns the selected item's
 * value.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.ComponentModel.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using C1.Web.iPhone;
using Control = System.Web.UI.Control;
using ListBox = System.Windows.Forms.ListBox;
using BorderStyle = System.Windows.Forms.BorderStyle;

namespace C1.Web.iPhone.Design.UITypeEditors
{
    //------------------------------------------------------------------------------------
	public class C1VisualStyleUITypeEditor : UITypeEditor
	{
		/// <summary>
		/// The control being edited; each EditValue call sets it and the click handler reads it.
		/// </summary>
		internal IC1ThemeSupport _ctl;
        //------------------------------------------------------------------------------------
		#region Fields
		private ITypeDescriptorContext _context;
		internal IWindowsFormsEditorService _service;
		private ListBox _lb;
		#endregion

		#region Constructor
		//------------------------------------------------------------------------------------
		public C1VisualStyleUITypeEditor()
		{
			_lb = new ListBox();
			_lb.BorderStyle = BorderStyle.None;
		}
		#endregion

		#region overriding UITypeEditor functions
		/// <summary>
		/// The override of EditValue function for the MSDN help please refer to 
		/// MSDN-> .NET Framework Class Library -> System.Drawing.Design -> UITypeEditor -> EditValue
		/// </summary>
		//------------------------------------------------------------------------------------
		public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
		{
			// The primary selection is tried first, and context.Instance only as a fallback.
			// Without a theme-capable control the value is returned unchanged.
			_ctl = GetControlFromService(provider) as IC1ThemeSupport;
			if (_ctl == null)
			{
				_ctl = context.Instance as IC1ThemeSupport;
				if (_ctl == null)
					return value;
			}

			_context = context;

			IDesignerHost host = (IDesignerHost)provider.GetService(typeof(IDesignerHost));
			_service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

			_lb.Items.Clear();
			_lb.Sorted = true;
			_lb.BorderStyle = BorderStyle.None;
			_lb.Click += new EventHandler(this.ListBox_Click);

			string[] emblibs = _ctl.EmbeddedVisualStyles;
			if (emblibs != null)
			{
				for (int i = 0; i < emblibs.Length; i++)
				{
					// Type 0 marks an embedded style, and the click handler uses it to switch
					// UseEmbeddedVisualStyles on.
					LibraryListItem el = new LibraryListItem(emblibs[i], emblibs[i], 0);
					_lb.Items.Add(el);
				}
			}

			// 1. Resolve Path
			string dirPath = Common.ResolvePhysicalPath((Control)_ctl, _ctl.VisualStylePath);
			//2. Ensure directory exist.
			dirPath = dirPath.TrimEnd("/".ToCharArray());
			// A subfolder counts as an external style only if it holds a folder named after the
			// control's type with a styles.css inside. For dirPath "C:\site\themes" and subfolder
			// "Blue", the checked file is "C:\site\themes\Blue\<type name>\styles.css", and the
			// item shows "Blue (external)" with value "Blue" and type 1.
			if (Directory.Exists(dirPath))
			{
				//1. Get directories in the dirPath.
				string[] dirs = Directory.GetDirectories(dirPath);
				//2. Refine string(get last directory name only).
				foreach (string dir in dirs)
				{
					//1. Get last directory paths.
					string dirPath2 = Path.GetFileName(dir);
					//2. Get path for checking availability of style sheet files. (styles.css).
					string styleSheetFilePath = dir + "\\" + _ctl.GetType().Name + "\\styles.css";
					//3. Check the availability.
					if (File.Exists(styleSheetFilePath))
					{
						//1. Create items.
						LibraryListItem li = new LibraryListItem(dirPath2 + " (external)", dirPath2, 1);
						//2. Add items.
						_lb.Items.Add(li);
					}
				}
			}

            LibraryListItem cur;
			// The current VisualStyle is preselected by matching item values. With an empty list
			// no drop-down is shown and the original value is returned.
			if (_lb.Items.Count > 0)
			{
				for (int i = 0; i < _lb.Items.Count; i++)
				{
					cur = (LibraryListItem)_lb.Items[i];
					if (cur.Value == _ctl.VisualStyle)
					{
						_lb.SelectedIndex = i;
						break;
					}
				}
				_service.DropDownControl(_lb);
			}
			// With no selection the original value is kept.
			cur = (LibraryListItem)_lb.SelectedItem;
            return cur != null ? cur.Value : value;
		}

		/// <summary>
		/// Returns the Site of the control or, walking up the parent chain, of its nearest ancestor
		/// that has one; returns null when none does.
		/// </summary>
		internal ISite GetSite()
		{
			WebControl ctl = (WebControl)_ctl;
			if (ctl.Site != null) return ctl.Site;
			Control p = ctl.Parent;
			while (p != null)
			{
				if (p.Site != null) return p.Site;
				p = p.Parent;
			}
			return null;
		}

		internal static IComponent GetControlFromService(IServiceProvider provider)
		{
			// Any failure, such as a missing selection service or a selection that is not an
			// IComponent, yields null, so EditValue falls back to context.Instance.
			try
			{
				ISelectionService iss = (ISelectionService)provider.GetService(typeof(ISelectionService));
				return (IComponent)iss.PrimarySelection;
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// The override of GetEditStyle function for the MSDN help please refer to 
		/// MSDN-> .NET Framework Class Library -> System.Drawing.Design -> UITypeEditor -> GetEditStyle
		/// </summary>
		//------------------------------------------------------------------------------------
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// Always a drop-down, whatever the context.
			return UITypeEditorEditStyle.DropDown;
		}
		#endregion

		#region Event functions for the ListBox
		//------------------------------------------------------------------------------------
		private void ListBox_Click(object sender, System.EventArgs e)
		{
			if (((ListBox)sender).Items.Count > 0 && ((ListBox)sender).SelectedItem != null)
			{
				LibraryListItem li = (LibraryListItem)((ListBox)sender).SelectedItem;

				PropertyDescriptor pd = TypeDescriptor.GetProperties(typeof(IC1ThemeSupport))["VisualStyle"];
				// The style is written here on click, before EditValue returns the same value.
				pd.SetValue(_ctl, li.Value);

				// Built-in (type 0) items switch embedded styles on; external (type 1) items
				// switch them off.
				if (li.Type == 0) //built-in
                {
                    PropertyDescriptor pdl = TypeDescriptor.GetProperties(typeof(IC1ThemeSupport))["UseEmbeddedVisualStyles"];
                    pdl.SetValue(_ctl, true);

				}
                else
                {
                    PropertyDescriptor pdl = TypeDescriptor.GetProperties(typeof(IC1ThemeSupport))["UseEmbeddedVisualStyles"];
                    pdl.SetValue(_ctl, false);
                }
			}
			// Closes the drop-down even when nothing was selected, so that DropDownControl
			// returns.
			_service.CloseDropDown();
		}
		#endregion
	}
}
