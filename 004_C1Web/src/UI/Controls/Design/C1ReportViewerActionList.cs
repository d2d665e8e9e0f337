/*
 * Provides the smart-tag task list for the report viewer at design time. Each property reads
 * straight from the viewer cast in the constructor. Each property writes back through the base
 * class's SetProperty, which goes through the component's property descriptor.
 * GetSortedActionItems lists the data items first, then the settings items, then appends the base
 * list's visual-style and About entries.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Xml.Serialization;
using C1.Web.UI.Controls.C1Report.ReportService;
using System.Web.UI.Design;
using System.ComponentModel.Design;
using System.Web.UI.Design.WebControls;
using System.ComponentModel;
using C1.Web.UI.Controls.Design;
using C1.Web.UI.Controls.C1Report;
using System.Windows.Forms;

namespace C1.Web.UI.Controls.Design
{
	internal class C1ReportViewerActionList : BaseDesignerActionList
	{
		/// <summary>
		/// Internal so that ReportHelper can reach the viewer when an editor or converter receives
		/// this action list as its context instance.
		/// </summary>
		internal C1ReportViewer _reportViewer;

        public C1ReportViewerActionList(C1ReportViewerDesigner designer)
			: base(designer)
		{
			// Set once from the designer's component. The getters below read it directly, while
			// the setters go through the property descriptor.
			_reportViewer = Component as C1ReportViewer;
		}

		#region Properties
		[TypeConverter(typeof(ZoomValueConverter))]
		public String Zoom
		{
			get { return _reportViewer.Zoom; }
			set { SetProperty("Zoom", value); }
		}

		public bool ToolsPaneVisible
		{
			get { return _reportViewer.ToolsPaneVisible; }
			set { SetProperty("ToolsPaneVisible", value); }
		}

		public bool ToolBarVisible
		{
			get { return _reportViewer.ToolBarVisible; }
			set { SetProperty("ToolBarVisible", value); }
		}

        public AvailableReportTools AvailableTools
        {
            get { return _reportViewer.AvailableTools; }
            set { SetProperty("AvailableTools", value); }
        }

		public bool PagedView
		{
			get { return _reportViewer.PagedView; }
			set { SetProperty("PagedView", value); }
		}

		/// <summary>
		/// Opens a file dialog. Picking a different file also clears ReportName on the viewer.
		/// </summary>
		[Editor(typeof(ReportFileLocationEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public String FileName
		{
			get { return _reportViewer.FileName; }
			set { SetProperty("FileName", value); }
		}

		/// <summary>
		/// Offers the report names found in the current FileName as an exclusive drop-down list.
		/// </summary>
		[TypeConverter(typeof(SubreportFieldConverter))]
		public String ReportName
		{
			get { return _reportViewer.ReportName; }
			set { SetProperty("ReportName", value); }
		}
		#endregion

		public override DesignerActionItemCollection GetSortedActionItems()
		{
			DesignerActionItemCollection items = new DesignerActionItemCollection();

			items.Add(new DesignerActionPropertyItem("FileName", "FileName", "Data", "Name of the file with report."));
			items.Add(new DesignerActionPropertyItem("ReportName", "ReportName", "Data", "Name of the report to view"));
			items.Add(new DesignerActionPropertyItem("Zoom", "Zoom", "Settings", "Initial page zoom in percentages"));
			items.Add(new DesignerActionPropertyItem("ToolBarVisible", "ToolBarVisible", "Settings", "Is toolbar visible"));
			items.Add(new DesignerActionPropertyItem("ToolsPaneVisible", "ToolsPaneVisible", "Settings", "Is tools pane visible"));
			items.Add(new DesignerActionPropertyItem("AvailableTools", "AvailableTools", "Settings", "Available tools"));
			items.Add(new DesignerActionPropertyItem("PagedView", "PagedView", "Settings", "Specifies whether the viewer must show document pages individually (with scrollbars covering the current page only) or continously (with scrollbars covering the whole document)."));
			// Appended last, so the visual-style items (shown only for theme-supporting
			// components) and About follow the viewer's own entries.
			AddBaseSortedActionItems(items);
			return items;
		}
	}
}
