/*
 * Describes one input row of the navigation list, keeping its settings in ViewState. Each setter
 * writes only when the value differs from what the getter returns, then reports the change through
 * OnItemPropertyChanged. RenderTextContainer emits a label span, a hidden watermark span and an
 * input or textarea whose kind follows TextMode. Values posted back from the client come in
 * through LoadPropertiesFromClientData, which copies Value and WaterMarkText while
 * _fireChangedEvent is cleared. Several inherited text, detail-image and viewport properties are
 * passed straight to the base but hidden from the designer.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Collections;
using System.Drawing.Design;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using System.Windows.Forms;
using System.Drawing;
using C1.Web.iPhone.C1ViewPort;

namespace C1.Web.iPhone.C1NavigationList {
	#region C1NavigationListInputItem

	/// <summary>
	/// Represents an input item in the C1NavigationList control.
	/// </summary>
	[ValidationProperty("Value"), ToolboxItem(false), DefaultProperty("Value")]
	public class C1NavigationListInputItem : C1NavigationListItem {

		/// <summary>
		/// Initializes a new instance of the <see cref="C1NavigationListInputItem"/> class.
		/// </summary>
		public C1NavigationListInputItem() {

		}

		#region Properties

		/// <summary>
		/// Gets or sets the behavior mode of an input field (one-line string, multi-line string, and password field).
		/// </summary>
		[
		  Layout(LayoutType.Behavior),
		  DefaultValue(TextBoxMode.SingleLine),
		  Category("Behavior"),
		  Description("Gets or sets the behavior mode (single-line, multiline, or password) of the input field."),
		  Themeable(false),
		  Json(true, true, TextBoxMode.SingleLine)
		]
		public virtual TextBoxMode TextMode {
			// A missing ViewState entry reads as SingleLine, which matches DefaultValue, so an
			// item that was never set stores nothing.
			get {
				if (ViewState["TextMode"] != null)
					return (TextBoxMode)ViewState["TextMode"];
				return TextBoxMode.SingleLine;
			}
			set {
				// The check goes through the getter, so assigning the value already in effect
				// stores nothing and raises no notification. For example, setting SingleLine on a
				// new item leaves ViewState empty.
				if (TextMode != value) {
					ViewState["TextMode"] = value;
					OnItemPropertyChanged("TextMode", value);
				}
			}
		}

		/// <summary>
		/// Gets or sets the maximum number of characters allowed in the input field. The default is 0, which indicates that the property is not set.
		/// </summary>
		[
		  Layout(LayoutType.Behavior),
		  DefaultValue(0),
		  Category("Behavior"),
		  Description("The maximum number of characters allowed in the input field. The default is 0, which indicates that the property is not set."),
		  Themeable(false)
		]
		public virtual int MaxLength {
			get {
				if (ViewState["MaxLength"] != null)
					return (int)ViewState["MaxLength"];
				return 0;
			}
			set {
				// Negative input is clamped to 0, which means "no limit". Setting -5 on a fresh
				// item becomes 0, equals the current value, and so stores nothing.
				if (value < 0)
					value = 0;

				if (MaxLength != value) {
					ViewState["MaxLength"] = value;
					OnItemPropertyChanged("MaxLength", value);
				}

			}
		}

		/// <summary>
		/// Gets or sets whether the contents of the input field can be changed by user.
		/// </summary>
		[
		  Layout(LayoutType.Behavior),
		  DefaultValue(false),
		  Category("Behavior"),
		  Description("Indicates whether the contents of the input field can be changed by user."),
		  Themeable(false)
		]
		public virtual bool ReadOnly {
			get {
				// A missing entry reads as false, so only an explicit true makes the field
				// read-only.
				return (ViewState["ReadOnly"] != null && (bool)ViewState["ReadOnly"]);
			}
			set {
				if (ReadOnly != value) {
					ViewState["ReadOnly"] = value;
					OnItemPropertyChanged("ReadOnly", value);
				}
			}
		}

		/// <summary>
		/// Gets the list of items of the current item.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override C1NavigationListItemCollection Items {
			get {
				// The override only adds attributes that hide the child collection from the
				// property grid and from designer serialization; it returns the base collection
				// unchanged.
				return base.Items;
			}
		}

		/// <summary>
		/// Gets or sets the water mark text that will be shown when the input field is empty and not focused.
		/// </summary>
		[
		  Layout(LayoutType.Appearance),
		  Json(true, true, ""),
		  DefaultValue(""),
		  Description("Gets or sets the water mark text that will be shown when the input field is empty and not focused.")
		]
		public virtual string WaterMarkText {
			// An unset watermark reads as the empty string, matching DefaultValue.
			get {
				if (ViewState["WaterMarkText"] != null)
					return (string)ViewState["WaterMarkText"];
				return "";
			}
			set {
				if (WaterMarkText != value) {
					ViewState["WaterMarkText"] = value;
					OnItemPropertyChanged("WaterMarkText", value);
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of the input field.
		/// </summary>
		[
		  Layout(LayoutType.Appearance),
		  Json(true, true, ""),
		  DefaultValue(""),
		  Description("Gets or sets the value of the input field.")
		]
		public virtual string Value {
			get {
				// Truncation to MaxLength happens on read, while ViewState keeps the full stored
				// string. With "abcdef" stored and MaxLength 4, the getter returns "abcd"; with
				// MaxLength 0 it returns the whole string.
				string val = ViewState["Value"] == null ? "" : (string)ViewState["Value"];
				if (MaxLength > 0 && val.Length > MaxLength)
					return val.Substring(0, MaxLength);
				return val;
			}
			set {
				// The comparison uses the truncated getter. With MaxLength 4 and "abcdef" stored,
				// assigning "abcd" counts as no change, so ViewState keeps "abcdef" and no
				// notification is raised.
				if (Value != value) {
					ViewState["Value"] = value;
					OnItemPropertyChanged("Value", value);
				}
			}
		}

		/// <summary>
		/// Client side event that is fired when value of the item is changed.
		/// </summary>
		[
		  Category("Client Side Events"), Bindable(false),
		  Json(true, true, ""),
		  DefaultValue(""),
		  ClientSideHandlerArgs("item"),
		  Layout(LayoutType.Behavior),
		  Description("Fires on client side when value of the input field is changed."),
		  Editor("C1.Web.iPhone.Design.UITypeEditors.C1ClientHandlerUITypeEditor", typeof(UITypeEditor))
		]
		public string OnClientValueChanged {
			get {
				// The client handler properties below all read an unset entry as String.Empty and
				// store only on change, like the other setters.
				if (ViewState["OnClientValueChanged"] == null)
					return String.Empty;
				return (string)ViewState["OnClientValueChanged"];
			}
			set {
				if (OnClientValueChanged != value) {
					ViewState["OnClientValueChanged"] = value;
					OnItemPropertyChanged("OnClientValueChanged", value);
				}
			}
		}

		/// <summary>
		/// Client side event that is fired when item receives focus.
		/// </summary>
		[
		  Category("Client Side Events"), Bindable(false),
		  Json(true, true, ""),
		  DefaultValue(""),
		  ClientSideHandlerArgs("item, domEvent"),
		  Layout(LayoutType.Behavior),
		  Description("Fires on client side when input field receives focus."),
		  Editor("C1.Web.iPhone.Design.UITypeEditors.C1ClientHandlerUITypeEditor", typeof(UITypeEditor))
		]
		public string OnClientFocus {
			get {
				if (ViewState["OnClientFocus"] == null)
					return String.Empty;
				return (string)ViewState["OnClientFocus"];
			}
			set {
				if (OnClientFocus != value) {
					ViewState["OnClientFocus"] = value;
					OnItemPropertyChanged("OnClientFocus", value);
				}
			}
		}

		/// <summary>
		/// Client side event that is fired when item receives key press event.
		/// </summary>
		[
		  Category("Client Side Events"), Bindable(false),
		  Json(true, true, ""),
		  DefaultValue(""),
		  ClientSideHandlerArgs("item, domEvent"),
		  Layout(LayoutType.Behavior),
		  Description("Fires on client side when input field receives key press event."),
		  Editor("C1.Web.iPhone.Design.UITypeEditors.C1ClientHandlerUITypeEditor", typeof(UITypeEditor))
		]
		public string OnClientKeyPress {
			get {
				if (ViewState["OnClientKeyPress"] == null)
					return String.Empty;
				return (string)ViewState["OnClientKeyPress"];
			}
			set {
				if (OnClientKeyPress != value) {
					ViewState["OnClientKeyPress"] = value;
					OnItemPropertyChanged("OnClientKeyPress", value);
				}
			}
		}

		/// <summary>
		/// Client side event that is fired when user taps on the Submit/Go/Search button of the on-screen keyboard.
		/// </summary>
		[
		  Category("Client Side Events"), Bindable(false),
		  Json(true, true, ""),
		  DefaultValue(""),
		  ClientSideHandlerArgs("item, domEvent"),
		  Layout(LayoutType.Behavior),
		  Description("Fires on client side when Submit/Go/Search button clicked. Available on iTouch device only."),
		  Editor("C1.Web.iPhone.Design.UITypeEditors.C1ClientHandlerUITypeEditor", typeof(UITypeEditor))
		]
		public string OnClientSubmitButtonClick {
			get {
				if (ViewState["OnClientSubmitButtonClick"] == null)
					return String.Empty;
				return (string)ViewState["OnClientSubmitButtonClick"];
			}
			set {
				if (OnClientSubmitButtonClick != value) {
					ViewState["OnClientSubmitButtonClick"] = value;
					OnItemPropertyChanged("OnClientSubmitButtonClick", value);
				}
			}
		}


		/// <summary>
		/// This pass-through override and those that follow keep the base behaviour. Their
		/// attributes hide them from the property grid and from editor member lists, and keep them
		/// out of designer serialization, so these inherited features are not offered on an input
		/// item.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string TopText {
			get {
				return base.TopText;
			}
			set {
				base.TopText = value;
			}
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string BottomText {
			get {
				return base.BottomText;
			}
			set {
				base.BottomText = value;
			}
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string DetailText {
			get {
				return base.DetailText;
			}
			set {
				base.DetailText = value;
			}
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Unit DetailImageHeight {
			get {
				return base.DetailImageHeight;
			}
			set {
				base.DetailImageHeight = value;
			}
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Unit DetailImagePaddingRight {
			get {
				return base.DetailImagePaddingRight;
			}
			set {
				base.DetailImagePaddingRight = value;
			}
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Unit DetailImagePaddingTop {
			get {
				return base.DetailImagePaddingTop;
			}
			set {
				base.DetailImagePaddingTop = value;
			}
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Unit DetailImageWidth {
			get {
				return base.DetailImageWidth;
			}
			set {
				base.DetailImageWidth = value;
			}
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override DetailImageVisibility DetailImageVisibility {
			get {
				return base.DetailImageVisibility;
			}
			set {
				base.DetailImageVisibility = value;
			}
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string DetailImageUrl {
			get {
				return base.DetailImageUrl;
			}
			set {
				base.DetailImageUrl = value;
			}
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override C1NavigationBarType ViewPortNavigationBarType {
			get {
				return base.ViewPortNavigationBarType;
			}
			set {
				base.ViewPortNavigationBarType = value;
			}
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string ViewPortText {
			get {
				return base.ViewPortText;
			}
			set {
				base.ViewPortText = value;
			}
		}

		#endregion

		/// <summary>
		/// Renders the text container of the C1NavigationListInputItem item.
		/// </summary>
		/// <param name="writer">The <see cref="T:System.Web.UI.HtmlTextWriter"/> object that receives the control content.</param>
		protected override void RenderTextContainer(HtmlTextWriter writer) {
			// Three sibling elements are written in a fixed order: label span, watermark span,
			// then the input element. The label span is hidden with display:none when Text is
			// empty.
			writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1TextNode");
			if (String.IsNullOrEmpty(Text)) {
				writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
			}
			writer.RenderBeginTag(HtmlTextWriterTag.Span);
			// Text is written as-is, while WaterMarkText and the MultiLine content are
			// HTML-encoded.
			writer.Write(Text);
			writer.RenderEndTag();

			writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1WaterMarkNode");
			// The watermark span is always rendered hidden. The C1WaterMarkShown class that
			// DetermineListItemCssClasses adds for an empty Value is the only marker of whether
			// the watermark applies.
			writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
			writer.RenderBeginTag(HtmlTextWriterTag.Span);
			writer.Write(HttpUtility.HtmlEncode(WaterMarkText));
			writer.RenderEndTag();

			// The input is shifted left by the label width from GetElementLeftPosition so it sits
			// after the label. An empty Text gives 0px.
			writer.AddStyleAttribute(HtmlTextWriterStyle.Left, GetElementLeftPosition() + "px");
			// A fixed top offset is added only when rendering in the designer.
			if (IsDesignMode) {
				writer.AddStyleAttribute(HtmlTextWriterStyle.Top, "8px");
			}
			writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1InputElement");
			// The maxlength attribute is emitted only for positive values, since 0 means unset.
			if (MaxLength > 0)
				writer.AddAttribute(HtmlTextWriterAttribute.Maxlength, MaxLength.ToString());
			if (ReadOnly) {
				writer.AddAttribute(HtmlTextWriterAttribute.ReadOnly, "true");
			}
			// TextMode picks the element. MultiLine gets a textarea whose body is the encoded
			// Value; every other mode gets an input with a value attribute. The tel, url, email
			// and search types are used only when Common.IsIPhoneMode is set and fall back to
			// "text" otherwise. Number always uses "text" with a digits-only pattern.
			switch (TextMode) {
				case TextBoxMode.Password:
					writer.AddAttribute(HtmlTextWriterAttribute.Value, Value);
					writer.AddAttribute(HtmlTextWriterAttribute.Type, "password");
					writer.RenderBeginTag(HtmlTextWriterTag.Input);
					break;
				case TextBoxMode.MultiLine:
					writer.AddStyleAttribute(HtmlTextWriterStyle.Height, "100%");
					// A textarea carries its value as element content rather than an attribute.
					// The tag stays open here and is closed by the shared RenderEndTag after the
					// switch.
					writer.RenderBeginTag(HtmlTextWriterTag.Textarea);
					writer.Write(HttpUtility.HtmlEncode(Value));
					break;
				case TextBoxMode.Telephone:
					writer.AddAttribute(HtmlTextWriterAttribute.Value, Value);
					writer.AddAttribute(HtmlTextWriterAttribute.Type, Common.IsIPhoneMode ? "tel" : "text");
					writer.RenderBeginTag(HtmlTextWriterTag.Input);
					break;
				case TextBoxMode.Url:
					writer.AddAttribute(HtmlTextWriterAttribute.Value, Value);
					writer.AddAttribute(HtmlTextWriterAttribute.Type, Common.IsIPhoneMode ? "url" : "text");
					writer.RenderBeginTag(HtmlTextWriterTag.Input);
					break;
				case TextBoxMode.Email:
					writer.AddAttribute(HtmlTextWriterAttribute.Value, Value);
					writer.AddAttribute(HtmlTextWriterAttribute.Type, Common.IsIPhoneMode ? "email" : "text");
					writer.RenderBeginTag(HtmlTextWriterTag.Input);
					break;
				case TextBoxMode.Number:
					writer.AddAttribute(HtmlTextWriterAttribute.Value, Value);
					writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
					writer.AddAttribute("pattern", "[0-9]*");
					writer.RenderBeginTag(HtmlTextWriterTag.Input);
					break;
				case TextBoxMode.Search:
					writer.AddAttribute(HtmlTextWriterAttribute.Value, Value);
					writer.AddAttribute(HtmlTextWriterAttribute.Type, Common.IsIPhoneMode ? "search" : "text");
					writer.RenderBeginTag(HtmlTextWriterTag.Input);
					break;
				default:
					writer.AddAttribute(HtmlTextWriterAttribute.Value, Value);
					writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
					writer.RenderBeginTag(HtmlTextWriterTag.Input);
					break;
			}
			// One RenderEndTag closes whichever tag the switch opened, so each case must open
			// exactly one tag.
			writer.RenderEndTag();
		}

		private int GetElementLeftPosition() {
			// The offset is the measured pixel width in the designer and an estimate of 10px per
			// character plus 3 at run time. For example, Text "Name" gives 4*10+3 = 43px.
			if (String.IsNullOrEmpty(Text)) return 0;
			if (IsDesignMode)
				return GetTextWidth();
			return (Text.Length * 10) + 3;
		}

		/// <summary>
		/// In design mode the text is measured with TextRenderer in 14pt Helvetica. If measuring
		/// throws any exception, the same per-character estimate is used instead, so the method
		/// always returns a width.
		/// </summary>
		private int GetTextWidth() {
			if (String.IsNullOrEmpty(Text)) return 0;
			int length = 0;
			try {
				if (IsDesignMode) {
					System.Drawing.Font font = new Font("Helvetica", 14f);
					length = TextRenderer.MeasureText(Text, font).Width;
				} else {
					length = (Text.Length * 10) + 3;
				}
			} catch (Exception) {
				length = (Text.Length * 10) + 3;
			}
			return length;
		}

		/// <summary>
		/// Determines CSS classes of this item element.
		/// </summary>
		/// <returns>The CSS classes of the item element.</returns>
		protected override string DetermineListItemCssClasses() {
			// "C1InputItem" is appended, with a separating space only when the base returned
			// something. " C1WaterMarkShown" is added when Value is empty. For a base class
			// "C1Foo" and an empty Value the result is "C1Foo C1InputItem C1WaterMarkShown".
			string result = base.DetermineListItemCssClasses();
			if (result != "") result += " ";
			result += "C1InputItem";
			if (String.IsNullOrEmpty(Value)) result += " C1WaterMarkShown";
			return result;
		}

		/// <summary>
		/// Called when data were received from client. Propagates information about the item to server.
		/// </summary>
		/// <param name="jsonData">Received data.</param>
		internal override void LoadPropertiesFromClientData(Hashtable jsonData) {
			// The base loads its own properties first; only the two input-specific values are
			// copied afterwards.
			base.LoadPropertiesFromClientData(jsonData);

			// The flag is cleared just for the two assignments below and set back to true once
			// they finish.
			this._fireChangedEvent = false;
			// A missing key is read as the empty string, so client data without "Value" clears the
			// stored value. The assignment runs only when the value differs.
			string val = jsonData["Value"] == null ? "" : (string)jsonData["Value"];
			if (Value != val)
				Value = val;
			val = jsonData["WaterMarkText"] == null ? "" : (string)jsonData["WaterMarkText"];
			if (WaterMarkText != val)
				WaterMarkText = val;
			this._fireChangedEvent = true;
		}

	}

	#endregion
}
