using System.Web.UI;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Drawing.Design;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace C1.Web.iPhone.C1LaunchPad
{
	/// <summary>
	/// A view control in the C1LaunchPad control.
	/// </summary>
	[ToolboxItem(false)]
	public class C1LaunchPage :
		IPhoneElement,
		INamingContainer
	{
		/// <summary>
		/// Unlike the toolbar collection this is a plain Collection, so items added here never get
		/// an owner set and resolve URLs against themselves.
		/// </summary>
		private Collection<C1LaunchPadItem> _items;

		#region ** constructor

		/// <summary>
		/// The constructor.
		/// </summary>
		public C1LaunchPage()
			: base(HtmlTextWriterTag.Div)
		{
		}
		#endregion

		#region ** override

		/// <summary>
		/// Gets or sets a value indicating whether this 
		/// <see cref="System.Web.UI.WebControls.WebControl"/> is enabled.
		/// </summary>
		/// <value></value>
		/// <returns>true if enabled; otherwise, false.</returns>
		[Json(true, true, true)]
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
		/// Gets a ControlCollection object that represents the child controls for a specified server control 
		/// in the UI hierarchy.
		/// </summary>
		/// <returns>A ControlCollection that represents the child controls.</returns>
		public override ControlCollection Controls
		{
			get
			{
				// Ensures Items are attached as children before anyone reads the control tree.
				this.EnsureChildControls();
				return base.Controls;
			}
		}


		/// <summary>
		/// Gets  the <see cref="C1LaunchPadItem"/> objects that are contained 
		/// in the C1LaunchPad control.
		/// </summary>
		/// <value>A System.Collections.Generic.IList that contains <see cref="C1LaunchPadItem"/>
		/// objects that represent controls in the C1LaunchPad control.</value>
		[RefreshProperties(RefreshProperties.All)]
		[Description("Gets a C1LaunchPadItemCollection object that includes the child items in the C1LaunchPad control.")]
		[Category("Appearance")]
		[Layout(LayoutType.Appearance)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[Browsable(false)]
		[NotifyParentProperty(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[MergableProperty(false)]
		[Json(true)]
		public virtual Collection<C1LaunchPadItem> Items
		{
			get
			{
				if (this._items == null)
				{
					this._items = new Collection<C1LaunchPadItem>();
				}

				return this._items;
			}
		}



		/// <summary>
		/// Gets or sets the ID property.
		/// </summary>
		[Layout(LayoutType.Misc)]
		[Category("Appearance")]
		public override string ID
		{
			get
			{
				return base.ID;
			}
			set
			{
				base.ID = value;
			}
		}
		#region ** Hide attributes

		/// <summary>
		/// Hide the width.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Unit Width
		{
			get
			{
				return base.Width;
			}
			set
			{
				base.Width = value;
			}
		}

		/// <summary>
		/// Hide the height.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Unit Height
		{
			get
			{
				return base.Height;
			}
			set
			{
				base.Height = value;
			}
		}
		#endregion
		#endregion
		#region ** private methods
		/// <summary>
		/// Generates contents of tag
		/// </summary>
		protected override void CreateChildControls()
		{
			base.CreateChildControls();

			// Cleared first so a second call does not add the items twice.
			this.Controls.Clear();

			for (int i = 0; i < this.Items.Count; i++)
			{
				this.Controls.Add(this.Items[i]);
			}
		}

		/// <summary>
		/// Adds attributes to tag.
		/// </summary>
		/// <param name="writer">HtmlWriter</param>
		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			base.AddAttributesToRender(writer);
		}

		/// <summary>
		/// Renders control
		/// </summary>
		/// <param name="writer">HtmlWriter</param>
		protected override void Render(HtmlTextWriter writer)
		{
			// Makes sure items are attached as children before the page renders them.
			this.EnsureChildControls();

			string origClassStr = this.CssClass;

			string classStr = "C1LaunchPage C1Panel";
			if (!string.IsNullOrEmpty(origClassStr))
			{
				classStr += " ";
				classStr += origClassStr;
			}

			// Prefixed classes apply only for this render; the user's CssClass is restored
			// afterwards.
			this.CssClass = classStr;
			
			base.Render(writer);

			this.CssClass = origClassStr;
		}

		/// <summary>
		/// Renders content of tag
		/// </summary>
		/// <param name="writer">HtmlWriter</param>
		protected override void RenderContents(HtmlTextWriter writer)
		{
			if (this.Items.Count == 0)
			{
				// An empty page writes a non-breaking space so its panel still has content.
				writer.Write("&nbsp;");
				return;
			}

			for (int i = 0; i < this.Items.Count; i++)
			{
				this.Items[i].RenderControl(writer);
			}
		}

		#endregion
	}
}
