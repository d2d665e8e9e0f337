using System.Web.UI.Design;
using System.Web.UI;
using System.Web.UI.Design.WebControls;

using System.Windows.Forms;
using System.Web;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Security;

using System.ComponentModel;
using System.ComponentModel.Design;

using C1.Web.UI.Controls;
using C1.Web.UI.Controls.C1Report;

namespace C1.Web.UI.Controls.Design
{
	/// <summary>
	/// Designer for the report viewer; it renders through a preview control and adds the viewer's
	/// own task list to the base items.
	/// </summary>
	[SupportsPreviewControl(true)]
	public class C1ReportViewerDesigner : ControlDesigner
	{
		private C1ReportViewer _reportViewer;

		/// <summary>
		/// set true to enable for preview html on designer surface
		/// </summary>
		protected override bool UsePreviewControl
		{
			get{return true;}
		}

		public override void Initialize(System.ComponentModel.IComponent component)
		{
			base.Initialize(component);

			// The cast throws if the designer is attached to anything other than a C1ReportViewer,
			// so every later use of the field can assume a viewer.
			_reportViewer = (C1ReportViewer)component;
			// next line turns off our need to manually call the
			// DesignerRegionCollection.DesignerRegionOwner.Load event: 
			SetViewFlags(ViewFlags.DesignTimeHtmlRequiresLoadComplete, true);
		}

		/// <summary>
		/// Despite its name, this returns the report viewer being designed.
		/// </summary>
		public C1ReportViewer UploadControl
		{
			get
			{
				return _reportViewer;
			}
		}


		#region Act
		/// <summary>
		/// add extended action list items to task list 
		/// </summary>
		public override DesignerActionListCollection ActionLists
		{
			get 
			{
				DesignerActionListCollection actionLists = new DesignerActionListCollection();
				actionLists.AddRange(base.ActionLists);
				// Base action lists go first, so the viewer's task items are appended after any
				// inherited ones.
				actionLists.Add(new C1ReportViewerActionList(this));
				return actionLists;
			}
		}
		#endregion
	}
}
