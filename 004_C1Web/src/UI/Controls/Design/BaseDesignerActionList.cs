using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Reflection;
using System.Security.Permissions;
using System.Web.UI;
using System.Web.UI.Design;
using System.Windows.Forms;
using System.Web;
using C1.Web.UI.Controls;
using C1.Web.UI.Interfaces;
using System.Web.UI.Design.WebControls;

namespace C1.Web.UI.Controls.Design
{
	/// <summary>
	/// Common task list base: visual style properties plus an About item, all read and written
	/// through TypeDescriptor so changes go through the designer's property descriptors.
	/// </summary>
	internal abstract class BaseDesignerActionList : DesignerActionList
	{
		private ControlDesigner _designer;
		private MethodInfo _about;

		/// <summary>
		/// Base and Common Extended task list for design time
		/// </summary>
		/// <param name="designer">designer for this component</param>
		public BaseDesignerActionList(ControlDesigner designer) : base(designer.Component)
		{
			_designer = designer;
		}

		#region Helper methods
		protected ControlDesigner Designer
		{
			get { return _designer; }
		}

		/// <summary>
		/// return PropertyDescripter object by property name 
		/// </summary>
		/// <param name="obj">Property owner</param>
		/// <param name="propname">Property name</param>
		/// <returns>PropertyDescripter object</returns>
		protected PropertyDescriptor GetProperty(object obj, string propname)
		{
			return TypeDescriptor.GetProperties(obj)[propname];
		}

		/// <summary>
		/// set new Value for the owner's property
		/// </summary>
		/// <param name="propname">Property name</param>
		/// <param name="val">Value for setting</param>
		protected virtual void SetProperty(string propname, object val)
		{
			SetProperty(_designer.Component, propname, val);
		}

		/// <summary>
		/// set new Value for the owner's property
		/// </summary>
		/// <param name="obj">Property owner</param>
		/// <param name="propname">Property name</param>
		/// <param name="val">Value for setting</param>
		protected void SetProperty(object obj, string propname, object val)
		{
			// Throws if the component has no property with this name, because GetProperty then
			// returns null.
			GetProperty(obj, propname).SetValue(obj, val);
		}
		#endregion

		#region Base properties

		public bool UseEmbeddedVisualStyles
		{
			get
			{
				// The casts assume the component exposes these properties with exactly these
				// types; a missing property gives a null reference failure.
				return (bool)GetProperty(_designer.Component, "UseEmbeddedVisualStyles").GetValue(_designer.Component);
			}
			set
			{
				SetProperty("UseEmbeddedVisualStyles", value);
			}
		}

		public string VisualStylePath
		{
			get
			{
				return (string)GetProperty(_designer.Component, "VisualStylePath").GetValue(_designer.Component);
			}
			set
			{
				SetProperty("VisualStylePath", value);
			}
		}

		[Editor("C1.Web.UI.Design.UITypeEditors.C1VisualStyleUITypeEditor, C1.Web.UI.Design.2", typeof(System.Drawing.Design.UITypeEditor))]
		public string VisualStyle
		{
			get
			{
				return (string)GetProperty(_designer.Component, "VisualStyle").GetValue(_designer.Component);
			}
			set
			{
				// With embedded styles on, a name not in the component's embedded list is rejected
				// with a message box and the property keeps its old value.
				if (UseEmbeddedVisualStyles)
				{
					if (VisualStyleExist(value))
					{
						SetProperty("VisualStyle", value);
					}
					else
					{
						System.Windows.Forms.MessageBox.Show(String.Format("Invalid embedded VisualStyle: {0}", value), "Invalid VisualStyle", 
							System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
					}
				}
				else
				{
					SetProperty("VisualStyle", value);
				}
			}
		}
		#endregion

		#region tasks settings

		/// <summary>
		/// Determine if Display theme support for derivative classes.
		/// </summary>
		/// <returns>True or False.</returns>
		internal virtual bool DisplayThemeSupport()
		{
			return true;
		}

		#endregion tasks settings

		// called when C1 tag is clicked.
		protected virtual void About()
		{
			if (_about == null)
			{
				// The about box is found by reflection in the component's own assembly and cached
				// after the first lookup; if the type or method is not found, the call fails.
				Type t = Component.GetType().Assembly.GetType("C1.Util.Licensing.ProviderInfo");
				_about = t.GetMethod("ShowAboutBox"
					, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[] { typeof(object) }, null);
			}
			// The method is static, so the target argument is ignored; the component is passed
			// only as the parameter.
			_about.Invoke(Component, new object[] { Component });
		}
		public override DesignerActionItemCollection GetSortedActionItems()
		{
			DesignerActionItemCollection coll = new DesignerActionItemCollection();
			AddBaseSortedActionItems(coll);
			return coll;
		}

		protected void AddBaseSortedActionItems(DesignerActionItemCollection items)
		{
			// Style items appear only for components supporting themes, and derived lists can hide
			// them by overriding DisplayThemeSupport.
			if (_designer.Component is IC1ThemeSupport && DisplayThemeSupport())
			{
				items.Add(new DesignerActionPropertyItem("VisualStylePath", "VisualStylePath", "VisualStyle", "VisualStylePath"));
				items.Add(new DesignerActionPropertyItem("UseEmbeddedVisualStyles", "UseEmbeddedVisualStyles", "VisualStyle", "UseEmbeddedVisualStyles"));
				items.Add(new DesignerActionPropertyItem("VisualStyle", "VisualStyle", "VisualStyle", "VisualStyle"));
			}
			items.Add(new DesignerActionMethodItem(this, "About", "About", "About"));
		}

		/// <summary>
		/// check if visual style embedded
		/// </summary>
		/// <param name="visualStyle"></param>
		/// <returns></returns>
		private bool VisualStyleExist(string visualStyle)
		{
			if (UseEmbeddedVisualStyles)
			{
				IC1ThemeSupport themeSupport = _designer.Component as IC1ThemeSupport;
				if (themeSupport != null)
				{
					// Exact, case-sensitive comparison; a component without theme support counts
					// as having no embedded style.
					for (int i = 0; i < themeSupport.EmbeddedVisualStyles.Length; i++)
					{
						if (themeSupport.EmbeddedVisualStyles[i] == visualStyle)
							return true;
					}
				}

				return false;
			}
			// When embedded styles are off, any name is accepted.
			return true;
		}
	}
}
