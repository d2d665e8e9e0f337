/*
 * Checks the report viewer at design time. A fake site in design mode answers only requests for
 * IWebApplication, and it returns its own root folder. That lets app-relative file names resolve
 * against the example site. The test confirms the viewer's designer attribute and builds the
 * designer and its task list. It edits viewer properties through the task list and asks the
 * report-name converter for the reports in the file. It runs the About action and finally renders
 * the viewer, which should produce no client constructor script.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.Design;
using C1.Web.UI.Controls.C1Report;
using C1.Web.UI.Controls.Design;
using Xunit;

namespace Tests.C1Report
{
	/// <summary>
	/// What the IDE hands a designer: a site in design mode and the web application's root folder.
	/// </summary>
	internal class DesignSite : ISite, IWebApplication, IProjectItem, ITypeDescriptorContext
	{
		/// <summary>
		/// Physical folder that the root project item reports, so "~/" maps onto it.
		/// </summary>
		private readonly string _root;
		public DesignSite(IComponent component, string root) { Component = component; _root = root; }

		public IComponent Component { get; private set; }
		public IContainer Container { get { return null; } }
		public bool DesignMode { get { return true; } }
		public string Name { get; set; }
		public object Instance { get; set; }
		public PropertyDescriptor PropertyDescriptor { get; set; }

		/// <summary>
		/// Any other service type gets null, so code asking this site for anything but
		/// IWebApplication gets nothing.
		/// </summary>
		public object GetService(Type serviceType)
		{
			return serviceType == typeof(IWebApplication) ? this : null;
		}

		/// <summary>
		/// The site is its own root project item, with PhysicalPath _root and URL "~/", so
		/// "~/reports/x" resolves to _root plus "reports/x".
		/// </summary>
		public IProjectItem RootProjectItem { get { return this; } }
		public string PhysicalPath { get { return _root; } }
		public string AppRelativeUrl { get { return "~/"; } }
		public IProjectItem Parent { get { return null; } }
		public IProjectItem GetProjectItemFromUrl(string appRelativeUrl) { return null; }
		public Configuration OpenWebConfiguration(bool isReadOnly) { return null; }
		public void OnComponentChanged() { }
		public bool OnComponentChanging() { return true; }
	}

	public class ReportViewerDesignerTests
	{
		[Fact]
		public void TasksEditTheViewerAndListTheReportsOfItsFile()
		{
			string web = SampleReports.ExampleSite();
			C1ReportViewer viewer = new C1ReportViewer();
			DesignSite site = new DesignSite(viewer, web);
			viewer.Site = site;
			viewer.FileName = "~/reports/Sample.txt";
			// Needs the site set first: "~/reports/Sample.txt" resolves to Path.Combine(web,
			// "reports/Sample.txt") through the site's PhysicalPath.
			Assert.Equal(Path.Combine(web, "reports/Sample.txt"), viewer.ResolveFileServerPath(viewer.FileName));

			Assert.Equal(typeof(C1ReportViewerDesigner).AssemblyQualifiedName, ((DesignerAttribute)TypeDescriptor.GetAttributes(viewer)[typeof(DesignerAttribute)]).DesignerTypeName);
			C1ReportViewerDesigner designer = C1WebiPhone.DesignHost.NewDesigner<C1ReportViewerDesigner>(viewer);
			C1ReportViewerActionList tasks = new C1ReportViewerActionList(designer);
			string[] items = tasks.GetSortedActionItems().Cast<DesignerActionItem>().Select(i => i.DisplayName).ToArray();
			// The items come in the order shown in the task panel, and About is the only method
			// item, which Single() below relies on.
			Assert.Equal(new[] { "FileName", "ReportName", "Zoom", "ToolBarVisible", "ToolsPaneVisible", "AvailableTools", "PagedView",
				"VisualStylePath", "UseEmbeddedVisualStyles", "VisualStyle", "About" }, items);

			// Zoom takes a percentage string: "50%" becomes RezolvedZoom 50 on the viewer.
			tasks.Zoom = "50%";
			tasks.AvailableTools = AvailableReportTools.Search;
			tasks.VisualStyle = "Default";
			Assert.Equal(50, viewer.RezolvedZoom);
			Assert.Equal(AvailableReportTools.Search, viewer.AvailableTools);

			// The converter reads the edited object from the context's Instance, so the task list
			// must be set here before the report names are asked for.
			site.Instance = tasks;
			SubreportFieldConverter reports = new SubreportFieldConverter();
			// Report names come from the viewer's file in the order they appear there.
			Assert.Equal(new[] { "Regional Sales", "Product Catalog" }, reports.GetStandardValues(site).Cast<string>().ToArray());
			tasks.ReportName = "Product Catalog";
			Assert.Equal("Product Catalog", reports.ConvertTo(site, null, viewer, typeof(string)));
			// A null value converts to some string, and converting that string back gives null
			// rather than a report name.
			Assert.Null(reports.ConvertFrom(site, null, reports.ConvertTo(site, null, null, typeof(string))));

			// The host calls a method item's member on the list (Mono's DesignerActionMethodItem.Invoke is not implemented).
			string about = tasks.GetSortedActionItems().OfType<DesignerActionMethodItem>().Single().MemberName;
			// The lookup includes non-public members, since the method named by the item need not
			// be public.
			tasks.GetType().GetMethod(about, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(tasks, null);
			// About opens a Windows Forms window; Single asserts exactly one has this title, and
			// closing it keeps it from outliving the test.
			System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Single(f => f.Text == "About C1.Web.UI.Controls.C1Report").Close();

			StringWriter html = new StringWriter();
			viewer.RenderControl(new HtmlTextWriter(html));
			// The rendered zoom list shows the 50% set through the task list as selected.
			Assert.Contains("<option selected=\"selected\" value=\"50%\">", html.ToString());
			Assert.DoesNotContain("new C1ReportViewer(", html.ToString());
		}
	}
}
