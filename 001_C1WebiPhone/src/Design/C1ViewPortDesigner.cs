/*
 * Provides design-time support for the view-port control. The designer tags the owner's toolbar
 * and content panels with designer region indexes, offers the ToolBar and Content templates as
 * editable regions, serializes them to markup for editing and parses edited markup back through
 * property descriptors. The smart-tag panel combines the base designer's action lists with a
 * view-port list built on a reusable base class, whose properties read and write the component by
 * name through TypeDescriptor. Initialize must run first, because every later member reads the
 * owner it stores.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.UI.Design;
using System.Web.UI.Design.WebControls;

using System.ComponentModel;
using C1.Web.iPhone.C1ViewPort;
using System.ComponentModel.Design;

using d = System.Web.UI.Design;
using C1.Web.iPhone.Design;

namespace C1.Web.iPhone.Design
{
	/// <summary>
	/// Regions are added ToolBar first and Content second, so their indexes 0 and 1 match the
	/// region attribute values written in CreateChildControls.
	/// </summary>
	public class C1ViewPortControlDesigner : CompositeControlDesigner
	{
		#region private fields

		/// <summary>
		/// Set in Initialize; null until then, and used by child-control setup, template reads and
		/// the action list.
		/// </summary>
		C1.Web.iPhone.C1ViewPort.C1ViewPort _owner;
		/// <summary>
		/// Built on first access to ActionLists and reused afterwards.
		/// </summary>
		DesignerActionListCollection _actions;
		/// <summary>
		/// Index of the Content region, which is the second region added in GetDesignTimeHtml.
		/// </summary>
		private int _propContentRegion = 1;

		#endregion

		#region constructor

		public C1ViewPortControlDesigner()
			: base()
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// The design surface shows no resize handles for this control.
		/// </summary>
		public override bool AllowResize
		{
			get
			{
				return false;
			}
		}

		#endregion

		public override void Initialize(IComponent component)
		{

			// The cast throws if the designer is attached to any other component type.
			_owner = (C1.Web.iPhone.C1ViewPort.C1ViewPort)component;
			// Makes design-time HTML wait until the designer host has finished loading.
			this.SetViewFlags(ViewFlags.DesignTimeHtmlRequiresLoadComplete, true);

			base.Initialize(component);
		}

		protected override void CreateChildControls()
		{
			// Base setup runs first so the owner's panels exist before they are tagged.
			base.CreateChildControls();

			if (_owner.ToolBarPanel != null)
			{
				// The region attribute value is an index into the regions collection; a null panel
				// simply gets no editable region marker.
				_owner.ToolBarPanel.Attributes.Add(DesignerRegion.DesignerRegionAttributeName, "0");
			}

			if (_owner.ContentPanel != null)
			{
				_owner.ContentPanel.Attributes.Add(DesignerRegion.DesignerRegionAttributeName, _propContentRegion.ToString());
			}
		}

		public override string GetDesignTimeHtml(DesignerRegionCollection regions)
		{
			// Without a regions collection there is nowhere to register editable regions, so plain
			// design-time HTML is returned.
			if (regions == null)
			{
				return base.GetDesignTimeHtml(regions);
			}

			// The region name and the template property name are both ToolBar; the name is what
			// the get and set content methods match on.
			TemplateDefinition template = new TemplateDefinition(this, "ToolBar", this.Component, "ToolBar");
			EditableDesignerRegion region = new TemplatedEditableDesignerRegion(template);
			region.Description = "ToolBar";
			regions.Add(region);

			template = new TemplateDefinition(this, "Content", this.Component, "Content");
			region = new TemplatedEditableDesignerRegion(template);
			region.Description = "Content";
			regions.Add(region);

			return base.GetDesignTimeHtml(regions);
		}

		protected override void OnClick(DesignerRegionMouseEventArgs e)
		{
			base.OnClick(e);
			// Only clicks inside the Content region refresh the rendered layout; ToolBar clicks
			// just get the base handling.
			if (e.Region != null && e.Region.Name == "Content")
			{
				//update the layout of the control
				this.UpdateDesignTimeHtml();
			}
		}

		public override string GetEditableDesignerRegionContent(EditableDesignerRegion region)
		{
			IDesignerHost host = (IDesignerHost)this.Component.Site.GetService(typeof(IDesignerHost));
			// Without a designer host templates cannot be persisted, so the region shows as empty.
			if (host == null)
				return string.Empty;

			TemplatedEditableDesignerRegion tRegion = region as TemplatedEditableDesignerRegion;
			if (tRegion != null)
			{
				ITemplate template = null;
				// Each region reads the template of the property it is named after.
				if (region.Name == "Content")
				{
					// Each region name maps to the owner template of the same name; any other name
					// leaves the template null.
					template = _owner.Content;
				}
				else if (region.Name == "ToolBar")
				{
					template = _owner.ToolBar;
				}

				if (template != null)
				{
					// Turns the template into markup text for the region editor.
					return ControlPersister.PersistTemplate(template, host);
				}
			}

			// Reached for non-templated regions and for regions whose template is null.
			return base.GetEditableDesignerRegionContent(region);
		}

		public override void SetEditableDesignerRegionContent(EditableDesignerRegion region, string content)
		{
			// A null content string leaves the stored template unchanged.
			if (content == null)
			{
				return;
			}

			IDesignerHost host = (IDesignerHost)this.Component.Site.GetService(typeof(IDesignerHost));
			if (host == null)
				return;

			if (region != null)
			{
				// Parses the edited markup back into a template using the host's parser.
				ITemplate template = ControlParser.ParseTemplate(host, content);
				PropertyDescriptor propDesc = null;
				if (region.Name == "Content")
				{
					// Goes through the property descriptor so the change is recorded by the
					// designer and persisted to markup.
					propDesc = TypeDescriptor.GetProperties(this.Component)["Content"];
				}
				else if (region.Name == "ToolBar")
				{
					propDesc = TypeDescriptor.GetProperties(this.Component)["ToolBar"];
				}

				// An unknown region name leaves propDesc null, so nothing is written.
				if (template != null && propDesc != null)
				{
					propDesc.SetValue(this.Component, template);
				}
			}
		}

		protected override string GetErrorDesignTimeHtml(Exception e)
		{
			// Any rendering exception is replaced by a fixed placeholder message rather than shown
			// directly.
			return CreatePlaceHolderDesignTimeHtml("There was an error rendering the control.<br>Check to make sure all properties are valid.");
		}

		#region Actions
		public override DesignerActionListCollection ActionLists
		{
			get
			{
				if (_actions == null)
				{
					// Base designer lists come first, then the view-port list; the result is
					// cached for later calls.
					_actions = new DesignerActionListCollection();

					_actions.AddRange(base.ActionLists);
					_actions.Add(new C1ViewPortActionList(_owner, this));
				}

				return _actions;
			}
		}
		#endregion
	}

    /// <summary>
    /// Base class of action list for C1ViewPort designer.
    /// </summary>
    public class BaseDesignerActionList : DesignerActionList
    {
		#region ** Fields
        private ControlDesigner _designer;
		#endregion

		#region ** Constructor
        /// <summary>
        /// Initialize the action list.
        /// </summary>
        /// <param name="designer">Designer for the action list.</param>
        public BaseDesignerActionList(ControlDesigner designer)
            : base(designer.Component)
        {
            _designer = designer;
        }
		#endregion

		#region ** Properties
        /// <summary>
        /// Gets a ControlDesigner.
        /// </summary>
        protected ControlDesigner Designer
        {
            get { return _designer; }
        }
		#endregion

		#region ** Methods
        #region ** property accessor methods

        /// <summary>
        /// Helper method to get a property value.
        /// </summary>
        /// <param name="propname">The name of the property.</param>
        /// <returns>The value of the propert.</returns>
        protected Object GetValue(String propname)
        {
            // Looks the property up by name on the designer's component; if no such property
            // exists the descriptor is null and the call throws.
            return GetProperty(_designer.Component, propname).GetValue(_designer.Component);
        }
        /// <summary>
        /// Helper method to get the property descriptor.
        /// </summary>
        /// <param name="obj">The object the property belongs to.</param>
        /// <param name="propname">The name of the proeprty.</param>
        /// <returns>The property descriptor.</returns>
        protected PropertyDescriptor GetProperty(Object obj, String propname)
        {
            return TypeDescriptor.GetProperties(obj)[propname];
        }

        /// <summary>
        /// Helper method to set the property.
        /// </summary>
        /// <param name="propname">The name of the property.</param>
        /// <param name="val">The value of the property.</param>
        protected virtual void SetProperty(String propname, Object val)
        {
            // Writes through the property descriptor rather than the component directly, so a
            // designer's change service is told about the edit and markup can be updated.
            SetProperty(_designer.Component, propname, val);
        }
        /// <summary>
        /// Helper method to set the property of an object.
        /// </summary>
        /// <param name="obj">The object the property belongs to.</param>
        /// <param name="propname">The name of the proeprty.</param>
        /// <param name="val">The value of the property.</param>
        protected void SetProperty(Object obj, String propname, Object val)
        {
            GetProperty(obj, propname).SetValue(obj, val);
        }

        #endregion

        #region ** shortcuts

		#region ** actions

		/// <summary>
		/// Handler for the About action.
		/// </summary>
		protected virtual void About()
		{
            LicResolver.ShowVersion(_designer.Component);
		}

        #endregion

        #endregion

        #region ** designer action items

        /// <summary>
        /// Gets the collection of DesignerActionItem objects contained in the list. 
        /// </summary>
        /// <returns>A <see cref="DesignerActionItemCollection"/> that contains the items in this list.</returns>
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection items = new DesignerActionItemCollection();

            // The base list contributes only the About item.
            AddBaseSortedActionItems(items);
            return items;
        }
        #region ** helpers
        /// <summary>
        /// Adds base designer action items to the DesignerActionItemsCollection
        /// </summary>
        /// <param name="items">DesignerActionItemsCollection.</param>
        protected void AddBaseSortedActionItems(DesignerActionItemCollection items)
        {
			// The method item names the About member, which the designer invokes by that name, so
			// renaming About breaks this entry.
			items.Add(new DesignerActionMethodItem(this, "About", "About...", "About"));
        }
        #endregion

        #endregion
        #endregion
    }

	#region C1ViewPortActionList

    /// <summary>
    /// C1ViewPort action list.
    /// </summary>
	internal class C1ViewPortActionList : BaseDesignerActionList
	{
		#region ** fields

		/// <summary>
		/// Same component the designer holds; used where a value lives on a sub-object rather than
		/// the component itself.
		/// </summary>
		internal C1.Web.iPhone.C1ViewPort.C1ViewPort _owner;
		internal C1ViewPortControlDesigner _designer;

		/// <summary>
		/// Filled once by GetSortedActionItems and returned unchanged afterwards.
		/// </summary>
		DesignerActionItemCollection _actions;

		#endregion

		#region ** constructor

		public C1ViewPortActionList(C1.Web.iPhone.C1ViewPort.C1ViewPort owner, C1ViewPortControlDesigner designer)
			: base(designer)
		{
			_owner = owner;
			_designer = designer;
		}

		#endregion

		#region ** editor actions

		private void ShowAboutBox()
		{
		}

		#endregion

		#region ** properties
		/// <summary>
		/// Each property here must keep the name used by its DesignerActionPropertyItem, and
		/// forwards to the component property of the same name.
		/// </summary>
		public C1.Web.iPhone.C1ViewPort.C1NavigationBarType NavigationBarType
		{
			get
			{
				return (C1.Web.iPhone.C1ViewPort.C1NavigationBarType)GetValue("NavigationBarType");
			}
			set
			{
				SetProperty("NavigationBarType", value);
			}
		}
		public String Text
		{
			get
			{
				return (String)GetValue("Text");
			}
			set
			{
				SetProperty("Text", value);
			}
		}
		public bool UrlBarVisible
		{
			get
			{
				return (bool)GetValue("UrlBarVisible");
			}
			set
			{
				SetProperty("UrlBarVisible", value);
			}
		}
		public bool NavigationBarVisible
		{
			get
			{
				return (bool)GetValue("NavigationBarVisible");
			}
			set
			{
				SetProperty("NavigationBarVisible", value);
			}
		}
		public bool ToolBarVisible
		{
			get
			{
				return (bool)GetValue("ToolBarVisible");
			}
			set
			{
				SetProperty("ToolBarVisible", value);
			}
		}
		public Unit NavigationBarHeight
		{
			get
			{
				return (Unit)GetValue("NavigationBarHeight");
			}
			set
			{
				SetProperty("NavigationBarHeight", value);
			}
		}
		public Unit ToolBarHeight
		{
			get
			{
				return (Unit)GetValue("ToolBarHeight");
			}
			set
			{
				SetProperty("ToolBarHeight", value);
			}
		}
		public C1LeftButtonVisibility LeftButtonVisibility
		{
			get
			{
				return (C1LeftButtonVisibility)GetValue("LeftButtonVisibility");
			}
			set
			{
				SetProperty("LeftButtonVisibility", value);
			}
		}
		public bool RightButtonVisible
		{
			get
			{
				// Read from the RightButton sub-object, not from the view port itself.
				return _owner.RightButton.DisplayVisible;
			}
			set
			{
				// The descriptor is taken from RightButton, so the change is recorded against that
				// object.
				PropertyDescriptor pd = TypeDescriptor.GetProperties(_owner.RightButton)["DisplayVisible"];
				pd.SetValue(_owner.RightButton, value);

				//redraw
				bool enb = (bool)GetValue("Enabled");

				// Flipping Enabled and restoring it records a change on the view port itself,
				// which prompts a redraw; the final Enabled value is unchanged.
				SetProperty("Enabled", !enb);
				SetProperty("Enabled", enb);
			}
		}
		#endregion

		#region ** designer action items

		public override DesignerActionItemCollection GetSortedActionItems()
		{
			if (_actions == null)
			{
				// Item order sets the panel order; the Category strings group entries into
				// Appearance and Layout, and About is added last.
				_actions = new DesignerActionItemCollection();

				_actions.Add(new DesignerActionPropertyItem("NavigationBarType", "NavigationBarType",
					"The type of the navigation bar.", "Appearance"));

				_actions.Add(new DesignerActionPropertyItem("LeftButtonVisibility", "LeftButton Visibility",
					"LeftButton Visibility.", "Appearance"));

				_actions.Add(new DesignerActionPropertyItem("RightButtonVisible", "RightButton Visible",
					"RightButton Visible.", "Appearance"));


				_actions.Add(new DesignerActionPropertyItem("Text", "Text",
					"The text that will be shown in the navigation bar.", "Appearance"));

				_actions.Add(new DesignerActionPropertyItem("UrlBarVisible", "UrlBarVisible",
					"Gets or sets a value indicating whether the URL bar is visible in the browser.", "Appearance"));

				_actions.Add(new DesignerActionPropertyItem("NavigationBarVisible", "NavigationBarVisible",
					"Gets or sets a value indicating whether the navigation bar is visible.", "Appearance"));

				_actions.Add(new DesignerActionPropertyItem("ToolBarVisible", "ToolBarVisible",
					"Gets or sets a value indicating whether the ToolBar is visible.", "Appearance"));


				_actions.Add(new DesignerActionPropertyItem("NavigationBarHeight", "NavigationBarHeight",
					"Gets or sets the height of the navigation bar.", "Layout"));

				_actions.Add(new DesignerActionPropertyItem("ToolBarHeight", "ToolBarHeight",
					"Gets or sets the height of the ToolBar.", "Layout"));

				AddBaseSortedActionItems(_actions);
			}

			return _actions;
		}
		#endregion
	}
	#endregion
}
