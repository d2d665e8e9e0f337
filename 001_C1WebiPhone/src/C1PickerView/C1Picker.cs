using System;
using System.Collections.Generic;
using System.Web;
using System.Web.SessionState;
using System.Linq;
using System.ComponentModel;
using System.Web.UI.Design;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Globalization;
using C1.Web.iPhone.Design;


namespace C1.Web.iPhone.C1PickerView
{
    /// <summary>
    /// Class defining C1Picker.
    /// </summary>
    [ToolboxItem(false)]
    public class C1Picker : IPhoneElement
    {
        #region Fields
        C1PickerItemCollection _items;
        C1PickerView _parent;
        int _selectedIndex;
        C1PickerType _pickerType;
        /// <summary>
        /// The defaults give a range from 1 to 60 with step 1, which is 60 items.
        /// </summary>
        private double _rangeStart = 1;
        private double _rangeEnd = 60;
        private double _rangeStep = 1;
        int _index;
        string _textFormat = string.Empty;
        string _name = string.Empty;
        /// <summary>
        /// Holds "start_end_step" from the last rebuild, so that items are regenerated only when
        /// the range changes.
        /// </summary>
        string _collectionChangedFlag = string.Empty;
        #endregion

        #region Constructor
        /// <summary>
        /// Creates new instance of <see cref="C1Picker"/>.
        /// </summary>
        public C1Picker()
            : base(HtmlTextWriterTag.Div)
        {
            
        }

        /// <summary>
        /// Creates new instance of <see cref="C1Picker"/> with specified <see cref="C1Picker.Label"/>.
        /// </summary>
        /// <param name="label">Label that should be shown in front of the picker on picker's ruler.</param>
        public C1Picker(string label) : base(HtmlTextWriterTag.Div)
        {
            Label = label;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the name of the picker.
        /// Default value is a string <see cref="String.Empty"/>.
        /// </summary>
        [Category("Appearance")]
        [LayoutAttribute(LayoutType.Appearance)]
        [Description("Gets or sets the name of the picker.")]
        [DefaultValue("")]
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// Gets or sets the label that will be shown in front of the picker on picker ruler.
        /// Default value is a string <see cref="String.Empty"/>.
        /// </summary>
        [NotifyParentProperty(true)]
        [RefreshProperties(RefreshProperties.All)]
        [Category("Appearance")]
        [Description("Gets or sets the label that will be shown in front of the picker on picker ruler.")]
        [Bindable(true)]
        [Localizable(true)]
        [LayoutAttribute(LayoutType.Appearance)]
        [DefaultValue("")]
        public string Label
        {
            get
            {
                string s = (string)ViewState["Label"];
                if (s != null)
                {
                    return s;
                }
                return string.Empty;
            }
            set
            {
                ViewState["Label"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the index of the selected item. 
        /// </summary>
        /// <value>A zero-based index of the selected item. 
        /// The default value is zero (first item).
        /// </value>
        [NotifyParentProperty(true)]
        [RefreshProperties(RefreshProperties.All)]
        [Category("Appearance")]
        [Description("Gets or sets the index of the selected item.")]
        [LayoutAttribute(LayoutType.Appearance)]
        [Json(true)]
        [DefaultValue(0)]
        public int SelectedIndex
        {
            get
            {
                return _selectedIndex;
            }
            set
            {
                // Negative values are clamped to 0. No upper bound is applied; SelectedItem
                // returns null when the index is past the last item.
                if (SelectedIndex != value)
                {
                    if (value < 0)
                    {
                        value = 0;
                    }
                    _selectedIndex = value;
                }
            }
        }

        /// <summary>
        /// Gets the selected item according <see cref="SelectedIndex"/> property.
        /// </summary>
        [Description("Gets the selected item according SelectedIndex property.")]
        public C1PickerItem SelectedItem
        {
            get
            {
                // The index is never negative, so only the upper bound needs checking.
                if (SelectedIndex < Items.Count)
                {
                    return Items[SelectedIndex];
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets C1PickerItem by specified index.
        /// </summary>
        /// <param name="index">Index of item.</param>
        /// <returns>C1PickerItem with specified index or null.</returns>
        public C1PickerItem GetItemByIndex(int index)
        {
            if (index >= 0 && index < Items.Count)
            {
                return Items[index];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Searches for C1PickerItem with specified text or value. 
        /// If found - sets the <see cref="SelectedIndex"/> of the <see cref="C1Picker"/> to this item index.
        /// </summary>
        /// <param name="valueToSelect">Text or value to search.</param>
        /// <returns>True should returns when set respective index to SelectedIndex</returns>
        public bool SetSelectedIndexByValue(string valueToSelect)
        {
            // Null or empty input never matches and returns false. When several items match, the
            // first one wins.
            if (!string.IsNullOrEmpty(valueToSelect))
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    C1PickerItem item = Items[i];
                    if (item.Text == valueToSelect || item.Value == valueToSelect)
                    {
                        // Writes the field directly, skipping the clamping done by the
                        // SelectedIndex setter; i is never negative here.
                        this._selectedIndex = i;
                        return true;
                    }
                }
            }
            return false;
        }

        private void RefreshItems()
        {
            // Only NumberRange pickers generate their items; for other types the existing
            // collection is left untouched.
            if (PickerType == C1PickerType.NumberRange)
            {
                // Update _collectionChangedFlag when the RangeStart or RangeEnd is updated
                // in order to refresh the designer's change in time.
                string newValue = NumberRangeStart + "_" + NumberRangeEnd + "_" + NumberRangeStep;
                if (newValue != _collectionChangedFlag)
                {
                    _collectionChangedFlag = newValue;

                    if (this._items == null)
                    {
                        _items = new C1PickerItemCollection(this);
                    }
                    // Clearing discards any items added by hand, so a NumberRange picker always
                    // shows only the generated numbers.
                    _items.Clear();
                    List<double> listNumbers = GetInnerNumRangeList();
                    for (int i = 0; i < listNumbers.Count; i++)
                    {
                        double dbl = listNumbers[i];
                        // The invariant culture keeps decimals as "0.5" whatever the server
                        // culture is.
                        string strValue = dbl.ToString(CultureInfo.InvariantCulture);
                        C1PickerItem item = new C1PickerItem(strValue, strValue);
                        _items.Add(item);
                    }
                }
            }
        }

        private List<double> GetInnerNumRangeList()
        {
            List<double> listNumbers = new List<double>();

            double startNum = NumberRangeStart;
            double endNum = NumberRangeEnd;
            double step = NumberRangeStep;
            double start = startNum;

            // Counts up when start is at or below end and down otherwise, so a 10-to-1 range gives
            // 10, 9, ..., 1. The step is always positive, as the NumberRangeStep setter enforces.
            if (startNum <= endNum)
            {
                // The end value is included only when it is reached exactly. For example, start 1,
                // end 10, step 4 gives 1, 5, 9. Repeated addition of fractional steps can drift,
                // so the end may be missed.
                for (int i = 0; start <= endNum; i++)
                {
                    listNumbers.Add(start);
                    start.ToString(CultureInfo.InvariantCulture);
                    start += step;
                }
            }
            else
            {
                for (int i = 0; start >= endNum; i++)
                {
                    listNumbers.Add(start);
                    start.ToString(CultureInfo.InvariantCulture);
                    start -= step;
                }
            }
            return listNumbers;
        }
#endregion

        #region Layout Properties
        /// <summary>
        /// Gets or sets the height of the picker.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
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
        /// <summary>
        /// Gets or sets the width of the picker in pixels. The default width is 58px.
        /// </summary>
        [Json(true, true, "")]
        [DefaultValue(typeof(Unit), "58px")]
        [LayoutAttribute(LayoutType.Sizes)]
        [Description("Gets or sets the width of the picker in pixels. The default width is 58px.")]
        [Category("Layout")]
        public override Unit Width
        {
            get
            {
                if (base.Width.IsEmpty)
                {
                    // The default is 58px when nothing is set. The Json default is "", so this
                    // fallback is not sent as a changed value.
                    return Unit.Pixel(58); // default
                }
                return base.Width;
            }
            set
            {
                // Only pixels are accepted, because RenderContents in C1PickerView sums
                // Width.Value as pixels.
                if (value.IsEmpty || value.Type != UnitType.Pixel)
                {
                    throw new ArgumentException("C1Picker Width property accepts only pixels");
                }
                base.Width = value;
            }
        }
        #endregion

        #region Main Properties
        /// <summary>
        /// Gets a <see cref="C1PickerItemCollection"/> object that includes the child items in the <see cref="C1Picker"/> control.
        /// The default Item is an empty <see cref="C1PickerItemCollection"/>.
        /// </summary>
        [NotifyParentProperty(true)]
        [RefreshProperties(RefreshProperties.All)]
        [Category("Appearance")]
        [Description("Gets a C1PickerItemCollection object that includes the child items in the C1Picker control.")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [MergableProperty(false)]
        [LayoutAttribute(LayoutType.Appearance)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        public virtual C1PickerItemCollection Items
        {
            get
            {
                // At runtime the generated number items are refreshed on every read. In the
                // designer they are refreshed only temporarily, in Render, so design-time item
                // data is not overwritten.
                if (!IsDesignMode)
                {
                    RefreshItems();
                }
                if (this._items == null)
                {
                    this._items = new C1PickerItemCollection(this);
                }
                return _items;
            }
        }

        /// <summary>
        /// Gets or sets value that indicates the type of the picker.
        /// </summary>
        [Description("The type of the picker.")]
        [DefaultValue(C1PickerType.DependsOnItems)]
        [LayoutAttribute(LayoutType.Appearance)]
        [Category("Appearance")]
        public C1PickerType PickerType
        {
            get
            {
                return _pickerType;
            }
            set
            {
                if (PickerType != value)
                {
                    _pickerType = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the number range start value. Only applicable when <see cref="PickerType"/> property
        /// is set to <see cref="C1PickerType.NumberRange"/>.
        /// </summary>
        [Description("Gets or sets the number range start value. Only applicable when PickerType property is set to NumberRange.")]
        [LayoutAttribute(LayoutType.Appearance)]
        [Category("Appearance")]
        [DefaultValue(1)]
        public double NumberRangeStart
        {
            get
            {
                return _rangeStart ;
            }
            set
            {
                if (NumberRangeStart != value)
                {
                    _rangeStart = value;
                }
            }
        }
        /// <summary>
        /// Gets or sets the number range end value. Only applicable when <see cref="PickerType"/> property
        /// is set to <see cref="C1PickerType.NumberRange"/>.
        /// </summary>
        [Description("Gets or sets the number range end value. Only applicable when PickerType property is set to NumberRange.")]
        [LayoutAttribute(LayoutType.Appearance)]
        [Category("Appearance")]
        [DefaultValue(60)]
        public double NumberRangeEnd
        {
            get
            {
                return _rangeEnd;
            }
            set
            {
                if (NumberRangeEnd != value)
                {
                    _rangeEnd = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the number range step. Only applicable when <see cref="PickerType"/> property
        /// is set to <see cref="C1PickerType.NumberRange"/>.
        /// </summary>
        [Description("Gets or sets the number range step. Only applicable when PickerType property is set to NumberRange.")]
        [LayoutAttribute(LayoutType.Appearance)]
        [Category("Appearance")]
        [DefaultValue(1)]
        public double NumberRangeStep
        {
            get
            {
                return _rangeStep;
            }
            set
            {
                if (NumberRangeStep != value)
                {
                    // A step of zero or less would keep GetInnerNumRangeList from ever finishing,
                    // so it is rejected.
                    if (value <= 0)
                    {
                        throw new ArgumentException("NumberRangeStep can not be less or equal to zero.");
                    }
                    _rangeStep = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the text format that will applied to child items text during rendering.
        /// Default value is <see cref="String.Empty"/> string.
        /// </summary>
        [Description("Gets or sets the text format that will applied to child items text during rendering.")]
        [LayoutAttribute(LayoutType.Appearance)]
        [Category("Appearance")]
        [DefaultValue("")]
        public string TextFormat
        {
            get
            {
                return _textFormat;
            }
            set
            {
                _textFormat = value;
            }
        }

        /// <summary>
        /// Gets a reference to the <see cref="C1PickerView"/> control that contains this <see cref="C1Picker"/> instance.
        /// </summary>
        public C1PickerView Owner
        {
            get
            {
                return this._parent;
            }
        }
        #endregion

        #region "Rendering"

        /// <summary>
        /// Called by the ASP.NET page framework to notify server controls that use composition-based implementation to create any child controls they contain in preparation 
        /// for posting back or rendering.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            Controls.Clear();
            C1PickerItemCollection items = this.Items;
            for (int i = 0; i < items.Count; i++)
            {
                Controls.Add(items[i]);
            }
        }

        /// <summary>
        /// Renders the contents of the control to the specified writer.
        /// </summary>
        /// <param name="writer">A <see cref="HtmlTextWriter" /> that represents the output stream to render HTML content on the client.</param>
        protected override void Render(HtmlTextWriter writer)
        {
            EnsureChildControls();
            // In the designer, the saved items are restored after rendering, so generated numbers
            // are shown but not kept in the item collection.
            C1PickerItem[] origItems = null;
            if (IsDesignMode && PickerType == C1PickerType.NumberRange)
            {
                origItems = Items.ToArray();
                _collectionChangedFlag = string.Empty;
                RefreshItems();
            }

            string origClass = CssClass;
            string newClass = "C1Picker";
            if (!string.IsNullOrEmpty(origClass))
            {
                newClass += " ";
                newClass += origClass;
            }
            if (!Enabled)
            {
                newClass += " C1Disabled";
            }

            CssClass = newClass;
            // The name attribute is always written, and is empty when Name is not set.
            writer.AddAttribute("name", Name);
            base.Render(writer);

            CssClass = origClass;

            if (IsDesignMode && PickerType == C1PickerType.NumberRange && _items != null && origItems != null)
            {
                _items.Clear();
                for (int i = 0; i < origItems.Length; i++)
                {
                    _items.Add(origItems[i]);
                }
            }
        }

        /// <summary>
        /// Renders inner portion of the control's markup.
        /// </summary>
        /// <param name="writer">The <see cref="HtmlTextWriter" /> object that receives the control content.</param>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1PickerContent");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            // Label
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1Label");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.Write(HttpUtility.HtmlEncode(Label));
            writer.RenderEndTag();

            // Render picker items
            C1PickerItemCollection items = Items;
            int selectedIndex = this.SelectedIndex;
            // Shifts the item strip so that the selected row sits at the ruler: 76 - index*44,
            // e.g. index 2 gives -12px. Requires SetPicker to have been called, because _parent is
            // used here.
            int rulerPos = -selectedIndex * _parent.PickerItemHeight + _parent.RulerPosition;

            // A 3D translate is used where WebKit transforms are supported; otherwise the strip is
            // positioned with top.
            if (Common.IsWebKitTransformsSupported)
            {
                writer.AddStyleAttribute("-webkit-transform", string.Format("translate3d(0,{0}px,0)", rulerPos));
            }
            else
            {

                writer.AddStyleAttribute(HtmlTextWriterStyle.Top, rulerPos + "px");
            }

            writer.AddAttribute(HtmlTextWriterAttribute.Class, "C1PickerData");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            for (int i = 0; i < items.Count; i++)
            {
                items[i].SetIndexedProperties(this, i);
                if (i == selectedIndex)
                {
                    // The selected class is added only while that item renders and is removed
                    // right after, so it never stays on the item.
                    items[i].CssClass = items[i].CssClass + " C1Selected";
                }

                items[i].RenderControl(writer);

                if (i == selectedIndex)
                {
                    items[i].CssClass = items[i].CssClass.Replace(" C1Selected", "");
                }
            }
            writer.RenderEndTag();// C1PickerData
            writer.RenderEndTag();// C1PickerContent 
        }

        /// <summary>
        /// Must be called before rendering; it sets the owner used for ruler positioning and the
        /// picker's index.
        /// </summary>
        internal void SetPicker(C1PickerView parent, int index)
        {
            this._parent = parent;
            this._index = index;
        }
        #endregion

    }
}
