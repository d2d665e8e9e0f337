using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.Script.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace C1.Web.iPhone.C1Button {
    /// <summary>
    /// Settings of a button.
    /// </summary>
    public class C1ButtonSettings:IJsonEmptiable
    {
        /// <summary>
        /// Get or set the type of the button.
        /// </summary>
        public C1ButtonType ButtonType
        {
            get
            {
                return this.buttonType;
            }
            set
            {
                this.buttonType = value;
            }
        }
        /// <summary>
        /// Get or set the text in the button.
        /// </summary>
        public string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                this.text = value;
            }
        }
        /// <summary>
        /// Gets or sets the URL to link to when the hyperlink is clicked in the button.
        /// </summary>
        [Description("Gets or sets the URL to link to when the hyperlink is clicked in the button. Default value is empty string."), DefaultValue(""), UrlProperty()]
        virtual public string NavigateUrl
        {
            get
            {
                return this.navigateUrl;
            }
            set
            {
                this.navigateUrl = value;
            }
        }
		#region Fields

		/// <summary>
		/// These defaults must match the values IsEmpty tests for, or default settings would be
		/// written to JSON.
		/// </summary>
		private C1ButtonType buttonType = C1ButtonType.Standard;
        private string text = string.Empty;
        private string navigateUrl = string.Empty;
        #endregion

		#region IJsonEmptiable Members

		/// <summary>
		/// True when Text and ButtonType are still at their defaults, so the settings can be left
		/// out of JSON output. NavigateUrl is not checked, so a button holding only a URL counts as
		/// empty. A null Text is not equal to string.Empty, so it counts as set.
		/// </summary>
		public bool IsEmpty{
			get{
                return Text == string.Empty && ButtonType == C1ButtonType.Standard;
			}
		}

		#endregion
    }
}
