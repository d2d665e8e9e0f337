/*
 * Renders the search tool's HTML directly instead of through child controls. It writes a text
 * input, four labelled checkboxes of which only the case-sensitive one is visible, a Search button
 * and an empty results container, each marked by class name. Checkbox IDs are prefixed with this
 * control's ClientID so several instances on a page do not clash.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;

namespace C1.Web.UI.Controls.C1Report.UI.Tools
{
	public class C1SearchTool : Panel, INamingContainer
	{
		private C1ReportViewer _reportViewer;

		public C1SearchTool(C1ReportViewer reportViewer)
			: base()
		{
			_reportViewer = reportViewer;
			this.CssClass = "C1SearchToolContainer";
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			base.RenderContents(writer);

			RenderSearchTool(writer);
		}

		private void RenderSearchTool(HtmlTextWriter writer)
		{
			writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1ToolContainer C1SearchToolContainer");
			writer.RenderBeginTag(HtmlTextWriterTag.Div);

			// search input
			writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1SearchInput");
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");

			writer.RenderBeginTag(HtmlTextWriterTag.Input);
			writer.RenderEndTag(); // input

			// AddStyleAttribute applies to the next tag begun, which is the checkbox's label, so
			// the whole labelled option is hidden.
			writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
			this.RenderCheckBox(writer, "C1SearchUpCheckbox", "Search up", false);

			// The only option written without display:none.
			this.RenderCheckBox(writer, "C1CaseSensitiveCheckbox", "Case sensitive", false);

			writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
			this.RenderCheckBox(writer, "C1UseRegexpCheckbox", "Regular expression", false);

			writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
			this.RenderCheckBox(writer, "C1LocalSearchCheckbox", "Local search only", false);

			// Search button
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "button");
			writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1SearchButton");
			writer.AddAttribute(HtmlTextWriterAttribute.Value, "Search");
			writer.RenderBeginTag(HtmlTextWriterTag.Input);
			writer.RenderEndTag(); // input

			// Results Div
			writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1SearchResultsContainer");
			writer.RenderBeginTag(HtmlTextWriterTag.Div);
			writer.RenderEndTag(); // div

			writer.RenderEndTag(); // div
		}

		/// <summary>
		/// The label wraps the checkbox and targets it through for, whose value equals the input's
		/// id and name: ClientID, underscore, class name. The label text is HTML-encoded, and
		/// checked is written only when isChecked is true.
		/// </summary>
		private void RenderCheckBox(HtmlTextWriter writer, string checkBoxClassName, string labelText, bool isChecked)
		{
			writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1CheckBoxLabel");
			writer.AddAttribute(HtmlTextWriterAttribute.For, this.ClientID + "_" + checkBoxClassName);
			writer.RenderBeginTag(HtmlTextWriterTag.Label);

			// write checkbox
			writer.AddAttribute(
				HtmlTextWriterAttribute.Class,
				checkBoxClassName);
			writer.AddAttribute(
				HtmlTextWriterAttribute.Name,
				this.ClientID + "_" + checkBoxClassName);

			writer.AddAttribute(
				HtmlTextWriterAttribute.Id,
				this.ClientID + "_" + checkBoxClassName
			);

			writer.AddAttribute(HtmlTextWriterAttribute.Type, "checkbox");
			if (isChecked)
				writer.AddAttribute(HtmlTextWriterAttribute.Checked, "true");

			writer.RenderBeginTag(HtmlTextWriterTag.Input);
			writer.RenderEndTag(); // input

			writer.Write(HttpUtility.HtmlEncode(labelText));

			writer.RenderEndTag(); // label
		}

	}
}
