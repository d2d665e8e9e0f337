/*
 * Gives the rest of the program typed, static access to the images and text strings embedded in
 * this assembly's resources, so callers write Resources.Save or Resources.MsgNeedName instead of
 * passing key strings to a ResourceManager themselves. Every property goes through one lazily
 * built ResourceManager and the shared culture field: image properties call GetObject and cast the
 * result to System.Drawing.Bitmap, and text properties call GetString. No setup call is needed
 * before reading a property, and setting Culture first only changes which localized set later
 * lookups read from. Adding a resource means adding an entry under the same key in the embedded
 * resources as well as a property here.
 */
namespace ThemeBuilder.Properties {
    /// <summary>
    /// DebuggerNonUserCode makes the debugger step over these getters when only user code is being
    /// debugged, and GeneratedCode names StronglyTypedResourceBuilder as the producer. The class is
    /// internal, so only this assembly can reach its resources through these properties.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {
        
        /// <summary>
        /// Cached manager shared by every property. It stays null until the first read of
        /// ResourceManager fills it, and the same instance is then reused for the rest of the
        /// process.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Culture passed to every GetObject and GetString call. While it is null, the manager uses
        /// the calling thread's CurrentUICulture at the moment of each lookup, so by default two
        /// threads with different UI cultures can get different text from the same property.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// The empty constructor is never needed, because every member is static. The attribute
        /// only silences code-analysis rule CA1811 about uncalled private code.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        /// EditorBrowsable Advanced can hide this property from IntelliSense completion lists, but
        /// it stays callable. It is the way to read a key that has no typed property; for example,
        /// ResourceManager.GetString("MenuCopy", Culture) returns the same text as MenuCopy.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // ReferenceEquals tests for null without going through any overloaded equality
                // operator. Only the first call runs the body, and later calls go straight to the
                // return.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name has to match the namespace-qualified name of the embedded
                    // resources in this assembly. A mismatch does not fail here; the
                    // ResourceManager constructor does not check it, and the first GetObject or
                    // GetString call throws MissingManifestResourceException instead.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ThemeBuilder.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                // The same instance is returned on every call after the first. A setting changed
                // on it, such as IgnoreCase, therefore affects every typed property below.
                return resourceMan;
            }
        }
        
        /// <summary>
        /// The backing field is static, so a value set here applies to later lookups from every
        /// thread, not only the caller's. For example, after setting fr-FR, a lookup searches
        /// fr-FR, then fr, then the neutral resources in this assembly, and returns the first set
        /// that has the key.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                // Returns null until something assigns a value. Null here does not mean the
                // invariant culture; it means each lookup uses the current UI culture of the
                // calling thread.
                return resourceCulture;
            }
            set {
                // Nothing is validated or reloaded here. The value is only read on the next
                // property access, so images and strings already fetched keep the culture they
                // were looked up under.
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Each image property passes a key literal to GetObject, so the literal has to match the
        /// resource entry exactly. Matching is case-sensitive unless IgnoreCase is set on the
        /// manager, so "arrowdown" would not find an entry stored as "ArrowDown".
        /// </summary>
        internal static System.Drawing.Bitmap arrowdown {
            get {
                // GetObject returns null when no set in the fallback chain, including the neutral
                // one, contains this key. That holds as long as the neutral resources themselves
                // can be found.
                object obj = ResourceManager.GetObject("arrowdown", resourceCulture);
                // The direct cast lets a null result pass through as null. An entry of another
                // type, such as a string, throws InvalidCastException at this line.
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// A missing "arrowup" entry gives null rather than an exception, so the problem only shows
        /// up where the returned value is used.
        /// </summary>
        internal static System.Drawing.Bitmap arrowup {
            get {
                object obj = ResourceManager.GetObject("arrowup", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// BGImageFixed and BGImageFixed_32 are separate entries with separate key literals.
        /// Neither is derived from the other, so both must exist in the resources, and replacing
        /// one leaves its partner unchanged.
        /// </summary>
        internal static System.Drawing.Bitmap BGImageFixed {
            get {
                object obj = ResourceManager.GetObject("BGImageFixed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The "_32" suffix is part of the key literal, not a parameter. This getter only ever asks
        /// for exactly "BGImageFixed_32", and no typed property lets a caller choose another
        /// suffix.
        /// </summary>
        internal static System.Drawing.Bitmap BGImageFixed_32 {
            get {
                object obj = ResourceManager.GetObject("BGImageFixed_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// "BGImageNoRepeat" and "BGImageNoRepeat_32" are resolved independently. If one is absent
        /// from a culture-specific set, only that one falls back to the neutral resources.
        /// </summary>
        internal static System.Drawing.Bitmap BGImageNoRepeat {
            get {
                object obj = ResourceManager.GetObject("BGImageNoRepeat", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BGImageNoRepeat_32 {
            get {
                object obj = ResourceManager.GetObject("BGImageNoRepeat_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The BGImage getters come in base and _32 pairs for Fixed, NoRepeat, RepeatX, RepeatXY,
        /// RepeatY and Scroll, twelve getters in all. Adding another pair means adding both keys to
        /// the resources, or the missing one reads back as null.
        /// </summary>
        internal static System.Drawing.Bitmap BGImageRepeatX {
            get {
                object obj = ResourceManager.GetObject("BGImageRepeatX", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BGImageRepeatX_32 {
            get {
                object obj = ResourceManager.GetObject("BGImageRepeatX_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// "BGImageRepeatX" and "BGImageRepeatXY" are different whole keys. A lookup compares the
        /// entire key, so the shorter key never matches the longer entry as a prefix.
        /// </summary>
        internal static System.Drawing.Bitmap BGImageRepeatXY {
            get {
                object obj = ResourceManager.GetObject("BGImageRepeatXY", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BGImageRepeatXY_32 {
            get {
                object obj = ResourceManager.GetObject("BGImageRepeatXY_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BGImageRepeatY {
            get {
                object obj = ResourceManager.GetObject("BGImageRepeatY", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BGImageRepeatY_32 {
            get {
                object obj = ResourceManager.GetObject("BGImageRepeatY_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BGImageScroll {
            get {
                object obj = ResourceManager.GetObject("BGImageScroll", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BGImageScroll_32 {
            get {
                object obj = ResourceManager.GetObject("BGImageScroll_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Blink {
            get {
                object obj = ResourceManager.GetObject("Blink", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The text-formatting images (Bold, Italic, Underline, Overline, LineThrough) go through
        /// the same Culture as the strings. A culture-specific resources set could supply its own
        /// Bold image, while keys it lacks fall back to the neutral set one by one.
        /// </summary>
        internal static System.Drawing.Bitmap Bold {
            get {
                object obj = ResourceManager.GetObject("Bold", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Border, BorderStyle and BorderWidth are three independent keys. A missing BorderStyle
        /// entry returns null for that property without affecting the other two.
        /// </summary>
        internal static System.Drawing.Bitmap Border {
            get {
                object obj = ResourceManager.GetObject("Border", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BorderStyle {
            get {
                object obj = ResourceManager.GetObject("BorderStyle", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BorderWidth {
            get {
                object obj = ResourceManager.GetObject("BorderWidth", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Capitalize {
            get {
                object obj = ResourceManager.GetObject("Capitalize", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap CenterAlign {
            get {
                object obj = ResourceManager.GetObject("CenterAlign", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The "Clear" image and the "LayoutClear" image further down use different keys, so they
        /// can hold different pictures even though the names overlap.
        /// </summary>
        internal static System.Drawing.Bitmap Clear {
            get {
                object obj = ResourceManager.GetObject("Clear", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// "Close" and "Close_32" are looked up separately, and so are the TabsCloseAll and
        /// TabsCloseUnfocused images. None of these reads the others.
        /// </summary>
        internal static System.Drawing.Bitmap Close {
            get {
                object obj = ResourceManager.GetObject("Close", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Close_32 {
            get {
                object obj = ResourceManager.GetObject("Close_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// This is the first text resource. GetString returns the text for the key in the chosen
        /// culture and null when no set in the fallback chain has the key. It throws
        /// InvalidOperationException if the stored entry is not a string, so a key that holds an
        /// image cannot be read this way.
        /// </summary>
        internal static string CollapseAll {
            get {
                return ResourceManager.GetString("CollapseAll", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is spelled in lowercase with an underscore, exactly as the literal shows. A
        /// property and its key may follow any naming style as long as the literal matches the
        /// entry.
        /// </summary>
        internal static System.Drawing.Bitmap colorpicker_button {
            get {
                object obj = ResourceManager.GetObject("colorpicker_button", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Unlike the image getters, no cast is needed, because GetString already returns string.
        /// </summary>
        internal static string ControlPaneTitle {
            get {
                return ResourceManager.GetString("ControlPaneTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// Images and strings share one key space in the resources, so "Copy" here and "MenuCopy"
        /// below must stay distinct keys. Reading "Copy" through GetString would throw, because
        /// that entry is not a string.
        /// </summary>
        internal static System.Drawing.Bitmap Copy {
            get {
                object obj = ResourceManager.GetObject("Copy", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The key is "CSSProperties" with all-capital CSS. Under the default case-sensitive
        /// lookup, "CssProperties" would return null.
        /// </summary>
        internal static string CSSProperties {
            get {
                return ResourceManager.GetString("CSSProperties", resourceCulture);
            }
        }
        
        /// <summary>
        /// CustomMargin and CustomPadding are separate image keys from the Margin and Padding
        /// images later in the class.
        /// </summary>
        internal static System.Drawing.Bitmap CustomMargin {
            get {
                object obj = ResourceManager.GetObject("CustomMargin", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap CustomPadding {
            get {
                object obj = ResourceManager.GetObject("CustomPadding", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// This title and IncludedVisualStyleTitle are two separate strings, so localizing one does
        /// not change the other.
        /// </summary>
        internal static string CustomVisualStyleTitle {
            get {
                return ResourceManager.GetString("CustomVisualStyleTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// The "Cut" image and the "MenuCut" text are separate entries. They can be updated
        /// independently, and each must exist for its property to be non-null.
        /// </summary>
        internal static System.Drawing.Bitmap Cut {
            get {
                object obj = ResourceManager.GetObject("Cut", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Display {
            get {
                object obj = ResourceManager.GetObject("Display", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// "DOMInspect" and "DOMInspect_32" form another base and _32 pair with no shared lookup
        /// between them.
        /// </summary>
        internal static System.Drawing.Bitmap DOMInspect {
            get {
                object obj = ResourceManager.GetObject("DOMInspect", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DOMInspect_32 {
            get {
                object obj = ResourceManager.GetObject("DOMInspect_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The returned text is used exactly as stored. GetString performs no formatting, so
        /// substituting values into any string here is up to the code that reads it.
        /// </summary>
        internal static string DragHere {
            get {
                return ResourceManager.GetString("DragHere", resourceCulture);
            }
        }
        
        /// <summary>
        /// ExpandAll and CollapseAll are separate strings from the MenuExpand and MenuCollapse
        /// strings further down, so each can be localized on its own.
        /// </summary>
        internal static string ExpandAll {
            get {
                return ResourceManager.GetString("ExpandAll", resourceCulture);
            }
        }
        
        /// <summary>
        /// The export, import, new and open images each come as a hover and a normal entry, eight
        /// getters in all. Each state is its own key, with nothing computed from the other.
        /// </summary>
        internal static System.Drawing.Bitmap export_vs_hover {
            get {
                object obj = ResourceManager.GetObject("export_vs_hover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap export_vs_normal {
            get {
                object obj = ResourceManager.GetObject("export_vs_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Find {
            get {
                object obj = ResourceManager.GetObject("Find", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Float {
            get {
                object obj = ResourceManager.GetObject("Float", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Inside this class, the simple name FontFamily means this static property, not the
        /// System.Drawing type. Any code added here that needs the type must qualify it fully, as
        /// the Bitmap return types already are.
        /// </summary>
        internal static System.Drawing.Bitmap FontFamily {
            get {
                object obj = ResourceManager.GetObject("FontFamily", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap foxy_start_page_icon {
            get {
                object obj = ResourceManager.GetObject("foxy_start_page_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// There are three header images, "headerbackground", "headerbackgroundactive" and
        /// "headerbackgroundhover", each fetched with its own lowercase key.
        /// </summary>
        internal static System.Drawing.Bitmap headerbackground {
            get {
                object obj = ResourceManager.GetObject("headerbackground", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap headerbackgroundactive {
            get {
                object obj = ResourceManager.GetObject("headerbackgroundactive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap headerbackgroundhover {
            get {
                object obj = ResourceManager.GetObject("headerbackgroundhover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Height and Width are static Bitmap properties. Code added inside this class that wants
        /// some other Height or Width must qualify it, because the simple name binds to these
        /// properties first.
        /// </summary>
        internal static System.Drawing.Bitmap Height {
            get {
                object obj = ResourceManager.GetObject("Height", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The key "help" is all lowercase. Like every literal here, it must match the resources
        /// entry character for character.
        /// </summary>
        internal static System.Drawing.Bitmap help {
            get {
                object obj = ResourceManager.GetObject("help", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// "HSL" and "HSL_32" are independent entries. A missing "HSL_32" does not make the getter
        /// fall back to "HSL"; it simply returns null.
        /// </summary>
        internal static System.Drawing.Bitmap HSL {
            get {
                object obj = ResourceManager.GetObject("HSL", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap HSL_32 {
            get {
                object obj = ResourceManager.GetObject("HSL_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// HtmlHierarchyTitle, ControlPaneTitle, VisualStylesTitle and StartTabPageTitle are
        /// separate keys. A culture-specific set may translate some of them, and the rest come from
        /// the neutral set.
        /// </summary>
        internal static string HtmlHierarchyTitle {
            get {
                return ResourceManager.GetString("HtmlHierarchyTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// Within this class, Image names this property rather than System.Drawing.Image, so the
        /// type must be written out in full here.
        /// </summary>
        internal static System.Drawing.Bitmap Image {
            get {
                object obj = ResourceManager.GetObject("Image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap import_vs_hover {
            get {
                object obj = ResourceManager.GetObject("import_vs_hover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap import_vs_normal {
            get {
                object obj = ResourceManager.GetObject("import_vs_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string IncludedVisualStyleTitle {
            get {
                return ResourceManager.GetString("IncludedVisualStyleTitle", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Indent {
            get {
                object obj = ResourceManager.GetObject("Indent", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Inherit and Inherit_32 are another pair that must both be present in the resources for
        /// both getters to return images.
        /// </summary>
        internal static System.Drawing.Bitmap Inherit {
            get {
                object obj = ResourceManager.GetObject("Inherit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Inherit_32 {
            get {
                object obj = ResourceManager.GetObject("Inherit_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Italic {
            get {
                object obj = ResourceManager.GetObject("Italic", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Justify {
            get {
                object obj = ResourceManager.GetObject("Justify", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// "LayoutClear" is a different key from "Clear", so the two images can differ.
        /// </summary>
        internal static System.Drawing.Bitmap LayoutClear {
            get {
                object obj = ResourceManager.GetObject("LayoutClear", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap LeftAlign {
            get {
                object obj = ResourceManager.GetObject("LeftAlign", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap LetterSpacing {
            get {
                object obj = ResourceManager.GetObject("LetterSpacing", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap LineHeight {
            get {
                object obj = ResourceManager.GetObject("LineHeight", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap LineThrough {
            get {
                object obj = ResourceManager.GetObject("LineThrough", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Lowercase {
            get {
                object obj = ResourceManager.GetObject("Lowercase", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Margin and Padding here return Bitmaps. Within this class, those simple names hide any
        /// type of the same name, such as System.Windows.Forms.Padding, which would then need full
        /// qualification.
        /// </summary>
        internal static System.Drawing.Bitmap Margin {
            get {
                object obj = ResourceManager.GetObject("Margin", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The Menu strings run from MenuCollapse to MenuViewInFoxy, fourteen getters. Each one
        /// reads its own key, so a culture-specific set can translate any subset of them.
        /// </summary>
        internal static string MenuCollapse {
            get {
                return ResourceManager.GetString("MenuCollapse", resourceCulture);
            }
        }
        
        internal static string MenuCopy {
            get {
                return ResourceManager.GetString("MenuCopy", resourceCulture);
            }
        }
        
        internal static string MenuCopyToCustom {
            get {
                return ResourceManager.GetString("MenuCopyToCustom", resourceCulture);
            }
        }
        
        internal static string MenuCut {
            get {
                return ResourceManager.GetString("MenuCut", resourceCulture);
            }
        }
        
        internal static string MenuDelete {
            get {
                return ResourceManager.GetString("MenuDelete", resourceCulture);
            }
        }
        
        internal static string MenuEdit {
            get {
                return ResourceManager.GetString("MenuEdit", resourceCulture);
            }
        }
        
        internal static string MenuExpand {
            get {
                return ResourceManager.GetString("MenuExpand", resourceCulture);
            }
        }
        
        internal static string MenuOpenFileLocation {
            get {
                return ResourceManager.GetString("MenuOpenFileLocation", resourceCulture);
            }
        }
        
        /// <summary>
        /// The property name and the key literal are maintained separately. Renaming the property
        /// only requires updating its callers, while changing the literal requires renaming the
        /// resources entry to match, or the getter returns null.
        /// </summary>
        internal static string MenuOpenFoldLocation {
            get {
                return ResourceManager.GetString("MenuOpenFoldLocation", resourceCulture);
            }
        }
        
        internal static string MenuPaste {
            get {
                return ResourceManager.GetString("MenuPaste", resourceCulture);
            }
        }
        
        internal static string MenuProperties {
            get {
                return ResourceManager.GetString("MenuProperties", resourceCulture);
            }
        }
        
        internal static string MenuRename {
            get {
                return ResourceManager.GetString("MenuRename", resourceCulture);
            }
        }
        
        internal static string MenuViewInBrowser {
            get {
                return ResourceManager.GetString("MenuViewInBrowser", resourceCulture);
            }
        }
        
        internal static string MenuViewInFoxy {
            get {
                return ResourceManager.GetString("MenuViewInFoxy", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Msg strings from here to MsgVisualStyleOpend read message text. GetString returns
        /// null for a key absent from every set, so whatever displays the result receives null
        /// rather than an exception.
        /// </summary>
        internal static string MsgCannotEditImage {
            get {
                return ResourceManager.GetString("MsgCannotEditImage", resourceCulture);
            }
        }
        
        internal static string MsgCannotExport {
            get {
                return ResourceManager.GetString("MsgCannotExport", resourceCulture);
            }
        }
        
        internal static string MsgCannotFindText {
            get {
                return ResourceManager.GetString("MsgCannotFindText", resourceCulture);
            }
        }
        
        internal static string MsgCannotFindVisualStyle {
            get {
                return ResourceManager.GetString("MsgCannotFindVisualStyle", resourceCulture);
            }
        }
        
        internal static string MsgCannotLoadCss {
            get {
                return ResourceManager.GetString("MsgCannotLoadCss", resourceCulture);
            }
        }
        
        internal static string MsgCannotLoadVisualStyle {
            get {
                return ResourceManager.GetString("MsgCannotLoadVisualStyle", resourceCulture);
            }
        }
        
        internal static string MsgCannotOpenFile {
            get {
                return ResourceManager.GetString("MsgCannotOpenFile", resourceCulture);
            }
        }
        
        /// <summary>
        /// MsgCannotOpenVisualStyle and MsgOpenVisualStyle are different keys. One is not a prefix
        /// match of the other, because lookups compare whole keys.
        /// </summary>
        internal static string MsgCannotOpenVisualStyle {
            get {
                return ResourceManager.GetString("MsgCannotOpenVisualStyle", resourceCulture);
            }
        }
        
        internal static string MsgCannotPaste {
            get {
                return ResourceManager.GetString("MsgCannotPaste", resourceCulture);
            }
        }
        
        internal static string MsgCannotShowProperty {
            get {
                return ResourceManager.GetString("MsgCannotShowProperty", resourceCulture);
            }
        }
        
        internal static string MsgConfigFileMissed {
            get {
                return ResourceManager.GetString("MsgConfigFileMissed", resourceCulture);
            }
        }
        
        internal static string MsgConfirmClearStyle {
            get {
                return ResourceManager.GetString("MsgConfirmClearStyle", resourceCulture);
            }
        }
        
        internal static string MsgImportVisualStyle {
            get {
                return ResourceManager.GetString("MsgImportVisualStyle", resourceCulture);
            }
        }
        
        internal static string MsgNeedName {
            get {
                return ResourceManager.GetString("MsgNeedName", resourceCulture);
            }
        }
        
        internal static string MsgNoElementFound {
            get {
                return ResourceManager.GetString("MsgNoElementFound", resourceCulture);
            }
        }
        
        internal static string MsgNoExsitingVisualStyles {
            get {
                return ResourceManager.GetString("MsgNoExsitingVisualStyles", resourceCulture);
            }
        }
        
        internal static string MsgOpenVisualStyle {
            get {
                return ResourceManager.GetString("MsgOpenVisualStyle", resourceCulture);
            }
        }
        
        internal static string MsgPlsSelectRuleStyle {
            get {
                return ResourceManager.GetString("MsgPlsSelectRuleStyle", resourceCulture);
            }
        }
        
        internal static string MsgPreviewPageNotCreated {
            get {
                return ResourceManager.GetString("MsgPreviewPageNotCreated", resourceCulture);
            }
        }
        
        internal static string MsgReplaced {
            get {
                return ResourceManager.GetString("MsgReplaced", resourceCulture);
            }
        }
        
        internal static string MsgReplaceExistImage {
            get {
                return ResourceManager.GetString("MsgReplaceExistImage", resourceCulture);
            }
        }
        
        internal static string MsgResetQTA {
            get {
                return ResourceManager.GetString("MsgResetQTA", resourceCulture);
            }
        }
        
        internal static string MsgSelectSelectorBeforeClear {
            get {
                return ResourceManager.GetString("MsgSelectSelectorBeforeClear", resourceCulture);
            }
        }
        
        /// <summary>
        /// No range check happens in this getter. The digits in the key are only characters of the
        /// literal, and the returned text is whatever the resources hold.
        /// </summary>
        internal static string MsgShoudBetween10and500 {
            get {
                return ResourceManager.GetString("MsgShoudBetween10and500", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key and the next differ only by the trailing "P". Exact matching keeps them apart,
        /// so each needs its own entry.
        /// </summary>
        internal static string MsgSpecifiedControlInValid {
            get {
                return ResourceManager.GetString("MsgSpecifiedControlInValid", resourceCulture);
            }
        }
        
        internal static string MsgSpecifiedControlInValidP {
            get {
                return ResourceManager.GetString("MsgSpecifiedControlInValidP", resourceCulture);
            }
        }
        
        internal static string MsgSureToResetPanels {
            get {
                return ResourceManager.GetString("MsgSureToResetPanels", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like the other Msg getters, this reads the text with the shared Culture. After Culture
        /// is changed, the next read returns the new language while strings already stored
        /// elsewhere keep the old one.
        /// </summary>
        internal static string MsgToSaveVisaulStyle {
            get {
                return ResourceManager.GetString("MsgToSaveVisaulStyle", resourceCulture);
            }
        }
        
        internal static string MsgUnableRename {
            get {
                return ResourceManager.GetString("MsgUnableRename", resourceCulture);
            }
        }
        
        internal static string MsgVisualStyleExist {
            get {
                return ResourceManager.GetString("MsgVisualStyleExist", resourceCulture);
            }
        }
        
        internal static string MsgVisualStyleFileExist {
            get {
                return ResourceManager.GetString("MsgVisualStyleFileExist", resourceCulture);
            }
        }
        
        internal static string MsgVisualStyleOpend {
            get {
                return ResourceManager.GetString("MsgVisualStyleOpend", resourceCulture);
            }
        }
        
        /// <summary>
        /// new_vs_hover and new_vs_normal are lowercase keys with underscores, separate from the
        /// VisualStyleNew images below.
        /// </summary>
        internal static System.Drawing.Bitmap new_vs_hover {
            get {
                object obj = ResourceManager.GetObject("new_vs_hover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap new_vs_normal {
            get {
                object obj = ResourceManager.GetObject("new_vs_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// None, Normal and Oblique are plain image keys. The names are only lookup strings, and
        /// nothing here links them to any setting.
        /// </summary>
        internal static System.Drawing.Bitmap None {
            get {
                object obj = ResourceManager.GetObject("None", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Normal {
            get {
                object obj = ResourceManager.GetObject("Normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Oblique {
            get {
                object obj = ResourceManager.GetObject("Oblique", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// "Open", "open_vs_normal" and "VisualStyleOpen" are three distinct keys. Changing one
        /// image leaves the others as they are.
        /// </summary>
        internal static System.Drawing.Bitmap Open {
            get {
                object obj = ResourceManager.GetObject("Open", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap open_vs_hover {
            get {
                object obj = ResourceManager.GetObject("open_vs_hover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap open_vs_normal {
            get {
                object obj = ResourceManager.GetObject("open_vs_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Options {
            get {
                object obj = ResourceManager.GetObject("Options", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Overflow {
            get {
                object obj = ResourceManager.GetObject("Overflow", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Overline {
            get {
                object obj = ResourceManager.GetObject("Overline", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Padding returns a Bitmap from the key "Padding", independent of the "CustomPadding"
        /// entry.
        /// </summary>
        internal static System.Drawing.Bitmap Padding {
            get {
                object obj = ResourceManager.GetObject("Padding", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Paste {
            get {
                object obj = ResourceManager.GetObject("Paste", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// "Paste" and "Paste_32" are read separately, and "MenuPaste" holds the text for the same
        /// name.
        /// </summary>
        internal static System.Drawing.Bitmap Paste_32 {
            get {
                object obj = ResourceManager.GetObject("Paste_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// "pinned" and "unpinned" are two separate images. Nothing here switches between them.
        /// </summary>
        internal static System.Drawing.Bitmap pinned {
            get {
                object obj = ResourceManager.GetObject("pinned", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Position and the four PositionBottom, PositionLeft, PositionRight and PositionTop images
        /// make five independent keys.
        /// </summary>
        internal static System.Drawing.Bitmap Position {
            get {
                object obj = ResourceManager.GetObject("Position", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PositionBottom {
            get {
                object obj = ResourceManager.GetObject("PositionBottom", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PositionLeft {
            get {
                object obj = ResourceManager.GetObject("PositionLeft", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PositionRight {
            get {
                object obj = ResourceManager.GetObject("PositionRight", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PositionTop {
            get {
                object obj = ResourceManager.GetObject("PositionTop", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// "Print" and "Print_32" form another pair with no fallback from one to the other.
        /// </summary>
        internal static System.Drawing.Bitmap Print {
            get {
                object obj = ResourceManager.GetObject("Print", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Print_32 {
            get {
                object obj = ResourceManager.GetObject("Print_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// RecentVisualStyle is text, not an image, so it is read with GetString and needs no cast.
        /// </summary>
        internal static string RecentVisualStyle {
            get {
                return ResourceManager.GetString("RecentVisualStyle", resourceCulture);
            }
        }
        
        /// <summary>
        /// Redo and Undo are independent images. Each can be replaced in the resources without
        /// touching the other.
        /// </summary>
        internal static System.Drawing.Bitmap Redo {
            get {
                object obj = ResourceManager.GetObject("Redo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The key is lowercase "refresh", while its partner below uses "Refresh_32" with a capital
        /// R. Each literal must match its own entry exactly.
        /// </summary>
        internal static System.Drawing.Bitmap refresh {
            get {
                object obj = ResourceManager.GetObject("refresh", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Refresh_32 {
            get {
                object obj = ResourceManager.GetObject("Refresh_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Replace is an image key. The MsgReplaced and MsgReplaceExistImage entries are separate
        /// text keys.
        /// </summary>
        internal static System.Drawing.Bitmap Replace {
            get {
                object obj = ResourceManager.GetObject("Replace", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RightAlign {
            get {
                object obj = ResourceManager.GetObject("RightAlign", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Save, Save_32, SaveAll and SaveAll_32 are four distinct keys. "Save" never matches
        /// "SaveAll", because lookups compare whole keys.
        /// </summary>
        internal static System.Drawing.Bitmap Save {
            get {
                object obj = ResourceManager.GetObject("Save", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Save_32 {
            get {
                object obj = ResourceManager.GetObject("Save_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SaveAll {
            get {
                object obj = ResourceManager.GetObject("SaveAll", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SaveAll_32 {
            get {
                object obj = ResourceManager.GetObject("SaveAll_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SmallCaps {
            get {
                object obj = ResourceManager.GetObject("SmallCaps", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The key combines lowercase words and underscores and is used exactly as written.
        /// </summary>
        internal static System.Drawing.Bitmap startpage_bg_upper_left {
            get {
                object obj = ResourceManager.GetObject("startpage_bg_upper_left", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// StartTabPageTitle is read with GetString, so an entry of a non-string type under this
        /// key would throw InvalidOperationException.
        /// </summary>
        internal static string StartTabPageTitle {
            get {
                return ResourceManager.GetString("StartTabPageTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// TabsCloseAll and TabsCloseUnfocused are separate images, unrelated in code to the Close
        /// images.
        /// </summary>
        internal static System.Drawing.Bitmap TabsCloseAll {
            get {
                object obj = ResourceManager.GetObject("TabsCloseAll", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap TabsCloseUnfocused {
            get {
                object obj = ResourceManager.GetObject("TabsCloseUnfocused", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Underline {
            get {
                object obj = ResourceManager.GetObject("Underline", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Undo {
            get {
                object obj = ResourceManager.GetObject("Undo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap unpinned {
            get {
                object obj = ResourceManager.GetObject("unpinned", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The Uppercase, Lowercase and Capitalize images are fetched independently. Nothing here
        /// derives one from another.
        /// </summary>
        internal static System.Drawing.Bitmap Uppercase {
            get {
                object obj = ResourceManager.GetObject("Uppercase", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap VerticalAlign {
            get {
                object obj = ResourceManager.GetObject("VerticalAlign", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Visibility {
            get {
                object obj = ResourceManager.GetObject("Visibility", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// "VisualStyle" is a whole key of its own. The VisualStyleExport, VisualStyleImport,
        /// VisualStyleNew and VisualStyleOpen pairs below use longer keys that a lookup never
        /// confuses with it.
        /// </summary>
        internal static System.Drawing.Bitmap VisualStyle {
            get {
                object obj = ResourceManager.GetObject("VisualStyle", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap VisualStyleExport {
            get {
                object obj = ResourceManager.GetObject("VisualStyleExport", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Each VisualStyle action comes as a base image and a _32 image, and both must be present
        /// for both getters to return non-null.
        /// </summary>
        internal static System.Drawing.Bitmap VisualStyleExport_32 {
            get {
                object obj = ResourceManager.GetObject("VisualStyleExport_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap VisualStyleImport {
            get {
                object obj = ResourceManager.GetObject("VisualStyleImport", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap VisualStyleImport_32 {
            get {
                object obj = ResourceManager.GetObject("VisualStyleImport_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap VisualStyleNew {
            get {
                object obj = ResourceManager.GetObject("VisualStyleNew", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap VisualStyleNew_32 {
            get {
                object obj = ResourceManager.GetObject("VisualStyleNew_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap VisualStyleOpen {
            get {
                object obj = ResourceManager.GetObject("VisualStyleOpen", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap VisualStyleOpen_32 {
            get {
                object obj = ResourceManager.GetObject("VisualStyleOpen_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// VisualStylesTitle is text with a plural "Styles" in its key, distinct from the
        /// "VisualStyle" image key above.
        /// </summary>
        internal static string VisualStylesTitle {
            get {
                return ResourceManager.GetString("VisualStylesTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// This image key is all lowercase with underscores. It is separate from
        /// foxy_start_page_icon and startpage_bg_upper_left.
        /// </summary>
        internal static System.Drawing.Bitmap welcometofoxy_start_page {
            get {
                object obj = ResourceManager.GetObject("welcometofoxy_start_page", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// WhiteSpace, WordSpacing and LetterSpacing are separate image keys with capital letters
        /// exactly as written.
        /// </summary>
        internal static System.Drawing.Bitmap WhiteSpace {
            get {
                object obj = ResourceManager.GetObject("WhiteSpace", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Width {
            get {
                object obj = ResourceManager.GetObject("Width", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap WordSpacing {
            get {
                object obj = ResourceManager.GetObject("WordSpacing", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Within this class, the simple name X refers to this static property. A local variable or
        /// parameter named X in code added here would hide it.
        /// </summary>
        internal static System.Drawing.Bitmap X {
            get {
                object obj = ResourceManager.GetObject("X", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The key "Y" is looked up whole, so it never matches a longer key that starts with Y.
        /// </summary>
        internal static System.Drawing.Bitmap Y {
            get {
                object obj = ResourceManager.GetObject("Y", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// ZIndex is the last image getter. It follows the same pattern as the others: a null
        /// result when the key is missing and an InvalidCastException when the entry is not a
        /// Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ZIndex {
            get {
                object obj = ResourceManager.GetObject("ZIndex", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
