using System;
using System.Web.UI;
using System.IO;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Collections.Generic;
using System.Collections;
using System.Web.UI.Design;
using C1.Web.iPhone;
using C1.Web.iPhone.Design;
using System.Collections.Specialized;
using System.Reflection;

namespace C1.Web.iPhone.C1MultiView
{
	/// <summary>
	/// Provides a multiple panels control.
	/// </summary>
	[LicenseProvider(typeof(C1LicenseProvider))]
	[ToolboxData("<{0}:C1MultiView runat=server></{0}:C1MultiView>")]
	[ParseChildren(true)]
	[Designer(typeof(C1MultiViewDesigner))]
	[ToolboxBitmap(typeof(C1MultiView), "C1MultiView.png")]
	public class C1MultiView : C1ThemeableControl, INamingContainer, IPostBackDataHandler, IPostBackEventHandler, IC1Serializable
	{
		/// <summary>
		/// The root renders as a div. The JSON helper takes this control both as owner and as the
		/// object whose [Json] members it reads and writes.
		/// </summary>
		public C1MultiView() : base(HtmlTextWriterTag.Div)
		{
			_jsonSerializableHelper = new JsonSerializableHelper(this, this);
		}

		#region UniqueID
		/// <summary>
		/// Gets the unique, hierarchically-qualified identifier for the server control.
		/// </summary>
		[Json(true)]
		public override string UniqueID
		{
			get
			{
				return base.UniqueID;
			}
		}
		#endregion

		#region NamingContainer
		/// <summary>
		/// Gets a reference to the naming container if the naming container differs from the control's logical parent.
		/// </summary>
		public override Control NamingContainer
		{
			get
			{
				// When _namingContainer is set, it replaces the logical parent as the naming
				// container, so UniqueID and ClientID are built from it.
				if (_namingContainer != null)
					return _namingContainer;
				return base.NamingContainer;
			}
		}
		#endregion

		#region Internal fields
		internal Control _namingContainer;
		#endregion

		#region ParentId

		/// <summary>
		/// Gets or sets the identifier of the parent.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Json(true, true, "")]
		public string ParentId
		{
			get
			{
				return _parentId;
			}

			set
			{
				_parentId = value;
			}
		}
		#endregion

		#region Fields

		private JsonSerializableHelper _jsonSerializableHelper;
		private CancelEventHandler _BeforeSelectedIndexChange;
		private EventHandler _SelectedIndexChanged;
		private string _parentId = string.Empty;
		/// <summary>
		/// Only these names can be written from posted client JSON in LoadControlState. Adding a
		/// name here makes that property settable by the client.
		/// </summary>
		private static readonly string[] _clientStateProperties = new string[] { "SelectedIndex", "IsPageIndicatorVisible", "AutoPostBack", "CausesValidation", "ValidationGroup", "ParentId" };
		#endregion

		#region ** properties

		/// <summary>
		/// Gets or sets a value indicating whether the Page Indicator is visible.
		/// </summary>
		[DefaultValue(true)]
		[Description("Gets or sets a value indicating whether the Page Indicator is visible.")]
		[Category("Appearance")]
		[Json(true, true, true)]
		[Layout(LayoutType.Appearance)]
		public bool IsPageIndicatorVisible
		{
			get
			{
				return ViewState["IsPageIndicatorVisible"] == null ? true : (bool)ViewState["IsPageIndicatorVisible"];
			}
			set
			{
				// Writing only on change means repeated sets of the same value neither mark
				// ViewState dirty nor raise PropertyChanged.
				if (IsPageIndicatorVisible != value)
				{
					ViewState["IsPageIndicatorVisible"] = value;
					OnPropertyChanged("IsPageIndicatorVisible");
				}
			}
		}

		/// <summary>
		/// Gets a collection of page views.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Description("Gets a collection of page views.")]
		[Category("Appearance")]
		[Browsable(false)]
		[Json(true)]
		[Layout(LayoutType.Appearance)]
		public C1ViewCollection Views
		{
			get
			{
				// This cast holds only because CreateControlCollection returns a C1ViewCollection.
				return (C1ViewCollection)Controls;
			}
		}

		/// <summary>
		/// The index counts visible views only. For views [visible, hidden, visible], index 1
		/// selects position 2. An index past the last visible view changes nothing. The change goes
		/// through the SelectedIndex setter, so the events fire.
		/// </summary>
		internal void SelectVisibleView(int index)
		{
			int visibleIndex = -1;
			for (int i = 0; i < Views.Count; i++)
			{
				if (((C1View)Views[i]).Visible)
					visibleIndex++;
				if (index == visibleIndex)
				{
					SelectedIndex = i;
					return;
				}
			}
		}

		/// <summary>
		/// Reading has a side effect. A stored index at or past Views.Count is cleared and 0
		/// returned, so after the last view is removed the selection falls back to the first. A
		/// missing value also reads as 0, even with no views. Negative stored values are returned
		/// unchanged.
		/// </summary>
		internal int GetSelectedIndex()
		{
			if (ViewState["SelectedIndex"] == null)
				return 0;
			int selectedIndex = (int)ViewState["SelectedIndex"];
			if (selectedIndex >= Views.Count)
			{
				ViewState["SelectedIndex"] = null;
				selectedIndex = 0;
			}
			return selectedIndex;
		}

		/// <summary>
		/// If the selected view is hidden, the first visible view after it is chosen, then the
		/// nearest one before it. For [V, H*, H, V] this gives 3, and for [V, V, H*] it gives 1. If
		/// no view is visible, the index is left as is. ViewState is written directly, so neither
		/// selection event fires.
		/// </summary>
		internal void EnsureVisibleViewAtSelectedIndex()
		{
			int selectedIndex = GetSelectedIndex();
			if (selectedIndex < 0 || selectedIndex >= Views.Count)
				return;
			if (!((C1View)Views[selectedIndex]).Visible)
			{
				// activate the first visible view after the selected one
				bool foundVisible = false;
				for (int i = selectedIndex + 1; i < Views.Count; i++)
				{
					if (((C1View)Views[i]).Visible)
					{
						selectedIndex = i;
						foundVisible = true;
						break;
					}
				}
				// if not found ... activate the first visible view before the selected one
				if (!foundVisible)
				{
					for (int i = selectedIndex - 1; i >= 0; i--)
					{
						if (((C1View)Views[i]).Visible)
						{
							selectedIndex = i;
							foundVisible = true;
							break;
						}
					}
				}
				if (foundVisible)
				{
					ViewState["SelectedIndex"] = selectedIndex;
				}
			}
		}
		/// <summary>
		/// Gets or sets the index of the selected page view.
		/// </summary>
		[DefaultValue(0)]
		[Description("Gets or sets the index of the selected page view.")]
		[Category("Behavior")]
		[Layout(LayoutType.Behavior)]
		[Json(true, true, 0)]
		public int SelectedIndex
		{
			get
			{
				return GetSelectedIndex();
			}
			set
			{
				// The setter does no range check, so -1 or an out-of-range value can be stored.
				// Out-of-range values read back as 0. Order: BeforeSelectedIndexChange can cancel,
				// then the value is stored, then SelectedIndexChanged and PropertyChanged run.
				if (value != SelectedIndex)
				{
					CancelEventArgs e = new CancelEventArgs();
					OnBeforeSelectedIndexChange(e);
					if (e.Cancel)
						return;
					ViewState["SelectedIndex"] = value;
					OnSelectedIndexChanged(EventArgs.Empty);
					OnPropertyChanged("SelectedIndex");
				}
			}
		}

		/// <summary>
		/// Gets the active <see cref="C1View"/> within the <see cref="C1MultiView"/>.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public C1View SelectedPageView
		{
			get
			{
				// Returns null for a negative index, for example after SelectView with an unknown
				// ID.
				if (SelectedIndex < 0 || SelectedIndex >= Views.Count)
					return null;
				return (C1View)Views[SelectedIndex];
			}
		}


		/// <summary>
		/// Gets or sets a value that determines whether postback to server when switching between page views.
		/// </summary>
		[DefaultValue(false)]
		[Description("Gets or sets a value that determines whether postback to server when switching between page views.")]
		[Category("Behavior")]
        [Layout(LayoutType.Behavior)]
		[Json(true, true, false)]
		public bool AutoPostBack
		{
			get
			{
				return ViewState["AutoPostBack"] == null ? false : (bool)ViewState["AutoPostBack"];
			}
			set
			{
				if (AutoPostBack != value)
				{
					ViewState["AutoPostBack"] = value;
					OnPropertyChanged("AutoPostBack");
				}
			}
		}


		/// <summary>
		/// Gets or sets a value indicating whether validation is performed when switching between page views.
		/// </summary>
		[DefaultValue(false)]
		[Description("Gets or sets a value indicating whether validation is performed when switching between page views.")]
		[Category("Behavior")]
        [Layout(LayoutType.Behavior)]
		[Json(true, true, false)]
		public virtual bool CausesValidation
		{
			get
			{
				if (ViewState["CausesValidation"] != null)
					return (bool)ViewState["CausesValidation"];
				return false;
			}
			set
			{
				ViewState["CausesValidation"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the group of controls for which the multipage control causes validation when it posts back to the server.
		/// </summary>
		[DefaultValue("")]
		[Bindable(true)]
		[Description("Gets or sets the group of controls for which the multipage control causes validation when it posts back to the server.")]
		[Category("Behavior")]
        [Layout(LayoutType.Behavior)]
		[Json(true, true, "")]
		public string ValidationGroup
		{
			get
			{
				string s = (string)ViewState["ValidationGroup"];
				return (s == null) ? String.Empty : s;
			}
			set
			{
				ViewState["ValidationGroup"] = value;
			}
		}

		/// <summary>
		/// Defines names of the visual styles what embeded into control's assembly.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Description("Defines names of the visual styles what embeded into control's assembly.")]
		[Browsable(false)]
		public override string[] EmbeddedVisualStyles
		{
			get
			{
				return new string[1] { "IPhone" };
			}
		}
		#endregion

		/// <summary>
		/// Gets a value indicating whether the control is enabled.
		/// </summary>
		[DefaultValue(true)]
		[Category("Appearance")]
		[Json(true, true, true)]
        [Layout(LayoutType.Appearance)]
		public override bool Enabled
		{
			get
			{
			    return base.Enabled;
			}
			set
			{
				base.Enabled = value;
			}
		}

		/// <summary>
		/// Moves to the beginning of the view with the specified index.
		/// </summary>
		public void MoveFirst()
		{
			// All Move* methods go through the SelectedIndex setter, so handlers can cancel them.
			// Hidden views are not skipped.
			if (Views.Count > 0 && SelectedIndex != 0)
				SelectedIndex = 0;
		}

		/// <summary>
		/// Moves to the previous view.
		/// </summary>
		public void MovePrevious()
		{
			// From -1 this does nothing, while MoveNext from -1 goes to 0.
			if (SelectedIndex > 0)
				SelectedIndex--;
		}

		/// <summary>
		/// Moves to the next view.
		/// </summary>
		public void MoveNext()
		{
			if (SelectedIndex < Views.Count - 1)
				SelectedIndex++;
		}

		/// <summary>
		///Moves to the end of the view with the specified index.
		/// </summary>
		public void MoveLast()
		{
			if (Views.Count > 0 && SelectedIndex != Views.Count - 1)
				SelectedIndex = Views.Count - 1;
		}

		/// <summary>
		/// Returns the 0-based index of the first <see cref="C1View"/> control whose ID property matches pageViewID.
		/// </summary>
		/// <param name="pageViewID">The ID property to search for.</param>
		/// <returns>A zero-based index of the first typed control in the collection.</returns>
		public int FindPageView(string pageViewID)
		{
			// IDs are compared ordinally and case-sensitively. The first match wins, and -1 means
			// no match.
			for (int i = 0; i < Views.Count; i++)
				if (((C1View)Views[i]).ID == pageViewID)
					return i;
			return -1;
		}

		/// <summary>
		/// Activates the page view specified by its index in view collection.
		/// </summary>
		/// <param name="index">An integer that represents the index of the <see cref="C1View"/> to activate.</param>
		public void SelectView(int index)
		{
			if (index >= 0 && index < Views.Count)
				SelectedIndex = index;
		}


		/// <summary>
		/// Activates the page view specified by its ID.
		/// </summary>
		public void SelectView(string pageViewID)
		{
			// With an unknown ID no view is selected. SelectedPageView then returns null, and
			// one-by-one rendering draws no view.
			int index = FindPageView(pageViewID);
			//Select the index even if it is -1
			SelectedIndex = index;
		}

		/// <summary>
		/// Removes the page at specified index.
		/// </summary>
		/// <param name="index"></param>
		public void RemoveView(int index)
		{
			// Removing a view before the selected one shifts the index down so the same view stays
			// selected: selected 3, remove 1 gives 2. Removing the selected view itself keeps the
			// index, so the following view becomes selected.
			Views.RemoveAt(index);
			if (index < SelectedIndex)
				SelectedIndex = Math.Max(0, SelectedIndex - 1);
		}

		protected override ControlCollection CreateControlCollection()
		{
			return new C1ViewCollection(this);
		}

		/// <summary>
		/// Absent from ViewState means enabled.
		/// </summary>
		internal bool VisualStyleEnabled
		{
			get
			{
				if (this.ViewState["VisualStyleEnabled"] == null)
					return true;
				return (bool)this.ViewState["VisualStyleEnabled"];
			}
			set
			{
				this.ViewState["VisualStyleEnabled"] = value;
			}
		}

		internal void Test_OnPreRender(EventArgs e)
		{
			this.OnPreRender(e);
		}

		#region Overrides of WebControl
		protected override void OnPreRender(EventArgs e)
		{
			// Design mode stops here, so no scripts, postback registration or request-driven
			// selection happen in the designer.
			base.OnPreRender(e);
            
			if (IsDesignMode)
			    return;

		    if (VisualStyleEnabled)
                    ThemeHelper.RegisterRunTimeVisualStyle();

			// register C1 object
            CurrentScriptManager.RegisterScriptControl<C1MultiView>(this);
            
           
			if (this.Page != null)
			{
				// Registering for both raise-event and post-data lets RaisePostBackEvent and
				// LoadPostData run on postback even though no form field carries this control's
				// UniqueID.
				this.Page.RegisterRequiresRaiseEvent(this);
				this.Page.RegisterRequiresPostBack(this);
			}

            //support jquery offline mode
            Common.RegisterJQueryIfNeeded(this, Page);

			// Lets the selected page be set from the request
			// when javascript is disabled in the browser.
			string uniqueId = this.ID + "_SelectedPageIndex";
			string param = this.Page.Request.Params[uniqueId];
			if (!string.IsNullOrEmpty(param))
			{
				int pageIndex = int.Parse(param);
				this.SelectedIndex = pageIndex;
			}
		}

		/// <summary>
		/// Gets css class, which is applied on C1 object.
		/// </summary>
		/// <returns>string</returns>
		protected virtual string GetControlCssClass()
		{
			// VisualStyle "IPhone" with CssClass "x" gives "C1MultiPage_IPhone x". With an empty
			// CssClass, the trailing space is trimmed.
			string cssClass = "C1MultiPage";
			if (this.VisualStyle != "")
			{
				cssClass += "_" + this.VisualStyle;
			}
			cssClass += " " + this.CssClass;
			cssClass = cssClass.Trim();

			return cssClass;
		}

		/// <summary>
		/// Gets width of the content area of the control.
		/// </summary>
		[Json(true)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int ViewWidth
		{
			get
			{
				// Without a pixel width in Width or Style, the view is 320 px wide.
				return Common.FindPixelWidthValue(this.Width, this.Style, 320);
			}
		}

		/// <summary>
		/// Gets a value indicating whether width of the content area of the control was defined.
		/// </summary>
		[Json(true, true, false)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool IsCustomViewWidth
		{
			get
			{
				// A fallback of 0 turns "no pixel width found" into false. An explicit width of 0
				// px also reads as not custom.
				return (Common.FindPixelWidthValue(this.Width, this.Style, 0) != 0);
			}
		}

		/// <summary>
		/// Gets height of the content area of the control.
		/// </summary>
		[Json(true)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int ViewHeight
		{
			get
			{
				// Without a pixel height, the view is 416 px high.
				return Common.FindPixelHeightValue(this.Height, this.Style, 416);
			}
		}

		/// <summary>
		/// Gets a value indicating whether height of the content area of the control was defined.
		/// </summary>
		[Json(true, true, false)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool IsCustomViewHeight
		{
			get
			{
				return (Common.FindPixelHeightValue(this.Height, this.Style, 0) != 0);
			}
		}

		protected override void AddAttributesToRender(HtmlTextWriter htmlTextWriter)
		{
			// Assigns an automatic ID when none is declared, so the rendered element has an id for
			// the client script descriptor.
			this.EnsureID();

			base.AddAttributesToRender(htmlTextWriter);
		}

		/// <summary>
		/// This method overrides the regular Web Control Render.  It allows you to get more control over the rendering process.
		/// </summary>
		/// <param name="htmlTextWriter"></param>
		protected override void Render(HtmlTextWriter htmlTextWriter)
		{
			// Output nests as: outer div, then C1PageContainer div, then C1Pages div, then the
			// views. The page indicator and the design-time style follow inside the outer div.
			HtmlTextWriterWrapper htmlWriter = new HtmlTextWriterWrapper(htmlTextWriter);
			
			if(_namingContainer == null)
				ScriptHelper.RegisterIPhoneScript(htmlWriter.writer, this.IsDesignMode);
			
			// save CssClass
			string tempCssClass = this.CssClass;
			// CssClass is swapped so AddAttributesToRender emits the composed class. It is
			// restored after rendering, otherwise a second render would prefix the class again.
			this.CssClass = this.GetControlCssClass();

			this.AddAttributesToRender(htmlWriter.writer);

			if (Common.IsBlackBerryMode)
			{
				htmlWriter.writer.AddAttribute(HtmlTextWriterAttribute.Class, this.CssClass);
				if (this.IsCustomViewHeight)
				{
					htmlWriter.writer.AddStyleAttribute(HtmlTextWriterStyle.Height, this.ViewHeight + "px");
				}
			}

			htmlWriter.writer.RenderBeginTag(HtmlTextWriterTag.Div);

			// Attributes queued after RenderBeginTag apply to the next tag, so this width and
			// overflow land on the C1PageContainer div.
			if (this.IsCustomViewWidth)
			{
				htmlWriter.writer.AddStyleAttribute(HtmlTextWriterStyle.Width, Unit.Pixel(this.ViewWidth).ToString());
				htmlWriter.writer.AddStyleAttribute(HtmlTextWriterStyle.Overflow, "hidden");
			}
			htmlWriter.writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1PageContainer");

			Unit pageHeight;
			if (this.IsCustomViewHeight)
			{
				// A custom height of 416 gives 404px.
				pageHeight = Unit.Pixel(this.ViewHeight - 12);
				htmlWriter.writer.AddStyleAttribute(HtmlTextWriterStyle.Height, pageHeight.ToString());
			}

			htmlWriter.writer.RenderBeginTag(HtmlTextWriterTag.Div);

			Unit childHeight;
			if (Common.IsJavascriptDisabled && this.IsCustomViewHeight)
			{
				childHeight = Unit.Pixel(this.ViewHeight - 12);
				htmlWriter.writer.AddStyleAttribute(HtmlTextWriterStyle.Height, childHeight.ToString());
			}

			htmlWriter.writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1Pages");
			if (!Common.IsJavascriptDisabled)
			{
				// Three views at 320 px give a C1Pages div 960px wide.
				htmlWriter.writer.AddStyleAttribute(HtmlTextWriterStyle.Width, this.ViewWidth * this.Views.Count + "px");
			}
			htmlWriter.writer.RenderBeginTag(HtmlTextWriterTag.Div);

			bool renderChildrenOnlyOneByOne = false;
			if (Common.IsJavascriptDisabled || this.DesignMode) // If javascript is disabled or control in designmode render only active view
			{
				renderChildrenOnlyOneByOne = true;
			}

			if (renderChildrenOnlyOneByOne)
			{
				int index = this.SelectedIndex;
				if (index >= 0 && index < this.Views.Count)
				{
					C1View pageView = (C1View)this.Views[index];
					if (this.IsCustomViewWidth)
					{
						// This writes the child's Width property, so the value stays on the view
						// after rendering.
						pageView.Width = Unit.Pixel(this.ViewWidth);
					}

					if (Common.IsJavascriptDisabled && this.IsCustomViewHeight)
					{
						Unit height = Unit.Pixel(this.ViewHeight - 12);
						pageView.Height = height;
					}

					pageView.RenderControl(htmlWriter.writer);
				}
			}
			else
			{
				foreach (C1View pageView in this.Controls)
				{
					if (this.IsCustomViewWidth)
					{
						pageView.Width = Unit.Pixel(this.ViewWidth);
					}
					pageView.RenderControl(htmlWriter.writer);
				}
			}

			// Closes C1Pages, then C1PageContainer.
			htmlWriter.writer.RenderEndTag();
			htmlWriter.writer.RenderEndTag();

			this.RenderPageIndicator(htmlWriter.writer);

			if(VisualStyleEnabled)
				ThemeHelper.RenderDesignTimeVisualStyle(htmlWriter.writer);

			htmlWriter.writer.RenderEndTag();

			// restore CssClass
			this.CssClass = tempCssClass;

            // The JSON data field is written after the outer div closes, and only at run time.
            if (!this.IsDesignMode)
            {
                _jsonSerializableHelper.RenderJsonDataField(htmlWriter.writer);
                CurrentScriptManager.RegisterScriptDescriptors(this);
            }
        }

		/// <summary>
		/// Counts visible views only. For [V, H, V] with index 2 selected, this gives "2 of 2". If
		/// the selected view is hidden, it gives "1 of N". With no visible views, it gives "1 of
		/// 0".
		/// </summary>
		internal string GetPageIndicatorText()
		{
			int index = this.SelectedIndex;
			int position = 0;
			int active = 0;

			for (int i = 0; i < Views.Count; i++)
			{
				if (((C1View)Views[i]).Visible)
				{
					if (i == index)
						active = position;
					position++;
				}
			}

			return String.Format("{0} of {1}", active + 1, position);
		}

		/// <summary>
		/// Unlike GetPageIndicatorText, the dots include hidden views. The container is 10 px per
		/// view, so 5 views give 50px. Hiding uses visibility, so the space is kept.
		/// </summary>
		private void RenderPageIndicator(HtmlTextWriter htmlTextWriter)
		{
			HtmlTextWriterWrapper htmlWriter = new HtmlTextWriterWrapper(htmlTextWriter);

			int selectedIndex = this.SelectedIndex;

			if (this.IsPageIndicatorVisible == false)
			{
				htmlWriter.writer.AddStyleAttribute(HtmlTextWriterStyle.Visibility, "hidden");
			}

			htmlWriter.writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1ViewIndicators");
			htmlWriter.writer.AddStyleAttribute(HtmlTextWriterStyle.Width, this.Views.Count * 10 + "px");
			htmlWriter.writer.RenderBeginTag(HtmlTextWriterTag.Div);
			for (int i = 0; i < this.Views.Count; i++)
			{
				string cssClass = "C1Inactive";
				if (i == selectedIndex)
					cssClass = "C1Active";

				// Each dot is hidden when there are fewer than two views. The style is queued
				// before that dot's tag.
				if (this.Views.Count < 2)
				{
					htmlWriter.writer.AddStyleAttribute(HtmlTextWriterStyle.Visibility, "hidden");
				}

				// Should never post back when javascript is disabled
				htmlWriter.writer.AddAttribute(HtmlTextWriterAttribute.Class, cssClass);
				if (Common.IsJavascriptDisabled)
				{
					// These links feed the request parameter read in OnPreRender.
					htmlWriter.writer.AddAttribute(HtmlTextWriterAttribute.Href, "?" + this.ID + "_SelectedPageIndex=" + i);
					htmlWriter.writer.RenderBeginTag(HtmlTextWriterTag.A);
				}
				else
				{
					htmlWriter.writer.RenderBeginTag(HtmlTextWriterTag.Div);
				}

				htmlWriter.writer.RenderEndTag();
			}
			htmlWriter.writer.RenderEndTag();
		}

		/// <summary>
		/// The state is a two-element array of base state and view UniqueIDs. LoadViewState reads
		/// exactly this shape.
		/// </summary>
		protected override object SaveViewState()
		{
			List<string> pageViewNames = new List<string>();
			foreach (C1View view in this.Views)
			{
				pageViewNames.Add(view.UniqueID);
			}
			object[] state = new object[] { base.SaveViewState(), pageViewNames.ToArray() };
			return state;
		}

		protected override void LoadViewState(object savedState)
		{
			object[] state = (object[])savedState;
			base.LoadViewState(state[0]);
			string[] views = (string[])state[1];

			Hashtable viewNames = new Hashtable();
			foreach (string view in views)
				viewNames.Add(view, view);

			// trim the views list to be the same as the list of pages that actually exist in the view state
			for (int i = 0; i < this.Views.Count; i++)
			{
				C1View view = Views[i] as C1View;
				if (view != null && viewNames.ContainsKey(view.UniqueID) == false)
				{
					Views.RemoveAt(i);
					i--; // don't skip the next spot
				}
			}
		}
		#endregion

		#region ** Serialization and deserialization

		/// <summary>
		/// Saves the layout configuration for the <see cref="C1.Web.iPhone.C1MultiView"/> to an XML file.
		/// </summary>
		/// <param name="filename">The XML file that the layout configuration is saved to.</param>
		public void SaveLayout(string filename)
		{
			C1MultiViewSerializer serializer = new C1MultiViewSerializer(this);
			serializer.SaveLayout(filename);
		}

		/// <summary>
		/// Saves the layout configuration for the <see cref="C1.Web.iPhone.C1MultiView"/> to a stream.
		/// </summary>
		/// <param name="stream">The stream that the layout configuration is saved to.</param>
		public void SaveLayout(System.IO.Stream stream)
		{
			C1MultiViewSerializer serializer = new C1MultiViewSerializer(this);
			serializer.SaveLayout(stream);
		}

		/// <summary>
		/// Loads a layout configuration for the <see cref="C1.Web.iPhone.C1MultiView"/> from an XML file.
		/// </summary>
		/// <param name="filename">The name of the XML file the layout is to be loaded from.</param>
		public void LoadLayout(string filename)
		{
			LoadLayout(filename, LayoutType.All);
		}

		/// <summary>
		/// Loads a layout configuration for the <see cref="C1.Web.iPhone.C1MultiView"/> from a stream.
		/// </summary>
		/// <param name="stream">The stream the layout is to be loaded from.</param>
		public void LoadLayout(System.IO.Stream stream)
		{
			LoadLayout(stream, LayoutType.All);
		}

		/// <summary>
		/// Loads a layout configuration for the <see cref="C1.Web.iPhone.C1MultiView"/> from an XML file.
		/// </summary>
		/// <param name="filename">The name of the XML file the layout is to be loaded from.</param>
		/// <param name="layoutTypes">The types of the layout to be saved. For details see the LayoutType enum.</param>
		public void LoadLayout(string filename, LayoutType layoutTypes)
		{
			C1MultiViewSerializer serializer = new C1MultiViewSerializer(this);
			serializer.LoadLayout(filename, layoutTypes);
		}

		/// <summary>
		/// Loads a layout configuration for the <see cref="C1.Web.iPhone.C1MultiView"/> from a stream.
		/// </summary>
		/// <param name="stream">The stream the layout is to be loaded from.</param>
		/// <param name="layoutTypes">The types of the layout to be saved. For details see the LayoutType enum.</param>
		public void LoadLayout(System.IO.Stream stream, LayoutType layoutTypes)
		{
			C1MultiViewSerializer serializer = new C1MultiViewSerializer(this);
			serializer.LoadLayout(stream, layoutTypes);
		}
		#endregion

		#region Overrides of C1ControlBase
		protected override List<ScriptDescriptor> GetScriptDescriptors()
		{
			List<ScriptDescriptor> descriptors = base.GetScriptDescriptors();
			ScriptControlDescriptor descriptor = new ScriptControlDescriptor(
                "C1.Web.iPhone.C1MultiView.C1MultiView", this.ClientID);
			descriptors.Add(descriptor);

			return descriptors;
		}
		protected override List<ScriptReference> GetScriptReferences()
		{
			List<ScriptReference> references = base.GetScriptReferences();
			references.AddRange(GetControlScriptReferences());
			return references;
		}
        /// <summary>
        /// Returns a list of ScriptReferences that define client script libraries
        /// that are required by the control.
        /// </summary>
        /// <returns></returns>
        public static List<ScriptReference> GetControlScriptReferences()
        {
            List<ScriptReference> scripts = new List<ScriptReference>();

            scripts.AddRange(FrameworkStringConstants.GetJQueryScripts());

            ScriptReference script = new ScriptReference(
                "C1.Web.iPhone.C1MultiView.Resources.C1MultiViewClient.js", "C1.Web.iPhone.3");
            script.NotifyScriptLoaded = true;            
            scripts.Add(script);
            return scripts;
        }
		#endregion

		#region ** IPostBackDataHandler Members

		/// <summary>
		/// When implemented by a class, processes postback data for an ASP.NET server control.
		/// </summary>
		/// <param name="postDataKey">The key identifier for the control.</param>
		/// <param name="postCollection">The collection of all incoming name values.</param>
		/// <returns>
		/// true if the server control's state changes as a result of the postback; otherwise, false.
		/// </returns>
		public override bool LoadPostData(string postDataKey, System.Collections.Specialized.NameValueCollection postCollection)
		{
			bool datachange = false; // this means that no ValidateEvent will be raised
			// The posted JSON is applied through property setters, so SelectedIndex events can
			// fire during data loading rather than at event time.
			Hashtable jData = _jsonSerializableHelper.GetJsonData(postCollection);

			LoadControlState(jData);

			return datachange;
		}
		/// <summary>
		/// When implemented by a class, signals the server control to notify the ASP.NET application that the state of the control has changed.
		/// </summary>
		public override void RaisePostDataChangedEvent()
		{
		}

		#endregion

		#region ** IPostBackEventHandler Members

		/// <summary>
		/// When implemented by a class, enables a server control to process an event raised when a form is posted to the server.
		/// </summary>
		/// <param name="eventArgument">A <see cref="T:System.String"/> that represents an optional event argument to be passed to the event handler.</param>
		public override void RaisePostBackEvent(string eventArgument)
		{
			// The argument must be an integer string. The selection goes through the setter, so
			// handlers can cancel it.
			int index = int.Parse(eventArgument);
			SelectedIndex = index;
		}


		/// <summary>
		/// Determines whether postback to server should be performed when selected index is changed.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Json(true, true, false)]
		public bool PostbackOnSelectedIndexChanged
		{
			get
			{
				// True as soon as any server handler is attached. It is sent to the client as
				// JSON.
				return (this._SelectedIndexChanged != null || this._BeforeSelectedIndexChange != null);
			}
		}
		#endregion ** IPostBackEventHandler Members

		#region ** events

		/// <summary>
		/// Occurs before the SelectedIndex is changed.
		/// </summary>
		[Description("Occurs before the SelectedIndex is changed.")]
		public event CancelEventHandler BeforeSelectedIndexChange
		{
			// The subscription is lock-free: the swap retries until no other thread changed the
			// delegate between the read and the CompareExchange.
			add
			{
                CancelEventHandler handler;
                do
                {
                    handler = _BeforeSelectedIndexChange;
                    CancelEventHandler newHandler = (CancelEventHandler)Delegate.Combine(handler, value);
                    if (System.Threading.Interlocked.CompareExchange(ref _BeforeSelectedIndexChange, newHandler,
                            handler) == handler)
                        break;
                } while (true);
			}
			remove
			{
                CancelEventHandler handler;
                do
                {
                    handler = _BeforeSelectedIndexChange;
                    CancelEventHandler newHandler = (CancelEventHandler)Delegate.Remove(handler, value);
                    if (System.Threading.Interlocked.CompareExchange(ref _BeforeSelectedIndexChange, newHandler,
                            handler) == handler)
                        break;
                } while (true);
			}
		}

		protected void OnBeforeSelectedIndexChange(CancelEventArgs e)
		{
			if (_BeforeSelectedIndexChange != null)
				_BeforeSelectedIndexChange(this, e);
		}

		/// <summary>
		/// Occurs when the SelectedIndex is changed.
		/// </summary>
		[Description("Occurs when the SelectedIndex is changed.")]
		public event EventHandler SelectedIndexChanged
		{
			add
			{
                EventHandler handler;
                do
                {
                    handler = _SelectedIndexChanged;
                    EventHandler newHandler = (EventHandler)Delegate.Combine(handler, value);
                    if (System.Threading.Interlocked.CompareExchange(ref _SelectedIndexChanged, newHandler,
                            handler) == handler)
                        break;
                } while (true);
			}
			remove
			{
                EventHandler handler;
                do
                {
                    handler = _SelectedIndexChanged;
                    EventHandler newHandler = (EventHandler)Delegate.Remove(handler, value);
                    if (System.Threading.Interlocked.CompareExchange(ref _SelectedIndexChanged, newHandler, 
                            handler) == handler)
                        break;
                } while (true);
			}
		}

		protected void OnSelectedIndexChanged(EventArgs e)
		{
			if (_SelectedIndexChanged != null)
				_SelectedIndexChanged(this, e);
		}
		#endregion

		#region ** internal methods

		/// <summary>
		/// Sets property of control to value.
		/// </summary>
		/// <param name="jData">Property data.</param>
		internal void LoadControlState(Hashtable jData)
		{
			// Null means nothing was posted, and state is left unchanged.
			if (jData == null)
				return;

			// Hashtable key order is unspecified. If both "SelectedIndex" and "VisibleIndex"
			// arrive, which one wins depends on that order.
			foreach (string propName in jData.Keys)
			{
				if (propName == "Views")
				{
					if (jData["Views"] != null)
					{
						ArrayList arr = (ArrayList)jData["Views"];
						int i = 0;
						for (i = 0; i < arr.Count; i++)
						{
							// Posted entries beyond the current view count are ignored. Entries
							// map to views by position, not by ID.
							if (i >= this.Views.Count)
								break;

							if (arr[i] != null && this.Views[i] != null)
								((C1View)this.Views[i]).LoadControlState((Hashtable)arr[i]);
						}
					}
				}
				else if (propName == "VisibleIndex")
				{
					// The value must be a boxed int, or the cast throws outside the try block.
					this.SelectVisibleView((int)jData[propName]);
				}
				else
				{
					try
					{
						// Names not on the list are skipped silently.
						if (Array.IndexOf(_clientStateProperties, propName) < 0)
							continue;
						PropertyInfo pi = this.GetType().GetProperty(propName);
						// != compares boxed objects by reference, so value types always look
						// changed. The setters' own equality checks prevent redundant events.
						if (pi != null && pi.CanWrite && pi.GetValue(this, null) != jData[propName])
							pi.SetValue(this, jData[propName], null);
					}
					catch (Exception)
					{
						// ignore any property-setting exception
					}
				}
			}
		}
		#endregion

        protected override string ResourceNameFormat
        {
            get
            {
                return "C1.Web.iPhone.{0}.VisualStyles.{1}.{2}";
            }
        }
    }
}
