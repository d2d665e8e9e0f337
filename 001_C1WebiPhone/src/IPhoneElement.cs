using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace C1.Web.iPhone
{
    /// <summary>
    /// Base of the parts the controls are made of (covers, pickers, items, pages).
    /// </summary>
    public class IPhoneElement : WebControl
    {
        public IPhoneElement()
            : base(HtmlTextWriterTag.Div)
        {
        }

        public IPhoneElement(HtmlTextWriterTag tag)
            : base(tag)
        {
        }

        /// <summary>
        /// True in a designer or wherever no HTTP request is being served.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool IsDesignMode
        {
            get { return DesignMode || HttpContext.Current == null; }
        }
    }

    /// <summary>
    /// A panel that holds a template's content and can be hidden on the client while its
    /// markup stays in the page.
    /// </summary>
    public class ContentPanel : Panel
    {
        [DefaultValue(true)]
        [Json(true, true, true)]
        public virtual bool DisplayVisible
        {
            get { return ViewState["DisplayVisible"] == null || (bool)ViewState["DisplayVisible"]; }
            set { ViewState["DisplayVisible"] = value; }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            if (!DisplayVisible)
                writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            base.AddAttributesToRender(writer);
        }
    }
}
