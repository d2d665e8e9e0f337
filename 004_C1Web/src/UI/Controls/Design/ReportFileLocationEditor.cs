using System;
using System.IO;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;

namespace  C1.Web.UI.Controls.Design
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class ReportFileLocationEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			using (OpenFileDialog dlg = new OpenFileDialog())
			{
				dlg.AddExtension = true;

				C1Report.C1ReportViewer rptViewer = ReportHelper.GetReportViewer(context);
				// Starts in the web root unless an existing file is already set; this assumes the
				// context leads to a viewer.
				dlg.InitialDirectory = Utils.Common.ResolvePhysicalPath(rptViewer, "~/");

				// if we already have a value, set it to the dialog initial location
				string location = rptViewer.FileName;
				if (!string.IsNullOrEmpty(location))
				{
					FileInfo fileInfo = new FileInfo(rptViewer.ResolveFileServerPath(location));
					if (fileInfo.Exists)
					{
						dlg.InitialDirectory = fileInfo.Directory.FullName;
						dlg.FileName = fileInfo.FullName;
					}
				}

				dlg.Filter = "C1Report report definition files (*.xml)|*.xml|RDL report definition files (*.rdl)|*.rdl|" +
					"C1PrintDocument files (*.c1dx;*.c1d)|*.c1dx;*.c1d|" +
					"All supported formats (*.xml;*.rdl;*.c1dx;*.c1d)|*.xml;*.rdl;*.c1dx;*.c1d|All files (*.*)|*.*";
				// Index 4 is one-based and selects the "All supported formats" filter.
				dlg.FilterIndex = 4;

				if (dlg.ShowDialog() == DialogResult.OK)
				{
					// use a relative path by default.
					string newFile = dlg.FileName;

					string webRoot = Utils.Common.ResolvePhysicalPath(rptViewer, "~/");
					// Files under the web root are stored app-relative with forward slashes. For
					// example, a file at webRoot + "Reports\a.xml" becomes "~/Reports/a.xml". The
					// prefix match is case-sensitive.
					if (newFile.StartsWith(webRoot))
						newFile = "~/" + newFile.Substring(webRoot.Length).Replace(@"\", "/");

					// some smartness: if we're setting a new FileName, reset the ReportName,
					// as the new value may not be relevant to the new file.
					if (location != newFile)
						rptViewer.ReportName = "";

					return newFile;
				}
			}

			// A cancelled dialog leaves the value unchanged.
			return value;
		}
	}
}
