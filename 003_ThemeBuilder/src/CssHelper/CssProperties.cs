/*
 * Wraps one CSS rule of an mshtml style sheet as an object a PropertyGrid can edit. Each CSS
 * property is exposed as a camelCase .NET property whose getter and setter go through
 * GetPropertyValue and SetPropertyValue. The rule's original text is parsed lazily: the first
 * value read, or the first StyleProperties read, runs ParseCssText, which assigns the text to the
 * IHTMLRuleStyle and fills the Properties collection. A write is pushed onto the IHTMLRuleStyle by
 * reflection first, and is recorded in Properties only if that succeeds; PropertyChanged is then
 * raised with the selector, line number and kind of change. The static Relations table translates
 * between camelCase names and CSS names, and HelpProperties routes helper values such as
 * backgroundPositionX to the shorthand they belong to.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Reflection;
using mshtml;

namespace ThemeBuilder.CssHelper
{
    /// <summary>
    /// Holds per-rule state: the selector and line number carried into change events, the
    /// IHTMLRuleStyle that receives writes, and the parsed property collections. StyleProperties
    /// and ParseCssText use RuleStyle directly, so they need it to be non-null. The value-level
    /// read and write paths return empty, null or false when it is null.
    /// </summary>
    public class CSSProperties: ICloneable
    {
        #region Constructs
        /// <summary>
        /// Runs once for the type and fills the two shared tables. Relations keys are the names
        /// used by the .NET properties below and by Properties. Its values are the CSS names that
        /// appear in cssText and in StyleProperties output. Each CSS name appears once, so
        /// GetKeyByValue in ParseCssText has a single answer. The one irregular pair is styleFloat
        /// to float.
        /// </summary>
        static CSSProperties()
        {
            Relations.Add("background", "background");
            Relations.Add("backgroundAttachment", "background-attachment");
            Relations.Add("backgroundColor", "background-color");
            Relations.Add("backgroundImage", "background-image");
            Relations.Add("backgroundPosition", "background-position");
            Relations.Add("backgroundRepeat", "background-repeat");

            Relations.Add("letterSpacing", "letter-spacing");
            Relations.Add("lineHeight", "line-height");
            Relations.Add("textAlign", "text-align");
            Relations.Add("textIndent", "text-indent");
            Relations.Add("verticalAlign", "vertical-align");
            Relations.Add("whiteSpace", "white-space");
            Relations.Add("wordSpacing", "word-spacing");

            Relations.Add("border", "border");
            Relations.Add("borderColor", "border-color");
            Relations.Add("borderStyle", "border-style");
            Relations.Add("borderWidth", "border-width");
            Relations.Add("borderBottom", "border-bottom");
            Relations.Add("borderBottomColor", "border-bottom-color");
            Relations.Add("borderBottomStyle", "border-bottom-style");
            Relations.Add("borderBottomWidth", "border-bottom-width");
            Relations.Add("borderLeft", "border-left");
            Relations.Add("borderLeftColor", "border-left-color");
            Relations.Add("borderLeftStyle", "border-left-style");
            Relations.Add("borderLeftWidth", "border-left-width");
            Relations.Add("borderRight", "border-right");
            Relations.Add("borderRightColor", "border-right-color");
            Relations.Add("borderRightStyle", "border-right-style");
            Relations.Add("borderRightWidth", "border-right-width");
            Relations.Add("borderTop", "border-top");
            Relations.Add("borderTopColor", "border-top-color");
            Relations.Add("borderTopStyle", "border-top-style");
            Relations.Add("borderTopWidth", "border-top-width");

            Relations.Add("font", "font");
            Relations.Add("fontFamily", "font-family");
            Relations.Add("fontSize", "font-size");
            Relations.Add("fontStyle", "font-style");
            Relations.Add("fontVariant", "font-variant");
            Relations.Add("fontWeight", "font-weight");
            Relations.Add("textDecoration", "text-decoration");
            Relations.Add("textTransForm", "text-transform");
            Relations.Add("color", "color");

            Relations.Add("clear", "clear");
            Relations.Add("clip", "clip");
            Relations.Add("cursor", "cursor");
            Relations.Add("display", "display");
            Relations.Add("overflow", "overflow");
            Relations.Add("styleFloat", "float");
            Relations.Add("visibility", "visibility");

            Relations.Add("listStyle", "list-style");
            Relations.Add("listStyleImage", "list-style-image");
            Relations.Add("listStylePosition", "list-style-position");
            Relations.Add("listStyleType", "list-style-type");

            Relations.Add("margin", "margin");
            Relations.Add("marginBottom", "margin-bottom");
            Relations.Add("marginLeft", "margin-left");
            Relations.Add("marginRight", "margin-right");
            Relations.Add("marginTop", "margin-top");

            Relations.Add("padding", "padding");
            Relations.Add("paddingBottom", "padding-bottom");
            Relations.Add("paddingLeft", "padding-left");
            Relations.Add("paddingRight", "padding-right");
            Relations.Add("paddingTop", "padding-top");
            
            Relations.Add("height", "height");
            Relations.Add("left", "left");
            Relations.Add("position", "position");
            Relations.Add("top", "top");
            Relations.Add("width", "width");
            Relations.Add("zIndex", "z-index");
            Relations.Add("right", "right");
            Relations.Add("bottom", "bottom");

            // Helper names are never stored in Properties. Reading one goes to the rule style by
            // reflection. Writing one writes the rule style and then refreshes the shorthand
            // listed here: backgroundPositionX and backgroundPositionY refresh backgroundPosition,
            // and the five textDecoration flags refresh textDecoration.
            HelpProperties.Add("backgroundPositionX", "backgroundPosition");
            HelpProperties.Add("backgroundPositionY", "backgroundPosition");

            HelpProperties.Add("textDecorationUnderline", "textDecoration");
            HelpProperties.Add("textDecorationOverline", "textDecoration");
            HelpProperties.Add("textDecorationLineThrough", "textDecoration");
            HelpProperties.Add("textDecorationBlink", "textDecoration");
            HelpProperties.Add("textDecorationNone", "textDecoration");
        }

        /// <summary>
        /// Stores state only and does not parse cssText. Parsing happens on the first
        /// GetObjectPropertyValue call made while ruleStyle is non-null, or on the first
        /// StyleProperties read. selector and lineNum are copied into every change event this
        /// instance raises.
        /// </summary>
        public CSSProperties(string selector, int lineNum, string realSelector, IHTMLRuleStyle ruleStyle, string cssText)
        {
            Selector = selector;
            LineNum = lineNum;
            RuleStyle = ruleStyle;
            OriCssText = cssText;
            RealSelector = realSelector;
        }
        #endregion

        #region Public Events

        /// <summary>
        /// Raised from SetPropertyValue after a change has reached both the rule style and
        /// Properties. It is not raised when the invoker is CSSChangedInvoker.None or when the
        /// caller passes false for shouldRaiseEventRightNow. A write to a helper name raises it for
        /// the shorthand rather than for the helper.
        /// </summary>
        public event CSSPropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Private Fields

        /// <summary>
        /// Static and shared by every instance, mapping camelCase names to CSS names. It is filled
        /// by the static constructor and only read afterwards.
        /// </summary>
        private static KeyCollection _relations = new KeyCollection();
        /// <summary>
        /// Maps a helper property name to the camelCase shorthand it feeds; entries listed here
        /// never enter Properties.
        /// </summary>
        private static Hashtable _helpProps = new Hashtable();
 
        string _selector = string.Empty; //the selector for the style. e.g: "body.content p"
        /// <summary>
        /// Set by the constructor and passed on by Clone; nothing else in this class reads it.
        /// </summary>
        string _realSelector = string.Empty;
        string _oriCssText = string.Empty; //the original cssText for the current style. e.g: "font-size:10px;margin: 20px 0px;"
        int _lineNum = -1;  //the line number for the style in html. 

        /// <summary>
        /// Keys for properties listed in Relations are camelCase. A CSS name that Relations does
        /// not know is stored exactly as parsed: key lowercased, value trimmed.
        /// </summary>
        KeyCollection _properties = new KeyCollection(); //the properties inclue in the _cssText. e.g: "fontSize", "10px", "margin", "20px 0px";
        /// <summary>
        /// Rebuilt from Properties on every StyleProperties read, so a caller holding this
        /// collection sees it cleared and refilled on the next read.
        /// </summary>
        KeyCollection _styleProperties = new KeyCollection(); //the properties keyed by their css names.
        /// <summary>
        /// Within this class it is only read, by Clone.
        /// </summary>
        KeyCollection _takeEffectProperties = new KeyCollection(); //this properties have been sit into the IHTMLCurrentStyle.

        /// <summary>
        /// The live mshtml rule style. Values are read from it and written to it through
        /// TypeDescriptor reflection, and ParseCssText assigns whole cssText strings to it.
        /// </summary>
        IHTMLRuleStyle _ruleStyle;
        /// <summary>
        /// Set at the start of ParseCssText, so the lazy parse runs at most once unless
        /// ParseCssText is called again directly. Setting it first also stops the
        /// GetObjectPropertyValue calls made during parsing from starting a nested parse.
        /// </summary>
        bool _isInitialized;

        #endregion

        #region Private Properties

        private static KeyCollection Relations
        {
            get { return _relations; }
        }

        private static Hashtable HelpProperties
        {
            get { return _helpProps; }
        }

        /// <summary>
        /// Gets the literal cssText text.
        /// </summary>
        private string OriCssText
        {
            get { return _oriCssText; }
            set { _oriCssText = value; }
        }

        /// <summary>
        /// Gets the Properties parsed from the cssText
        /// </summary>
        private KeyCollection Properties
        {
            get { return _properties; }
        }

        #endregion

        #region Internal Properties
        
        /// <summary>
        /// Gets the selector associated this CSSProperties object.
        /// </summary>
        internal string Selector
        {
            get { return _selector; }
            set { _selector = value; }
        }

        /// <summary>
        /// Gets the line num associated this CSSProperties object.
        /// </summary>
        internal int LineNum
        {
            get { return _lineNum; }
            set { _lineNum = value; }
        }

        internal string RealSelector
        {
            get
            {
                return _realSelector;
            }
            set
            {
                _realSelector = value;
            }
        }
        
        /// <summary>
        /// Gets/Sets the IHTMLRuleStyle object.
        /// </summary>
        internal IHTMLRuleStyle RuleStyle
        {
            get { return _ruleStyle; }

            set { _ruleStyle = value; }
        }

        /// <summary>
        /// Gets the styleProperties, the properties keyed by their css names.
        /// The original cssText is parsed on first access.
        /// </summary>
        internal KeyCollection StyleProperties
        {
            get
            {
                // The flag is set here before parsing, and ParseCssText sets it again itself;
                // either way the original text is parsed with CSSChangedInvoker.None, so the first
                // parse raises no events.
                if (!_isInitialized)
                {
                    _isInitialized = true;
                    ParseCssText(OriCssText, CSSChangedInvoker.None);
                }
                // Cleared and rebuilt on each read. Known camelCase keys are translated to CSS
                // names, while unknown keys are already lowercase CSS names and pass through
                // unchanged. Example: Properties {fontSize: 10px, filter: x} becomes {font-size:
                // 10px, filter: x}.
                _styleProperties.Clear();
                foreach (string key in Properties.Keys)
                {
                    string relKey = key;
                    if (Relations.Contains(key))
                    {
                        relKey = (string)Relations[key];
                    }
                    _styleProperties.Add(relKey, Properties[key]);
                }
                return _styleProperties;
            }
        }

        /// <summary>
        /// Gets the properties which have been sit into the IHTMLCurrntStyle.
        /// </summary>
        internal KeyCollection TakeEffectProperties
        {
            get { return _takeEffectProperties; }
        }

        internal string CssText
        {
            get
            {
                // Produces one tab-indented declaration per line after a leading line break. For
                // {font-size: 10px, margin: 20px 0px} the result is
                // "\r\n\tfont-size:10px;\r\n\tmargin:20px 0px;\r\n". Reading this can run the lazy
                // parse through StyleProperties.
                StringBuilder sb = new StringBuilder("\r\n");
                KeyCollection cssProps = StyleProperties;
                foreach (string key in cssProps.Keys)
                {
                    sb.AppendFormat("\t{0}:{1};\r\n", key, cssProps[key]);
                }

                return sb.ToString();
            }
        }

        #endregion

        #region font

        /// <summary>
        /// Each string property below passes its own camelCase name to GetPropertyValue and
        /// SetPropertyValue. That name must be a Relations key for parsed values to appear, because
        /// ParseCssText stores known CSS names under their Relations key. DisplayName shows the CSS
        /// name in the grid. The empty DefaultValue matches the empty string returned for an unset
        /// property. RefreshProperties.All makes the grid re-read every property after an edit.
        /// </summary>
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Font")]
        [DisplayName("font")]
        [DefaultValue("")]
        public string font
        {
            get { return GetPropertyValue("font");}
            set{ SetPropertyValue("font",value);}
        }

        /// <summary>
        /// Uses a dedicated font-family editor, but the value is still stored and written to the
        /// rule style as plain text.
        /// </summary>
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Font")]
        [DisplayName("font-family")]
        [DefaultValue("")]
        [Editor(typeof(ThemeBuilder.CssHelper.CssPropertiesFontFamilyUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        public string fontFamily
        {
            get{return GetPropertyValue("fontFamily");}
            set{SetPropertyValue("fontFamily",value);}
        }


        /// <summary>
        /// Color properties store text and convert only at the boundary. The setter writes
        /// ColorTranslator.ToHtml output, so Color.FromArgb(16, 32, 48) becomes "#102030". The
        /// getter parses the stored text back through ToColor.
        /// </summary>
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Font")]
        [DisplayName("color")]
        [DefaultValue(typeof(System.Drawing.Color),"")]
        public System.Drawing.Color color
        {
            get
            {
                string res = GetPropertyValue("color");
                // An empty stored value maps to Color.Empty, and Color.Empty maps back to an empty
                // string, which removes the property.
                return ToColor(res);
            }
            set
            {
                string res = (value.IsEmpty) ? string.Empty : System.Drawing.ColorTranslator.ToHtml(value);
                SetPropertyValue("color", res);
            }
        }

        /// <summary>
        /// CssPropertiesValuesArgs attaches a comma-separated keyword list for
        /// CssPropertiesUITypeEditor. The setter itself takes any string, so a length such as 12px
        /// is stored just like a keyword.
        /// </summary>
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Font")]
        [DisplayName("font-size")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("xx-small,x-small,small,medium,large,x-large,xx-large,smaller,larger,inherit")]
        public string fontSize
        {
            get {return GetPropertyValue("fontSize"); }
            set {SetPropertyValue("fontSize",value); }
        }

        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Font")]
        [DisplayName("font-style")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("italic,normal,oblique,inherit")]
        public string fontStyle
        {
            get {return GetPropertyValue("fontStyle"); }
            set {SetPropertyValue("fontStyle",value); }
        }

        /// <summary>
        /// Same keyword-editor pattern as fontStyle; the chosen keyword is stored as text.
        /// </summary>
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Font")]
        [DisplayName("font-variant")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("normal,small-caps,inherit")]
        public string fontVariant
        {
            get{return GetPropertyValue("fontVariant");}
            set{SetPropertyValue("fontVariant",value);}
        }

        /// <summary>
        /// Numeric weights are ordinary strings here; choosing 700 stores and writes the text
        /// "700".
        /// </summary>
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Font")]
        [DisplayName("font-weight")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("normal,bold,lighter,bolder,100,200,300,400,500,600,700,800,900,inherit")]
        public string fontWeight
        {
            get{return GetPropertyValue("fontWeight");}
            set{SetPropertyValue("fontWeight",value);}
        }

        /// <summary>
        /// Holds the full text-decoration text. A write to any of the five boolean helper flags
        /// below ends by reading this value back from the rule style and storing it here.
        /// </summary>
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Font")]
        [DisplayName("text-decoration")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("none,underline,overline,line-through,blink,inherit")]
        public string textDecoration
        {
            get{return GetPropertyValue("textDecoration");}
            set{SetPropertyValue("textDecoration",value);}
        }

        /// <summary>
        /// The .NET name keeps the spelling textTransForm because it is the Relations key for
        /// text-transform; SetPropertyValue finds the rule-style property without regard to case.
        /// </summary>
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Font")]
        [DisplayName("text-transform")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("capitalize,lowercase,none,uppercase,inherit")]
        public string textTransForm
        {
            get {return GetPropertyValue("textTransForm"); }
            set {SetPropertyValue("textTransForm",value); }
        }

        /// <summary>
        /// Hidden from the grid. textDecorationUnderline is a HelpProperties name, so the getter
        /// reads the rule style's property of that name by reflection and casts the result to bool.
        /// The setter writes the flag to the rule style and then refreshes textDecoration from the
        /// rule style's resulting text.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(false)]
        public bool textDecorationUnderline
        {
            get {return (bool)GetObjectPropertyValue("textDecorationUnderline"); }
            set {SetPropertyValue("textDecorationUnderline",value); }
        }

        /// <summary>
        /// Same helper path as textDecorationUnderline, refreshing textDecoration after the write.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(false)]
        public bool textDecorationOverline
        {
            get {return (bool)GetObjectPropertyValue("textDecorationOverline"); }
            set {SetPropertyValue("textDecorationOverline",value); }
        }

        [Browsable(false)]
        [DefaultValue(false)]
        public bool textDecorationLineThrough
        {
            get {return (bool)GetObjectPropertyValue("textDecorationLineThrough"); }
            set {SetPropertyValue("textDecorationLineThrough",value); }
        }

        [Browsable(false)]
        [DefaultValue(false)]
        public bool textDecorationBlink
        {
            get {return (bool)GetObjectPropertyValue("textDecorationBlink"); }
            set {SetPropertyValue("textDecorationBlink",value); }
        }

        /// <summary>
        /// Same helper path. The flag is passed as a boxed bool, so the unchanged-value check in
        /// SetPropertyValue compares it with the bool read from the rule style.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(false)]
        public bool textDecorationNone
        {
            get {return (bool)GetObjectPropertyValue("textDecorationNone"); }
            set {SetPropertyValue("textDecorationNone",value); }
        }

        #endregion

        #region Block
        /// <summary>
        /// Block values are stored as entered, and nothing here checks units or keywords. A value
        /// the rule style refuses makes SetPropertyValue return false: Properties is left unchanged
        /// and no event is raised.
        /// </summary>
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Block")]
        [DisplayName("letter-spacing")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("normal,inherit")]
        public string letterSpacing
        {
            get{return GetPropertyValue("letterSpacing");}
            set{SetPropertyValue("letterSpacing",value);}
        }

        /// <summary>
        /// Accepts a unitless number, a length or a keyword as text; whatever the rule style
        /// accepts is stored unchanged.
        /// </summary>
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Block")]
        [DisplayName("line-height")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("normal,inherit")]
        public string lineHeight
        {
            get{return GetPropertyValue("lineHeight");}
            set{SetPropertyValue("lineHeight",value);}
        }

        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Block")]
        [DisplayName("text-align")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("center,justify,left,right,inherit")]
        public string textAlign
        {
            get{return GetPropertyValue("textAlign");}
            set{SetPropertyValue("textAlign",value);}
        }

        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Block")]
        [DisplayName("text-indent")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("inherit")]
        public string textIndent
        {
            get{return GetPropertyValue("textIndent");}
            set{SetPropertyValue("textIndent",value);}
        }

        /// <summary>
        /// The keyword list mixes CSS keywords with free lengths being allowed by the string
        /// setter.
        /// </summary>
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Block")]
        [DisplayName("vertical-align")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("baseline,bottom,middle,sub,super,text-bottom,text-top,top,inherit")]
        public string verticalAlign
        {
            get{return GetPropertyValue("verticalAlign");}
            set{SetPropertyValue("verticalAlign",value);}
        }

        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Block")]
        [DisplayName("white-space")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("normal,nowrap,pre,inherit")]
        public string whiteSpace
        {
            get{return GetPropertyValue("whiteSpace");}
            set{SetPropertyValue("whiteSpace",value);}
        }

        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Block")]
        [DisplayName("word-spacing")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("normal,inherit")]
        public string wordSpacing
        {
            get {return GetPropertyValue("wordSpacing"); }
            set {SetPropertyValue("wordSpacing",value); }
        }
        #endregion

        #region Background

        /// <summary>
        /// Shorthand with no editor. Writing it replaces only the background entry in Properties;
        /// longhand entries such as backgroundColor keep their stored text.
        /// </summary>
        [Category("Background")]
        [DisplayName("background")]
        [DefaultValue("")]
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        public string background
        {
            get { return GetPropertyValue("background"); }
            set { SetPropertyValue("background", value); }
        }


        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Background")]
        [DisplayName("background-attachment")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("fixed,scroll,inherit")]
        public string backgroundAttachment
        {
            get {return GetPropertyValue("backgroundAttachment"); }
            set {SetPropertyValue("backgroundAttachment",value); }
        }

        /// <summary>
        /// Same text-to-Color conversion as color. A stored value that ColorTranslator cannot
        /// parse, such as inherit, reads back as Color.Empty.
        /// </summary>
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Background")]
        [DisplayName("background-color")]
        [DefaultValue(typeof(System.Drawing.Color),"")]
        public System.Drawing.Color backgroundColor
        {
            get
            {
                string res = GetPropertyValue("backgroundColor");
                return ToColor(res);
            }
            set
            {
                string res = (value.IsEmpty) ? string.Empty : System.Drawing.ColorTranslator.ToHtml(value);
                SetPropertyValue("backgroundColor", res);
            }
        }

        /// <summary>
        /// ImageUrlEditor supplies the editing UI. The resulting string is written to the rule
        /// style unchanged.
        /// </summary>
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Background")]
        [DisplayName("background-image")]
        [DefaultValue("")]
        [Editor(typeof(ImageUrlEditor),typeof(System.Drawing.Design.UITypeEditor))]
        public string backgroundImage
        {
            get {return GetPropertyValue("backgroundImage"); }
            set {SetPropertyValue("backgroundImage",value); }
        }

        /// <summary>
        /// Besides direct edits, this entry is refreshed from the rule style after every write to
        /// backgroundPositionX or backgroundPositionY.
        /// </summary>
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Background")]
        [DisplayName("background-position")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("bottom,center,left,right,top,inherit")]
        public string backgroundPosition
        {
            get{return GetPropertyValue("backgroundPosition");}
            set{SetPropertyValue("backgroundPosition",value);}
        }

        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Background")]
        [DisplayName("background-repeat")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("no-repeat,repeat,repeat-x,repeat-y,inherit")]
        public string backgroundRepeat
        {
            get{return GetPropertyValue("backgroundRepeat");}
            set{SetPropertyValue("backgroundRepeat",value);}
        }

        /// <summary>
        /// Hidden helper routed through HelpProperties. Reads come from the rule style's
        /// backgroundPositionX. A write updates the rule style, then backgroundPosition is read
        /// back from the rule style and stored through the normal path, so the event names
        /// backgroundPosition.
        /// </summary>
        [Browsable(false)]
        [DefaultValue("")]
        public string backgroundPositionX
        {
            get { return GetPropertyValue("backgroundPositionX"); }
            set { SetPropertyValue("backgroundPositionX", value); }
        }

        /// <summary>
        /// Same helper path as backgroundPositionX, also refreshing backgroundPosition.
        /// </summary>
        [Browsable(false)]
        [DefaultValue("")]
        public string backgroundPositionY
        {
            get { return GetPropertyValue("backgroundPositionY"); }
            set { SetPropertyValue("backgroundPositionY", value); }
        }
        #endregion

        #region Border

        /// <summary>
        /// Shorthand kept as one text value. Writing it does not update the per-side entries such
        /// as borderTop in Properties.
        /// </summary>
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Border")]
        [DisplayName("border")]
        [DefaultValue("")]
        public string border
        {
            get { return GetPropertyValue("border"); }
            set { SetPropertyValue("border", value); }
        }


        /// <summary>
        /// Plain text, because CSS border-style may list up to four styles, one per side.
        /// </summary>
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Border")]
        [DisplayName("border-style")]
        [DefaultValue("")]
        public string borderStyle
        {
            get { return GetPropertyValue("borderStyle"); }
            set { SetPropertyValue("borderStyle", value); }
        }
    
        /// <summary>
        /// Plain text rather than Color, because CSS border-color may list up to four colors, which
        /// a single Color cannot hold.
        /// </summary>
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Border")]
        [DisplayName("border-color")]
        [DefaultValue("")]
        public string borderColor
        {
            get { return GetPropertyValue("borderColor"); }
            set { SetPropertyValue("borderColor", value); }
        }

        /// <summary>
        /// Plain text; it may hold up to four widths or keywords.
        /// </summary>
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Border")]
        [DisplayName("border-width")]
        [DefaultValue("")]
        public string borderWidth
        {
            get { return GetPropertyValue("borderWidth"); }
            set { SetPropertyValue("borderWidth", value); }
        }

        /// <summary>
        /// Per-side shorthand. borderTopColor, borderTopStyle and borderTopWidth are separate keys
        /// and are not changed in Properties by this write.
        /// </summary>
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Border")]
        [DisplayName("border-top")]
        [DefaultValue("")]
        public string borderTop
        {
            get { return GetPropertyValue("borderTop"); }
            set { SetPropertyValue("borderTop", value); }
        }


        /// <summary>
        /// Per-side color that uses the same Color conversion as color: Color.Empty clears the
        /// entry, and unparsable stored text reads as Color.Empty.
        /// </summary>
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Border")]
        [DisplayName("border-top-color")]
        [DefaultValue(typeof(System.Drawing.Color),"")]
        public System.Drawing.Color borderTopColor
        {
            get
            {
                string res = GetPropertyValue("borderTopColor");
                return ToColor(res);
            }
            set
            {
                string res = (value.IsEmpty) ? string.Empty : System.Drawing.ColorTranslator.ToHtml(value);
                SetPropertyValue("borderTopColor", res);
            }
        }

        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Border")]
        [DisplayName("border-top-style")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("dashed,dotted,double,groove,inset,none,outset,ridge,solid,inherit")]
        public string borderTopStyle
        {
            get{return GetPropertyValue("borderTopStyle");}
            set{SetPropertyValue("borderTopStyle",value);}
        }

        /// <summary>
        /// Width keywords and lengths are both accepted as text.
        /// </summary>
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Border")]
        [DisplayName("border-top-width")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("thin,medium,thick,inherit")]
        public string borderTopWidth
        {
            get{return GetPropertyValue("borderTopWidth");}
            set{SetPropertyValue("borderTopWidth",value);}
        }

        /// <summary>
        /// Per-side shorthand stored as one text value, like borderTop.
        /// </summary>
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Border")]
        [DisplayName("border-right")]
        [DefaultValue("")]
        public string borderRight
        {
            get { return GetPropertyValue("borderRight"); }
            set { SetPropertyValue("borderRight", value); }
        }


        /// <summary>
        /// Same Color conversion as borderTopColor.
        /// </summary>
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Border")]
        [DisplayName("border-right-color")]
        [DefaultValue(typeof(System.Drawing.Color),"")]
        public System.Drawing.Color borderRightColor
        {
            get
            {
                string res = GetPropertyValue("borderRightColor");
                return ToColor(res);
            }
            set
            {
                string res = (value.IsEmpty) ? string.Empty : System.Drawing.ColorTranslator.ToHtml(value);
                SetPropertyValue("borderRightColor", res);
            }
        }

        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Border")]
        [DisplayName("border-right-style")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("dashed,dotted,double,groove,inset,none,outset,ridge,solid,inherit")]
        public string borderRightStyle
        {
            get {return GetPropertyValue("borderRightStyle"); }
            set {SetPropertyValue("borderRightStyle",value); }
        }

        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Border")]
        [DisplayName("border-right-width")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("thin,medium,thick,inherit")]
        public string borderRightWidth
        {
            get{return GetPropertyValue("borderRightWidth");}
            set{SetPropertyValue("borderRightWidth",value);}
        }

        /// <summary>
        /// Per-side shorthand stored as one text value, like borderTop.
        /// </summary>
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Border")]
        [DisplayName("border-bottom")]
        [DefaultValue("")]
        public string borderBottom
        {
            get { return GetPropertyValue("borderBottom"); }
            set { SetPropertyValue("borderBottom", value); }
        }


        /// <summary>
        /// Same Color conversion as borderTopColor.
        /// </summary>
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Border")]
        [DisplayName("border-bottom-color")]
        [DefaultValue(typeof(System.Drawing.Color),"")]
        public System.Drawing.Color borderBottomColor
        {
            get
            {
                string res = GetPropertyValue("borderBottomColor");
                return ToColor(res);
            }
            set
            {
                string res = (value.IsEmpty) ? string.Empty : System.Drawing.ColorTranslator.ToHtml(value);
                SetPropertyValue("borderBottomColor", res);
            }
        }

        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Border")]
        [DisplayName("border-bottom-style")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("dashed,dotted,double,groove,inset,none,outset,ridge,solid,inherit")]
        public string borderBottomStyle {
            get {return GetPropertyValue("borderBottomStyle"); }
            set {SetPropertyValue("borderBottomStyle",value); }
        }

        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Border")]
        [DisplayName("border-bottom-width")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("thin,medium,thick,inherit")]
        public string borderBottomWidth
        {
            get{return GetPropertyValue("borderBottomWidth");}
            set{SetPropertyValue("borderBottomWidth",value);}
        }

        /// <summary>
        /// Per-side shorthand stored as one text value, like borderTop.
        /// </summary>
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Border")]
        [DisplayName("border-left")]
        [DefaultValue("")]
        public string borderLeft
        {
            get { return GetPropertyValue("borderLeft"); }
            set { SetPropertyValue("borderLeft", value); }
        }


        /// <summary>
        /// Same Color conversion as borderTopColor.
        /// </summary>
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Border")]
        [DisplayName("border-left-color")]
        [DefaultValue(typeof(System.Drawing.Color),"")]
        public System.Drawing.Color borderLeftColor
        {
            get
            {
                string res = GetPropertyValue("borderLeftColor");
                return ToColor(res);
            }
            set
            {
                string res = (value.IsEmpty) ? string.Empty : System.Drawing.ColorTranslator.ToHtml(value);
                SetPropertyValue("borderLeftColor", res);
            }
        }

        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Border")]
        [DisplayName("border-left-style")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("dashed,dotted,double,groove,inset,none,outset,ridge,solid,inherit")]
        public string borderLeftStyle
        {
            get {return GetPropertyValue("borderLeftStyle"); }
            set {SetPropertyValue("borderLeftStyle",value); }
        }

        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Border")]
        [DisplayName("border-left-width")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("thin,medium,thick,inherit")]
        public string borderLeftWidth
        {
            get{return GetPropertyValue("borderLeftWidth");}
            set{SetPropertyValue("borderLeftWidth",value);}
        }
        #endregion

        #region Box

        /// <summary>
        /// Shorthand stored as one text, for example "20px 0px". The marginTop and other per-side
        /// entries are not derived from it.
        /// </summary>
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Box")]
        [DisplayName("margin")]
        [DefaultValue("")]
        public string margin
        {
            get { return GetPropertyValue("margin"); }
            set { SetPropertyValue("margin", value); }
        }

        /// <summary>
        /// inherit is the only keyword listed. inherit also gets special handling in
        /// SetPropertyValue: if the rule style throws on it, the write still counts as accepted.
        /// </summary>
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Box")]
        [DisplayName("margin-top")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("inherit")]
        public string marginTop
        {
            get{return GetPropertyValue("marginTop");}
            set{SetPropertyValue("marginTop",value);}
        }

        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Box")]
        [DisplayName("margin-right")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("inherit")]
        public string marginRight
        {
            get{return GetPropertyValue("marginRight");}
            set{SetPropertyValue("marginRight",value);}
        }

        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Box")]
        [DisplayName("margin-bottom")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("inherit")]
        public string marginBottom
        {
            get{return GetPropertyValue("marginBottom");}
            set{ SetPropertyValue("marginBottom",value);}
        }

        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Box")]
        [DisplayName("margin-left")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("inherit")]
        public string marginLeft
        {
            get {return GetPropertyValue("marginLeft"); }
            set {SetPropertyValue("marginLeft",value); }
        }


        /// <summary>
        /// Shorthand stored as one text, like margin.
        /// </summary>
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Box")]
        [DisplayName("padding")]
        [DefaultValue("")]
        public string padding
        {
            get { return GetPropertyValue("padding"); }
            set { SetPropertyValue("padding", value); }
        }

        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Box")]
        [DisplayName("padding-top")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("inherit")]
        public string paddingTop
        {
            get{return GetPropertyValue("paddingTop");}
            set{SetPropertyValue("paddingTop",value);}
        }

        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Box")]
        [DisplayName("padding-right")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("inherit")]
        public string paddingRight
        {
            get{return GetPropertyValue("paddingRight");}
            set{SetPropertyValue("paddingRight",value);}
        }

        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Box")]
        [DisplayName("padding-bottom")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("inherit")]
        public string paddingBottom
        {
            get{return GetPropertyValue("paddingBottom");}
            set{SetPropertyValue("paddingBottom",value);}
        }

        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Box")]
        [DisplayName("padding-left")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("inherit")]
        public string paddingLeft
        {
            get{return GetPropertyValue("paddingLeft");}
            set{SetPropertyValue("paddingLeft",value);}
        }
        #endregion

        #region Position

        /// <summary>
        /// Lengths, percentages and the listed keywords are all plain strings here.
        /// </summary>
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Position")]
        [DisplayName("height")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("auto,inherit")]
        public string height
        {
            get{return GetPropertyValue("height");}
            set{SetPropertyValue("height",value);}
        }

        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Position")]
        [DisplayName("left")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("auto,inherit")]
        public string left
        {
            get {return GetPropertyValue("left"); }
            set {SetPropertyValue("left",value); }
        }

        /// <summary>
        /// Keyword-only property. An unknown word reaches the rule style, and the edit is kept only
        /// if the rule style accepts it.
        /// </summary>
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Position")]
        [DisplayName("position")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("absolute,fixed,relative,static,inherit")]
        public string position
        {
            get {return GetPropertyValue("position"); }
            set {SetPropertyValue("position",value); }
        }

        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Position")]
        [DisplayName("top")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("auto,inherit")]
        public string top
        {
            get {return GetPropertyValue("top"); }
            set {SetPropertyValue("top",value); }
        }

        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Position")]
        [DisplayName("width")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("auto,inherit")]
        public string width
        {
            get{return GetPropertyValue("width");}
            set{SetPropertyValue("width",value);}
        }

        /// <summary>
        /// Stored as text like every other value, so a stacking level of 10 is written to the rule
        /// style as the string "10".
        /// </summary>
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Position")]
        [DisplayName("z-index")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("inherit")]
        public string zIndex
        {
            get {return GetPropertyValue("zIndex"); }
            set {SetPropertyValue("zIndex",value); }
        }
        #endregion

        #region Layout

        /// <summary>
        /// Keyword property, stored and written as text.
        /// </summary>
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Layout")]
        [DisplayName("clear")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("both,left,none,right,inherit")]
        public string clear
        {
            get{return GetPropertyValue("clear");}
            set{SetPropertyValue("clear",value);}
        }

        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Layout")]
        [DisplayName("clip")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("inherit")]
        public string clip
        {
            get{return GetPropertyValue("clip");}
            set{SetPropertyValue("clip",value);}
        }

        /// <summary>
        /// The keyword list offers the cursor names; any other text still goes to the rule style as
        /// entered.
        /// </summary>
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Layout")]
        [DisplayName("cursor")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("auto,crosshair,default,e-resize,help,move,n-resize,ne-resize,nw-resize,pointer,progress,s-resize,se-resize,sw-resize,text,w-resize,wait,inherit")]
        public string cursor
        {
            get {return GetPropertyValue("cursor"); }
            set {SetPropertyValue("cursor",value); }
        }

        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Layout")]
        [DisplayName("display")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("block,inline,inline-block,list-item,none,run-in,inherit")]
        public string display
        {
            get {return GetPropertyValue("display"); }
            set {SetPropertyValue("display",value); }
        }

        /// <summary>
        /// The .NET name is styleFloat because Relations maps it to the CSS name float. Parsing
        /// "float:left" stores left under styleFloat.
        /// </summary>
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Layout")]
        [DisplayName("float")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("left,none,right,inherit")]
        public string styleFloat
        {
            get {return GetPropertyValue("styleFloat"); }
            set {SetPropertyValue("styleFloat", value); }
        }

        /// <summary>
        /// Keyword property, stored and written as text.
        /// </summary>
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Layout")]
        [DisplayName("overflow")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("auto,hidden,scroll,visible,inherit")]
        public string overflow
        {
            get { return GetPropertyValue("overflow"); }
            set { SetPropertyValue("overflow", value); }
        }

        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("Layout")]
        [DisplayName("visibility")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("hidden,visible,inherit")]
        public string visibility
        {
            get {return GetPropertyValue("visibility"); }
            set {SetPropertyValue("visibility",value); }
        }

        #endregion

        #region List

        /// <summary>
        /// Shorthand stored as one text value; listStyleType and the other longhands are kept as
        /// separate entries.
        /// </summary>
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("List")]
        [DisplayName("list-style")]
        [DefaultValue("")]
        public string listStyle
        {
            get { return GetPropertyValue("listStyle"); }
            set { SetPropertyValue("listStyle", value); }
        }

        /// <summary>
        /// Uses the same ImageUrlEditor as backgroundImage, and the value is stored as text.
        /// </summary>
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("List")]
        [DisplayName("list-style-image")]
        [DefaultValue("")]
        [Editor(typeof(ImageUrlEditor),typeof(System.Drawing.Design.UITypeEditor))]
        public string listStyleImage
        {
            get { return GetPropertyValue("listStyleImage"); }
            set { SetPropertyValue("listStyleImage", value); }
        }

        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("List")]
        [DisplayName("list-style-position")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("inside,outside,inherit")]
        public string listStylePosition
        {
            get {return GetPropertyValue("listStylePosition"); }
            set {SetPropertyValue("listStylePosition",value); }
        }

        /// <summary>
        /// Keyword property; the list covers the marker types offered to the editor.
        /// </summary>
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Category("List")]
        [DisplayName("list-style-type")]
        [DefaultValue("")]
        [Editor(typeof(CssPropertiesUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [CssPropertiesValuesArgs("disc,circle,square,decimal,lower-roman,upper-roman,lower-alpha,upper-alpha,none,inherit")]
        public string listStyleType
        {
            get{return GetPropertyValue("listStyleType");}
            set{SetPropertyValue("listStyleType",value);}
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Looks up propName among the rule style's properties through TypeDescriptor, matching
        /// case exactly, and returns that property's current value. Returns null when no property
        /// of that name exists.
        /// </summary>
        internal object GetValueFromRuleStyle(string propName)
        {
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(RuleStyle);
            PropertyDescriptor prop = props.Find(propName, false);
            if (prop == null)
            {
                return null;
            }

            return prop.GetValue(RuleStyle);
        }

        #endregion

        #region Internal Methods
        /// <summary>
        /// Gets the propValue from the properties by the propName.
        /// </summary>
        /// <param name="propName">The name of the property. e.g: "fontSize"</param>
        /// <returns>Returns the value of the property. e.g: "10px"</returns>
        internal string GetPropertyValue(string propName)
        {
            // Null from GetObjectPropertyValue means not set and becomes an empty string, matching
            // the empty DefaultValue on the string properties. Any other value becomes its
            // ToString text.
            object propVal = GetObjectPropertyValue(propName);
            if (propVal == null)
            {
                return string.Empty;
            }
            return propVal.ToString();
        }

        /// <summary>
        /// An empty value, or one that ColorTranslator cannot parse such as inherit or an rgb
        /// function, gives Color.Empty.
        /// </summary>
        private static System.Drawing.Color ToColor(string res)
        {
            try
            {
                // Example: "#102030" gives a color with red 16, green 32 and blue 48.
                return (string.IsNullOrEmpty(res)) ? System.Drawing.Color.Empty : System.Drawing.ColorTranslator.FromHtml(res);
            }
            catch
            {
                return System.Drawing.Color.Empty;
            }
        }

        /// <summary>
        /// Gets the property value as an object.
        /// </summary>
        internal object GetObjectPropertyValue(string propName)
        {
            // ParseCssText marks the properties as parsed before it parses.
            if (!_isInitialized && RuleStyle != null)
            {
                // Without a RuleStyle the text stays unparsed. Since SetPropertyValue also refuses
                // to store anything then, lookups below find nothing.
                ParseCssText(OriCssText, CSSChangedInvoker.None);
            }
            // Lookup order matters. A value stored in Properties wins. A HelpProperties name,
            // which is never stored, is read from the live rule style. Any other name gives null.
            if (Properties.Contains(propName))
            {
                return Properties[propName];
            }
            if (HelpProperties.Contains(propName))
            {
                return GetValueFromRuleStyle(propName);
            }
            return null;
        }

        /// <summary>
        /// Writes one value straight to the rule style and returns whether the write counts as
        /// done. It does not touch Properties, raise PropertyChanged or compare with the old value.
        /// Unlike SetPropertyValue, it matches propName case-sensitively.
        /// </summary>
        internal bool SetValue2RuleStyle(string propName, object value)
        {
            if (RuleStyle == null)
            {
                return false;
            }

            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(RuleStyle);
            PropertyDescriptor prop = props.Find(propName, false);
            if (prop == null)
            {
                return false;
            }

            // Null becomes an empty string, the value used throughout this class to clear a
            // property.
            if (value == null)
                value = string.Empty;

            try
            {
                prop.SetValue(RuleStyle, value);
            }
            catch
            {
                // On failure, inherit still returns true and leaves the rule style as it was. A
                // string containing !important is retried with the marker removed and trimmed, so
                // "red !important" becomes "red". Any other failure returns false.
                if (!value.Equals("inherit"))
                {
                    try
                    {
                        if (value is string && ((string)value).Contains("!important"))
                        {
                            try
                            {
                                prop.SetValue(RuleStyle, ((string)value).Replace("!important", "").Trim());
                            }
                            catch
                            {
                                if (!value.Equals("inherit"))
                                    return false;
                            }
                        }
                        else
                            return false;
                    }
                    catch
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Only acts on names already present in the parsed properties, and passes the same name
        /// on to SetPropertyValue.
        /// </summary>
        internal void SetStylePropertyValue(string propName, string value, CSSChangedInvoker invoker)
        {
            if (!Properties.Contains(propName))
            {
                // A name not already in Properties is ignored, so this call can change or clear an
                // existing value but never add a new one.
                return;
            }

            SetPropertyValue(propName, value, invoker);
        }

        internal void SetPropertyValue(string propName, object value)
        {
            // Property-grid setters come here. The PropertyWindow invoker means every accepted
            // edit raises PropertyChanged, and the success result is discarded.
            SetPropertyValue(propName, value, CSSChangedInvoker.PropertyWindow);
        }

        internal bool SetPropertyValue(string propName, object value, CSSChangedInvoker invoker)
        {
            // Raises the event immediately.
            return SetPropertyValue(propName, value, invoker, true);
        }

        /// <summary>
        /// Core write path, in this order: compare with the current value, write to the rule style,
        /// then update Properties and raise the event. Returns false when nothing changed, when
        /// RuleStyle is null, when the rule style has no matching property, or when the write is
        /// refused. Otherwise returns true, including for a tolerated inherit. Passing false for
        /// shouldRaiseEventRightNow applies the change without raising PropertyChanged.
        /// </summary>
        internal bool SetPropertyValue(string propName, object value, CSSChangedInvoker invoker, bool shouldRaiseEventRightNow)
        {
            // Reading the old value can trigger the lazy parse. Example: if fontSize is stored as
            // "10px" and the new value is "10px", the call returns false at once, with no
            // rule-style write and no event.
            object val = GetObjectPropertyValue(propName);
            if ((val == null && value == null) || (val != null && val.Equals(value)))
            {
                return false;
            }

            if (RuleStyle == null)
            {
                return false;
            }

            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(RuleStyle);
            // Unlike the other lookups here, this one ignores case, so a name such as
            // textTransForm matches a rule-style property spelled textTransform.
            PropertyDescriptor prop = props.Find(propName, true);
            if (prop == null)
            {
                return false;
            }

            // Null becomes an empty string, which is the clearing value used by the Properties
            // step below.
            if (value == null)
                value = string.Empty;

            try
            {
                prop.SetValue(RuleStyle, value);
            }
            catch
            {
                // Same fallback as SetValue2RuleStyle: inherit is accepted even when refused,
                // !important is stripped and retried, and any other failure returns false before
                // Properties is touched.
                if (!value.Equals("inherit"))
                {
                    try
                    {
                        if (value is string && ((string)value).Contains("!important"))
                        {
                            try
                            {
                                prop.SetValue(RuleStyle, ((string)value).Replace("!important", "").Trim());
                            }
                            catch
                            {
                                if (!value.Equals("inherit"))
                                    return false;
                            }
                        }
                        else
                            return false;
                    }
                    catch
                    {
                        return false;
                    }
                }
            }

            // Helper names are handled by the else branch and never enter Properties. For other
            // names: an empty value for a stored key removes it (Remove), a new value for a stored
            // key replaces it (Replace), and an absent key is added (Add).
            PropertyChangeAction action = PropertyChangeAction.Add;
            if (!HelpProperties.Contains(propName))
            {
                if (Properties.Contains(propName))
                {
                    if (value.Equals(string.Empty))
                    {
                        Properties.Remove(propName);
                        action = PropertyChangeAction.Remove;
                    }
                    else
                    {
                        Properties[propName] = value;
                        action = PropertyChangeAction.Replace;
                    }
                }
                else
                {
                    Properties.Add(propName, value);
                }

                // val was read before the write, so the event carries the value that was just
                // replaced, or null for an added property.
                if (invoker != CSSChangedInvoker.None)
                {
                    if (shouldRaiseEventRightNow)
                    {
                        OnPropertyChanged(invoker, action, propName, value, val);
                    }
                }
            }
            else
            {
                // After the helper value is written, the shorthand it belongs to is read back from
                // the rule style and passed through this method. Its Properties entry and event
                // then reflect the combined result. The recursion stops there because shorthand
                // names are not HelpProperties keys.
                string relPropName = (string)HelpProperties[propName];
                SetPropertyValue(relPropName, GetValueFromRuleStyle(relPropName), invoker);
            }
            return true;
        }

        /// <summary>
        /// Parse the cssText into all the properties it contained.
        /// </summary>
        /// <param name="cssText">The cssText used to parse.</param>
        internal void ParseCssText(string cssText, CSSChangedInvoker invoker)
        {
            // Set before anything else, so the SetPropertyValue calls below, which read old values
            // through GetObjectPropertyValue, do not start a nested parse.
            _isInitialized = true;
            // The rule style receives the whole text first. The per-property SetPropertyValue
            // calls below then compare against the old Properties values and write individual
            // values again.
            string preCssText = RuleStyle.cssText;
            RuleStyle.cssText = cssText;
            // For an edit with a non-None invoker, if the rule style's cssText reads the same
            // after assignment as before, the method returns and leaves Properties and events
            // untouched. A parse with CSSChangedInvoker.None always continues.
            if (invoker != CSSChangedInvoker.None)
            {
                if ((preCssText == null && RuleStyle.cssText == null) || (preCssText != null && preCssText.Equals(RuleStyle.cssText)))
                {
                    return;
                }
            }

            // Declarations are split on semicolons, and empty pieces are dropped. Example:
            // "font-size:10px; margin: 20px 0px;" gives "font-size:10px" and " margin: 20px 0px".
            string[] propertyItems = cssText.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            // The cloned collection has two uses. First, raw-keyed entries for unknown CSS names
            // are dropped from Properties so they can be re-added from the new text, while known
            // entries stay so their old values can be compared and events raised. Later, it tracks
            // which known properties the new text did not mention.
            KeyCollection oldCssProperties = Properties.Clone();
            foreach (string cp in oldCssProperties.Keys)
            {
                if (!Relations.Contains(cp))
                {
                    Properties.Remove(cp);
                }
            }

            foreach (string p in propertyItems)
            {
                // Splits at the first colon only, so any later colons stay in the value, and skips
                // pieces without a colon. Keys are trimmed and lowercased; values are only
                // trimmed. Example: " Margin : 20px 0px" gives key "margin" and value "20px 0px".
                int keyValueIndex = p.IndexOf(':');
                if (keyValueIndex != -1)
                {
                    string key = p.Substring(0, keyValueIndex).Trim(new char[] { '\r', '\n', '\t', ' ' }).ToLower();
                    string value = p.Substring(keyValueIndex + 1).Trim(new char[] { '\r', '\n', '\t', ' ' });
                    if (!key.Equals(string.Empty))
                    {
                        // A CSS name missing from Relations is stored under its lowercase name
                        // with the raw value, with no rule-style write and no event.
                        if (!Relations.ContainsValue(key))
                        {
                            Properties.Add(key, value);
                        }
                        else
                        {
                            // A known name goes through SetPropertyValue under its camelCase key,
                            // so font-size becomes fontSize and a change raises Add or Replace for
                            // the given invoker. Removing the name from the snapshot marks it as
                            // still present. A name repeated in the text is set again, so the last
                            // value wins.
                            string currPropName = ((string)Relations.GetKeyByValue(key));
                            SetPropertyValue(currPropName, value, invoker);

                            if (oldCssProperties.Contains(currPropName))
                            {
                                oldCssProperties.Remove(currPropName);
                            }
                        }
                    }
                }
            }

            // Known properties still left in the snapshot were in the old text but not in the new
            // one. Each is cleared with an empty value, which removes it from Properties and, for
            // a non-None invoker, raises a Remove event when the write succeeds. Example: old
            // "color:red;margin:0" and new "color:red" leaves color unchanged and clears margin.
            foreach (string p in oldCssProperties.Keys)
            {
                if (Relations.Contains(p))
                {
                    SetPropertyValue(p, string.Empty, invoker);
                }
            }
        }

        /// <summary>
        /// Builds the event args from this rule's Selector and LineNum plus the change details, and
        /// does nothing when there are no subscribers. Handlers run synchronously inside
        /// SetPropertyValue, after Properties has been updated.
        /// </summary>
        protected virtual void OnPropertyChanged(CSSChangedInvoker invoker, PropertyChangeAction action, string propName, object propValue, object oldValue)
        {
            if (PropertyChanged != null)
            {
                CSSPropertyChangedEventArgs e = new CSSPropertyChangedEventArgs(Selector, LineNum, invoker, action, propName, propValue, oldValue);
                PropertyChanged(this, e);
            }
        }

        /// <summary>
        /// Variant without property details: the args carry only the selector, line number and
        /// invoker.
        /// </summary>
        protected virtual void OnPropertyChanged(CSSChangedInvoker invoker)
        {
            if (PropertyChanged != null)
            {
                CSSPropertyChangedEventArgs e = new CSSPropertyChangedEventArgs(Selector, LineNum, invoker);
                PropertyChanged(this, e);
            }
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Builds a new instance from the same selector, line number, real selector, rule style and
        /// original text. It then takes this object's Properties and StyleProperties collections
        /// and its parsed flag. Reading StyleProperties here can run the lazy parse on this object.
        /// The new instance starts with no PropertyChanged handlers.
        /// </summary>
        public virtual CSSProperties Clone()
        {
            CSSProperties clonedProp = new CSSProperties(Selector, LineNum, RealSelector, RuleStyle, OriCssText);
            clonedProp._properties = Properties;
            clonedProp._isInitialized = _isInitialized;
            clonedProp._styleProperties = StyleProperties;
            
            // TakeEffectProperties entries are added one at a time by index, the key from Keys[i]
            // and the value from the indexer at i.
            for (int i = 0; i < TakeEffectProperties.Count; i++)
            {
                clonedProp.TakeEffectProperties.Add(TakeEffectProperties.Keys[i], TakeEffectProperties[i]);
            }

            return clonedProp;
        }

        /// <summary>
        /// Explicit ICloneable implementation that returns the strongly typed Clone.
        /// </summary>
        object ICloneable.Clone()
        {
            return Clone();
        }
        #endregion
    }

}
