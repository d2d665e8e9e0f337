/*
 * Builds a per-sheet index of CSS rules for a rendered HtmlDocument and answers style questions
 * about its elements. The constructor walks every linked style sheet and pairs each browser rule
 * with the same rule parsed from the file text, so each rule gets its line number. It also picks
 * the sheet whose id equals "{controlName}.{visualStyle}.F" as the current, editable sheet.
 * Queries then read the shared StyleSheetRules map. They find the rules that match an element by
 * checking its ancestors, order them by selector depth, and mark which properties take effect,
 * either on one element or inherited up the chain. SetStyleSheetText pushes new text into the
 * current sheet and then rebuilds only that sheet's entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.IO;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using System.Text;
using System.Text.RegularExpressions;

using mshtml;

using ThemeBuilder.Utilities;


namespace ThemeBuilder.CssHelper
{
    /// <summary>
    /// contains methods for parsing CSS documents
    /// </summary>
    internal class CSSParser
    {
        /// <summary>
        /// initializes a new instance of the CSSParser class.
        /// </summary>
        /// <param name="document">the current document object</param>
        /// <param name="absoluteUrlPath">absolute Url path</param>
        /// <param name="virtualWebSiteName">visual web site name</param>
        /// <param name="controlName">the control name</param>
        /// <param name="visualStyle">the selected visual style</param>
        public CSSParser(HtmlDocument document, string absoluteUrlPath, string virtualWebSiteName, 
                                    string controlName, string visualStyle)
        {
            this.Document = document;
            this.AbsoluteUrlPath = absoluteUrlPath;
            this.VirtualWebSiteName = virtualWebSiteName;

            // This must run after AbsoluteUrlPath and VirtualWebSiteName are assigned, because
            // GetAbsoluteCssFileName reads both while the sheet files are loaded.
            this.InitializeStyleSheetRules(document, controlName, visualStyle);            
        }

        /// <summary>
        /// Gets or sets System.Windows.Forms.HtmlDocument
        /// </summary>
        private HtmlDocument Document
        {
            get
            {
                return this._document;
            }
            set
            {
                this._document = value;
            }
        }

        /// <summary>
        /// Gets StyleSheetRules.
        /// </summary>
        private KeyCollection StyleSheetRules
        {
            get
            {
                return this._styleSheetRules;
            }
        }

        /// <summary>
        /// Gets or sets the current style sheet.
        /// </summary>
        private IHTMLStyleSheet StyleSheet
        {
            get
            {
                return this._styleSheet;
            }
            set
            {
                this._styleSheet = value;
            }
        }

        private string CurHref
        {
            get
            {
                return _curHref;
            }
            set
            {
                this._curHref = value;
            }
        }

        private string AbsoluteUrlPath
        {
            get
            {
                return this._absoluteUrlPath;
            }
            set
            {
                this._absoluteUrlPath = value;
            }
        }

        private string VirtualWebSiteName
        {
            get
            {
                return this._virtualWebSiteName;
            }
            set
            {
                this._virtualWebSiteName = value;
            }
        }

        /// <summary>
        /// Gets the <see cref="RuleStyleInfoCollection"/> that related to current file.
        /// </summary>
        internal RuleStyleInfoCollection CurRuleStyles
        {
            get
            {
                // CurHref stays empty when no sheet id matched the control and visual style, so
                // the result is null in that case and also when no sheet produced any rules.
                if (!CurHref.Equals(string.Empty) && StyleSheetRules.Count > 0)
                {
                    return StyleSheetRules[CurHref] as RuleStyleInfoCollection;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Sets the cssText of current style sheet and refresh <see cref="StyleSheetRules"/>.
        /// </summary>
        /// <param name="cssText">CSS text</param>
        internal void SetStyleSheetText(string cssText)
        {
            // Without a current sheet (none matched at construction) the new text is ignored.
            if (null == StyleSheet)
            {
                return;
            }

            // The browser re-parses the sheet on this assignment, and UpdateCurrentStyleSheet then
            // reads StyleSheet.rules. So the text must be set first, or the rebuild would pair the
            // new file text with the old rules.
            StyleSheet.cssText = cssText;

            this.UpdateCurrentStyleSheet(cssText);
        }
                
        /// <summary>
        /// Gets the current style sheet text.
        /// </summary>
        internal string GetStyleSheetText()
        {
            // Returns an empty string rather than null when no current sheet was selected.
            if (null == StyleSheet)
            {
                return string.Empty;
            }
            
            return StyleSheet.cssText;
        }

        /// <summary>
        /// Gets the CSS styles on <see cref="IHTMLElement"/> element.
        /// </summary>
        /// <param name="element"><see cref="IHTMLElement"/></param>
        /// <returns>The <see cref="RuleStyleInfoCollection"/> that contains all effective styles.</returns>
        internal RuleStyleInfoCollection GetCSSStylesOnElement(IHTMLElement element)
        {
            // With no pseudo class, rules match by tag, class or a trailing " *" only.
            return GetCSSStylesOnElement(element, null);
        }

        /// <summary>
        /// Gets the CSS styles on <see cref="IHTMLElement"/> element.
        /// </summary>
        /// <param name="element"><see cref="IHTMLElement"/></param>
        /// <param name="pseudoClass">特定的伪类名称</param>
        /// <returns>The <see cref="RuleStyleInfoCollection"/> that contains all effective styles.</returns>
        internal RuleStyleInfoCollection GetCSSStylesOnElement(IHTMLElement element, object pseudoClass)
        {
            // Collects every rule from every loaded sheet whose last compound matches the element.
            // It drops descendant and child selectors whose ancestor part no ancestor satisfies,
            // sorts the survivors by selector depth and marks which properties win.
            RuleStyleInfoCollection ruleStyles = new RuleStyleInfoCollection();
            if (null == element)
            {
                return ruleStyles;
            }

            // A pseudoClass that is not a string becomes null through the as cast.
            string pseudo = (pseudoClass == null) ? string.Empty : pseudoClass as string;

            string elName = element.getAttribute("name", 0) as string;
            // The preview container marks the top of the previewed markup, so it never receives
            // styles itself.
            if (null == element || (elName != null && elName.Equals("VSPreviewContainer")))
            {
                return ruleStyles;
            }

            // Maps each matched selector that contains a space to the part still to be matched
            // against ancestors, e.g. "div .a td" to "div .a".
            Hashtable tempPseudos = new Hashtable();
            
            // Rules from all sheets are candidates, not only the current one.
            foreach (string key in StyleSheetRules.Keys)
            {
                RuleStyleInfoCollection curRuleStyleInfoCollection = StyleSheetRules[key] as RuleStyleInfoCollection;

                for (int i = 0; i < curRuleStyleInfoCollection.Keys.Count; i++)
                {
                    string selector = curRuleStyleInfoCollection.Keys[i].ToString();                    

                    if (IsValidSelector(selector, pseudo, element))
                    {
                        ruleStyles.Add(selector, curRuleStyleInfoCollection[i], curRuleStyleInfoCollection.GetCSSRuleInfo(i));

                        // Selectors without a space need no ancestor check. A selector already
                        // tracked is not added twice.
                        if (!tempPseudos.Contains(selector) && selector.LastIndexOf(" ") != -1)
                        {                            
                            //保存选择器层次关系
                            // e.g.
                            // key:.seltd td
                            // value:.seltd
                            tempPseudos.Add(selector, selector.Remove(selector.LastIndexOf(" ")).TrimEnd());
                        }                        
                    }
                }
            }

            // Nothing matched, so there is no ancestor walk or sorting to do.
            if (ruleStyles.Count == 0)
            {
                return ruleStyles;
            }
            
            // Each pass tests one ancestor. A pending selector loses its rightmost compound when
            // that ancestor matches, and otherwise waits for a higher ancestor (descendant
            // combinator). For example, ".seltd td" on a td inside tr inside td.seltd: the tr
            // fails and the entry is kept, then td.seltd matches, nothing is left and the rule
            // survives.
            while (tempPseudos.Count > 0 && element != null && element.parentElement != null)
            {                
                IHTMLElement parentElement = element.parentElement;

                string parentName = parentElement.getAttribute("name", 0) as string;
                // The walk never climbs past the preview container, so selectors needing ancestors
                // above it stay pending and are dropped below.
                if (null != parentName && parentName.Equals("VSPreviewContainer"))
                {
                    break;
                }
                
                //克隆后可以在原集合遍历的过程中，修改原集合
                Hashtable tktmp = new Hashtable(tempPseudos);
                // Iterates the clone so tempPseudos can be changed inside the loop.
                foreach (string k in tktmp.Keys)
                {                    
                    string selectorValue = tktmp[k].ToString();

                    bool bRemoveInheritStyles = false;    
                    // A last token of ">" means the child combinator: "ul > li" is pending as "ul
                    // >", which becomes "ul" and must match the immediate parent.
                    string sep = selectorValue.Substring(selectorValue.LastIndexOf(' ')+1);

                    if (sep.Equals(">"))
                    {
                        bRemoveInheritStyles = true;
                        selectorValue = selectorValue.Remove(selectorValue.LastIndexOf(" ")).TrimEnd();
                    }


                    // The remaining ancestor part is checked against this parent with the same
                    // rules used for the element itself.
                    if (IsValidSelector(selectorValue, pseudo, parentElement))
                    {
                        int index = selectorValue.LastIndexOf(' ');

                        // No space left means the whole ancestor chain is satisfied, so the
                        // selector stops being pending and its rule is kept.
                        if (-1 == index)
                        {
                            tempPseudos.Remove(k);
                        }
                        else
                        {
                            // More ancestor compounds remain, so only the part left of the last
                            // space is carried to the next ancestor.
                            tempPseudos[k] = selectorValue.Remove(selectorValue.LastIndexOf(" ")).TrimEnd();
                        }

                    }
                    else
                    {
                        //如果是子选择器，并且父元素不匹配，则清空继承样式列表
                        if (bRemoveInheritStyles)
                        {
                            // A child selector whose immediate parent does not match can never
                            // apply, so the rule is removed at once, not later.
                            ruleStyles.Remove(k);
                            tempPseudos.Remove(k);
                        }
                    }
                }
            
                // The next pass tests the parent of this ancestor, so the walk moves up one level
                // per iteration.
                element = element.parentElement;
            }
            
            // Selectors still pending had an ancestor part that no ancestor up to the root or
            // container satisfied, so their rules do not apply.
            foreach (string k in tempPseudos.Keys)
            {
                ruleStyles.Remove(k);
            }


            if (ruleStyles.Count == 0)
            {
                return ruleStyles;
            }

            //
            //根据选择器优先级排序，数值越大优先级越高。
            //
            int j, maxId, newMaxId;
            // Selection sort in descending order of space-separated parts: "div .a td" (3) comes
            // before ".a td" (2) before "td" (1). Because of <=, a tie goes to the later index. A
            // child combinator counts as a part, so "ul > li" is 3.
            for (int i = 0; i < ruleStyles.Count; i++)
            {
                string curName = ruleStyles.Keys[i].ToString();
                maxId = i;
                newMaxId = curName.Split(' ').Length;
                for (j = i + 1; j < ruleStyles.Count; j++)
                {
                    string desName = ruleStyles.Keys[j].ToString();
                    int tempId = desName.Split(' ').Length;
                    if (newMaxId <= tempId)
                    {
                        maxId = j;
                        newMaxId = tempId;
                        continue;
                    }
                }

                // Calls MoveTo with the index of the deepest remaining selector and the current
                // position i.
                ruleStyles.MoveTo(maxId, i);
            }
            
            // After sorting, earlier entries win property conflicts in CheckEffectiveStyles, so
            // deeper selectors take precedence.
            return CheckEffectiveStyles(ruleStyles);
        }

        /// <summary>
        /// Tests only the rightmost compound of a selector against one element; the caller checks
        /// the ancestor part. True when the selector ends with " " plus the pseudo class
        /// (case-insensitive), equals the tag name, ends with " " plus the tag name, or ends with "
        /// *". So "div span" matches any span here.
        /// </summary>
        private bool IsValidSelector(string selector, string pseudo, IHTMLElement el)
        {
            //先判断标签类型
            if ((!string.IsNullOrEmpty(pseudo) && selector.EndsWith(" " + pseudo, true, CultureInfo.InvariantCulture)) || selector.Equals(el.tagName, StringComparison.OrdinalIgnoreCase)
                || (selector.ToLower().EndsWith(" " + el.tagName.ToLower()) || selector.EndsWith(" *")))                
            {                
                return true;
            }

            // Class checks happen only for elements that have a class attribute; otherwise
            // anything that did not match by tag is false.
            if (el.className != null && !el.className.Equals(string.Empty))
            {
                //将一个标签下的多个类提取出来
                string[] clsNames = el.className.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                //不是OR逻辑的话
                if (!selector.Contains(' '))
                {
                    //判断每个类属性是否符合，因为是or逻辑，只要有一个匹配就为true                    
                    foreach (string cName in clsNames)
                    {
                        //判断全名
                        if (selector.Equals("." + cName))
                        {                            
                            return true;
                        }
                    }
                }
                //若果是and逻辑，先将标签去掉。
                string temp = selector.Substring(selector.LastIndexOf(' ') + 1);

                //全部子类都必须和选择器包含的类匹配，这时才返回true
                string[] selectors = temp.Split('.');

                // A compound without a dot has no class part to compare, so it cannot match by
                // class.
                if (selectors.Length <= 1)
                {
                    return false;
                }

                // The part before the first dot must be empty (".a"), the element's tag, the
                // pseudo class or "*".
                if (!selectors[0].Equals(string.Empty) && !selectors[0].ToLower().Equals(el.tagName.ToLower()) && !selectors[0].ToLower().Equals(pseudo) && !selectors[0].Equals("*"))
                {                    
                    return false;
                }

                // Every class named in the selector must be on the element, compared
                // case-insensitively. For an element with classes "a b c", "td.a.c" passes and
                // "td.a.d" fails at "d". This also lets ".A" match class "a" after the
                // case-sensitive check above fails.
                for (int i = 1; i < selectors.Length; i++)
                {
                    string selCName = selectors[i];
                    int count = 0;                    
                    
                    for (; count < clsNames.Length; count++)
                    {
                        string name = clsNames[count];                        
                        if (selCName.ToLower().Equals(name.ToLower()) || selCName.Equals("*"))
                        {
                            break;
                        }                        
                    }

                    if (count == clsNames.Length)
                    {
                        return false;
                    }
                }

                return true;
            }            
            
            return false;
        }

        //<summary>
        ///Get all CSS styles on element and its parent element that can be inherited.
        ///</summary>
        ///<param name="element">The element that will be processed.</param>

        ///<returns>The <see cref="RuleStyleInfoCollection"/> that contains all effective and inherited styles.</returns>
        internal RuleStyleInfoCollection GetInheritableCSSStyles(IHTMLElement element, string enabledCSSTextOnChild)
        {
            // The element is attached to the result so callers know which level of the chain it
            // describes.
            RuleStyleInfoCollection ruleStyles = GetCSSStylesOnElement(element);            
            ruleStyles.Element = element;

            return CheckEffectiveStylesWithChild(ruleStyles, enabledCSSTextOnChild);
        }
        
        ////<summary>
        /// Check whether some styles could reset other styles.
        ///</summary>
        ///<param name="ruleStyleInfos">Input <see cref="RuleStyleInfoCollection"/>.</param>
        ///<returns>The <see cref="RuleStyleInfoCollection"/> that contains effective styles.</returns>
        internal static RuleStyleInfoCollection CheckEffectiveStyles(RuleStyleInfoCollection ruleStyleInfos)
        {
            // Rebuilds TakeEffectRuleProps from scratch. Entries are read in their current order,
            // and the first rule declaring a property wins unless a later one has !important and
            // the winner does not. For example, rule 0 has color:red and rule 1 has color:blue
            // !important: rule 1 wins and rule 0's color flag becomes false.
            Hashtable allProps = ruleStyleInfos.TakeEffectRuleProps;            
            allProps.Clear();
            
            //存储key和位置信息，如id_l_c
            Hashtable tempProps = new Hashtable();

            // Each rule's TakeEffectProperties is refilled in the same order as its
            // StyleProperties, so index j in one matches index j in the other. The overwrite below
            // relies on that.
            for (int i = 0; i < ruleStyleInfos.Count; i++)
            {
                string key = ruleStyleInfos.Keys[i].ToString();
                
                //styleText只能取StyleProperties，万不可取RealStyleProperties
                //RealStyleProperties有些属性会成倍数增长。
                KeyCollection styleProps = ruleStyleInfos[i].StyleProperties;

                KeyCollection curTakeEffectProps = ruleStyleInfos[i].TakeEffectProperties;
                curTakeEffectProps.Clear();

                for (int j = 0; j < styleProps.Count; j++)
                {
                    string styleKey = (string)styleProps.Keys[j];
                    string styleValue = (string)styleProps[j];

                    bool bTakeEffect = true;

                    if (!allProps.Contains(styleKey))
                    {
                        allProps.Add(styleKey, styleValue);
                        // Stores "i_j_" (rule index and property index) so a later !important
                        // override can find and unset the earlier winner.
                        tempProps.Add(styleKey, i + "_" + j + "_");
                    }
                    else
                    {
                        //当前属性值比已存在的属性值新，覆盖已存在的。

                        //如果当前属性有!important标记，而已有属性没有，则覆盖。
                        if (styleValue.Contains("!important") && !allProps[styleKey].ToString().Contains("!important"))
                        {
                            allProps[styleKey] = styleValue;

                            //修改已存在的属性值为非有效值。
                            string[] preValue = tempProps[styleKey].ToString().Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
                            int nKey = Convert.ToInt32(preValue[0]);
                            int nValue = Convert.ToInt32(preValue[1]);
                            ruleStyleInfos[nKey].TakeEffectProperties[nValue] = false;
                        }
                        else
                        {
                            //已存在属性值不变，当前属性值无效。
                            bTakeEffect = false;
                        }
                    }

                    // Every declared property gets an entry keyed "name:value", set true or false,
                    // so callers can show overridden properties as well as winning ones.
                    curTakeEffectProps.Add(string.Format("{0}:{1}", styleKey, styleValue), bTakeEffect);
                }
            }

            return ruleStyleInfos;
        }
        
        //<summary>
        ///Deeply check current styles.
        ///</summary>
        ///<param name="ruleStyleInfos">Input <see cref="RuleStyleInfoCollection"/>.</param>
        /// <param name="enabledCSSTextOnChild">the enabled css text of the child elements</param>
        ///<returns>The <see cref="RuleStyleInfoCollection"/> that contains effective styles.</returns>
        internal static RuleStyleInfoCollection CheckEffectiveStylesWithChild(RuleStyleInfoCollection ruleStyleInfos, string enabledCSSTextOnChild)
        {            
            // The child text is lowercased and split on ';' into "name:value" items, and only the
            // names are compared. For example, "color:red;" blocks every color declaration at this
            // level.
            string[] parentEnabledStyles = enabledCSSTextOnChild.ToLower().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < ruleStyleInfos.Keys.Count; i++)
            {
                CSSRuleInfo curStyleInfo = new CSSRuleInfo();

                KeyCollection styleProps = ruleStyleInfos[i].StyleProperties;

                KeyCollection curTakeEffectProps = ruleStyleInfos[i].TakeEffectProperties;
                curTakeEffectProps.Clear();

                for (int j = 0; j < styleProps.Count; j++)
                {
                    string rKey = (string)styleProps.Keys[j];
                    string rValue = (string)styleProps[j];

                    // Only properties in FoxyVSDHelper.InheritableCSSProperties are kept; all
                    // others are left out of TakeEffectProperties.
                    if (FoxyVSDHelper.InheritableCSSProperties.Contains(rKey))
                    {
                        bool bTakeEffect = true;

                        //如果子元素的样式中已经包含了当前属性，那么忽略此属性。
                        foreach (string pStyle in parentEnabledStyles)
                        {
                            string[] pStyles = pStyle.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                            if (rKey.Trim().Equals(pStyles[0].Trim()))
                            {
                                bTakeEffect = false;
                                break;
                            }
                        }

                        curTakeEffectProps.Add(String.Format("{0}:{1}", rKey, rValue), bTakeEffect);                        
                    }
                }

                // A rule with no inheritable properties is removed, and i is stepped back so the
                // entry that shifts into slot i is not skipped.
                if (curTakeEffectProps.Count == 0)
                {
                    ruleStyleInfos.RemoveAt(i);

                    i--;
                }
            }

            return ruleStyleInfos;
        }
        
        /// <summary>
        /// Get CSS styles from both current element and its nesting elements that can be inherited.
        /// </summary>
        /// <param name="element">The starting element that will be processed.</param>
        /// <returns>The ArrayList contains all effective and inherited styles.</returns>
        internal ArrayList GetAllInheritableCSSStyles(IHTMLElement element, string enabledCSSTextOnChild)
        {
            // Returns one collection per level, starting at the element and then moving through
            // its ancestors. Levels with no inheritable rules are left out. The text already in
            // effect grows as the walk climbs, so a property set nearer the element is marked as
            // not taking effect further up.
            ArrayList ruleStylesList = new ArrayList();

            string elName = element.getAttribute("name", 0) as string;
            if (null != element && elName != null && elName.Equals("VSPreviewContainer"))
            {
                return ruleStylesList;
            }

            RuleStyleInfoCollection ruleStyles = GetInheritableCSSStyles(element, enabledCSSTextOnChild);            
            
            StringBuilder enabledCSSText = new StringBuilder(enabledCSSTextOnChild);//当前已生效的样式集合

                if (ruleStyles.Count > 0)
                {
                    ruleStylesList.Add(ruleStyles);
                    // The text that took effect here is added so the parent's check in
                    // CheckEffectiveStylesWithChild treats those properties as already set.
                    enabledCSSText.Append(ruleStyles.GetTakeEffectCSSText());
                }

            // The document root has no parent, so the recursion ends here.
            if (null == element.parentElement)                
            {
                return ruleStylesList;
            }

            string pName = element.parentElement.getAttribute("name", 0) as string;
            // Recursion stops only at the preview container, so ancestors without a name are
            // still visited.
            if (null != element.parentElement && (pName == null || !pName.Equals("VSPreviewContainer"))) 
            {
                ArrayList recursiveResult = GetAllInheritableCSSStyles(element.parentElement, enabledCSSText.ToString());
                ruleStylesList.AddRange(recursiveResult);                             
            }
            
            return ruleStylesList;
        }

        /// <summary>
        /// Get CSS styles that related to full selector name.
        /// </summary>
        /// <param name="fullSelectorName">Full selector name</param>
        /// <returns>The <see cref="RuleStyleInfoCollection"/> that related to full selector name.</returns>
        internal RuleStyleInfoCollection GetCSSStylesByFullSelectorName(string fullSelectorName)
        {
            // Compares each rule's RealSelector for exact, case-sensitive equality across all
            // sheets. Every declared property of a match is marked as in effect, with no conflict
            // resolution, and the result is keyed by the rule's Selector.
            RuleStyleInfoCollection sList = new RuleStyleInfoCollection();
            
            foreach (string key in StyleSheetRules.Keys)
            {
                RuleStyleInfoCollection curRuleStyleInfoCollection = StyleSheetRules[key] as RuleStyleInfoCollection;

                for (int j = 0; j < curRuleStyleInfoCollection.Count; j++)
                {
                    CSSProperties cssp = curRuleStyleInfoCollection[j];

                    string selector = cssp.Selector;
                    string realSelector = cssp.RealSelector;
                    if (realSelector.Equals(fullSelectorName))
                    {
                        KeyCollection styleProps = cssp.StyleProperties;

                        cssp.TakeEffectProperties.Clear();

                        for (int sp = 0; sp < styleProps.Count; sp++)
                        {
                            string rKey = styleProps.Keys[sp] as string;
                            string rValue = styleProps[sp] as string;

                            cssp.TakeEffectProperties.Add(String.Format("{0}:{1}", rKey, rValue), true);
                        }

                        sList.Add(selector, cssp, curRuleStyleInfoCollection.GetCSSRuleInfo(j));
                    }
                }
            }

            return sList;
        }

        
        /// <summary>
        ///  设置完StyleSheet.cssText后，更新相关联的StyleSheet.href的样式。
        /// </summary>
        internal void UpdateCurrentStyleSheet(string cssText)
        {            
            // Only the current sheet's href is rebuilt; entries for other sheets are left as they
            // are.
            string href = StyleSheet.href; // e.g. about:/CSS/Web/grid.css

            // Only a sheet already loaded at construction is refreshed. Its old entry is replaced
            // only once the new rules are built, so an early return keeps it in StyleSheetRules.
            if (!StyleSheetRules.Contains(href))
            {
                return;
            }

            RuleStyleInfoCollection ruleStyles = new RuleStyleInfoCollection();

            HTMLStyleSheetRulesCollection ssrc = StyleSheet.rules;
            if (null == ssrc)
            {
                return;
            }

            CSSRuleInfo currStyleInfo = null;

            int lastIndex = 0;

            // The new text is parsed the same way as at construction so browser rules and file
            // rules can be paired by position.
            KeyCollection kc = LoadCssRuleStylesFromCssFile(cssText);
            // Unlike construction, a count mismatch is not resynced: the refresh is dropped and
            // the old entry stays.
            if (kc.Count != ssrc.length)
            {
                return;
            }


            for (int k = 0; k < ssrc.length; k++)
            {
                HTMLStyleSheetRule r = ssrc.item(k);                
                currStyleInfo = new CSSRuleInfo();
                currStyleInfo.FileURL = href;
                                
                string rselector = r.selectorText;
                
                string keySelector;
                string valueStyle;

                
                    keySelector = (string)kc.Keys[k];
                    valueStyle = (string)kc[k];


                // Passing lastIndex continues the search after the previous selector, so a
                // repeated selector resolves to its next occurrence. A selector missing from the
                // text throws out of this method.
                Hashtable cssInfo = GetCSSFileInfo(keySelector, cssText, lastIndex);

                if (cssInfo.Contains("LineNum") && cssInfo.Contains("LastIndex"))
                {
                    int lineNum = (int)cssInfo["LineNum"];
                    lastIndex = (int)cssInfo["LastIndex"];

                    currStyleInfo.LineNumberInFile = lineNum;

                    CSSProperties cp = new CSSProperties(rselector, lineNum, keySelector, r.style, valueStyle);

                    ruleStyles.Add(rselector, cp, currStyleInfo);
                }
            }

            // Replacing the entry only at the end means an early return or an exception leaves the
            // previous rules in place.
            StyleSheetRules.Remove(href);
            StyleSheetRules.Add(href, ruleStyles);
        }

        private string GetAbsoluteCssFileName(string relativePath)
        {            
            // Drops everything up to and including the first occurrence of VirtualWebSiteName and
            // prefixes AbsoluteUrlPath. For example, with base "D:\site" and name "web",
            // "about:/web/CSS/a.css" becomes "D:\site/CSS/a.css", and the caller then turns '/'
            // into '\'.
            string absolutePath = AbsoluteUrlPath + relativePath.Remove(0, relativePath.IndexOf(VirtualWebSiteName) + VirtualWebSiteName.Length);

            return absolutePath;
        }

        /// <summary>
        /// Initialize StyleSheetRules list.
        /// </summary>
        /// <param name="document">current <see cref="HtmlDocument"/></param>
        /// <param name="controlName">parents control name</param>
        /// <param name="visualStyle">visual style name</param>
        private void InitializeStyleSheetRules(HtmlDocument document, string controlName, string visualStyle)
        {            
            // Sheets with no href are skipped, so inline style blocks are never indexed.
            IHTMLDocument2 dom2 = document.DomDocument as IHTMLDocument2;
            HTMLStyleSheetsCollection sheets = dom2.styleSheets;
            
            foreach (IHTMLStyleSheet sheet in sheets)
            {
                string sheetHref = sheet.href;

                if (null != sheetHref && !sheetHref.Equals(string.Empty))
                {   
                    string key = sheetHref; // e.g. about:/CSS/Calendar/SL4/calendar-default.css
                    string fileNameAbsoluteUrl = key; // e.g. d:CSS/Calendar/SL4/calendar-default.css

                    string fileContent = string.Empty;
                    // Sheets whose id ends in ".F" are read from disk so line numbers refer to the
                    // real file. Other sheets fall back to the text the browser reports.
                    if (sheet.id.EndsWith(".F"))
                    {
                        if (sheet.id.Equals(String.Format("{0}.{1}.F", controlName, visualStyle)))
                        {
                            // The current sheet is chosen before the file check, so if its file is
                            // missing it has no StyleSheetRules entry, and UpdateCurrentStyleSheet
                            // then returns without rebuilding.
                            this.StyleSheet = sheet;
                            this._curHref = sheetHref;
                        }

                        //根据相对的URL获取绝对URL
                        fileNameAbsoluteUrl = GetAbsoluteCssFileName(sheetHref).Replace('/', '\\');

                        if (!File.Exists(fileNameAbsoluteUrl))
                        {
                            // A missing file leaves the sheet out of StyleSheetRules entirely.
                            continue;
                        }
                        //读取文件内容
                        fileContent = File.ReadAllText(fileNameAbsoluteUrl, Encoding.UTF8);
                    }
                    else
                    {
                        if (sheet.cssText != null && !sheet.cssText.Equals(string.Empty))
                        {
                            fileContent = sheet.cssText;
                        }
                    }

                    HTMLStyleSheetRulesCollection ssrc = sheet.rules;
                    if (null != ssrc)
                    {
                        RuleStyleInfoCollection ruleStyles = new RuleStyleInfoCollection();

                        CSSRuleInfo currStyleInfo = null;

                        int lastIndex = 0;

                        KeyCollection kc = LoadCssRuleStylesFromCssFile(fileContent);

                        int kcCount = kc.Count;
                        int kcIndex = 0;

                        // Browser rules and parsed file rules are walked together. kcIndex is the
                        // file-side cursor and lastIndex is the position in the text where the
                        // next selector search starts.
                        for (int k = 0; k < ssrc.length; k++)
                        {
                            HTMLStyleSheetRule r = ssrc.item(k);
                            currStyleInfo = new CSSRuleInfo();
                            currStyleInfo.FileURL = sheetHref;

                            string rselector = r.selectorText;

                            //有的规则实际上是写在一行的，如：td img{border:0px;height:13px;width:14px;}也会是三条规则。
                            //取值要保证kc中能正确包含所有规则。主要是为了得到selector在cssfile中的LineNumber
                            string keySelector = string.Empty;
                            string valueStyle = string.Empty;

                            // When the browser and the file parse disagree in count, rules
                            // reported as "UNKNOWN" have no file entry. The loop skips them and
                            // resyncs kcIndex by searching kc for the next known selector from
                            // position kcIndex onward.
                            if (kcCount != ssrc.length && rselector.Equals("UNKNOWN"))
                            {
                                // This advances the outer k, so the skipped "UNKNOWN" rules are
                                // not revisited. If no later selector is found in kc, keySelector
                                // stays empty.
                                while ((++k) < ssrc.length)
                                {
                                    r = ssrc.item(k);

                                    if (r.selectorText.Equals("UNKNOWN"))
                                    {
                                        continue;
                                    }

                                    rselector = r.selectorText;

                                    int index = kc.IndexOf(rselector, kcIndex);
                                    if (index != -1)
                                    {
                                        keySelector = kc.Keys[index] as string;
                                        valueStyle = kc[index] as string;
                                        kcIndex = index + 1;
                                        break;
                                    }                                    
                                }
                            }
                            else
                            {
                                // When counts agree, or the rule is known, the file entry at the
                                // same position is taken and the cursor moves on by one.
                                keySelector = (string)kc.Keys[kcIndex];
                                valueStyle = (string)kc[kcIndex++];
                            }

                            // The line number comes from the first occurrence of the selector at
                            // or after lastIndex. If it is not found, an exception ends
                            // construction.
                            Hashtable cssInfo = GetCSSFileInfo(keySelector, fileContent, lastIndex);
                            if (cssInfo.Contains("LineNum") && cssInfo.Contains("LastIndex"))
                            {
                                int lineNum = (int)cssInfo["LineNum"];
                                lastIndex = (int)cssInfo["LastIndex"];

                                currStyleInfo.LineNumberInFile = lineNum;

                                CSSProperties cp = new CSSProperties(rselector, lineNum, keySelector, r.style, valueStyle);

                                ruleStyles.Add(rselector, cp, currStyleInfo);
                            }                    
                        }

                        // The sheet's rule collection is stored under its href, the same key
                        // CurHref and UpdateCurrentStyleSheet use.
                        StyleSheetRules.Add(sheet.href, ruleStyles);
                    }
                }
            }
        }

        /// <summary>
        /// Load all css rules and its styles from the content of css file.
        /// </summary>
        /// <param name="cssFileContent">The css file content.</param>
        /// <returns>The <see cref="KeyCollection"/> that contains css rules and styles.</returns>
        private KeyCollection LoadCssRuleStylesFromCssFile(string cssFileContent)
        {
            KeyCollection kc = new KeyCollection();

            Regex r = new Regex(@"/\*[\S\s]*?\*/");
            //去掉注释
            //This pattern is commented:
            //  /\*                 # Match /*
            //  [\S\s]*?            # Match zero or more of any characters (less greedy)
            //  \*/                 # Match */
            string roughContent = r.Replace(cssFileContent, string.Empty);

            // Splitting on both braces gives alternating selector text and body text. For example,
            // "a{color:red} b,c{margin:0}" gives ["a", "color:red", " b,c", "margin:0", ""].
            string[] sList = roughContent.Split(new char[] { '{', '}' });
            for (int i = 0; i < sList.Length; i += 2)
            {
                // The last piece is text after the final '}' with no body, so it is not read as a
                // selector.
                if ((i) == sList.Length - 1)
                {
                    break;
                }

                string selectors = sList[i].Trim(new char[] { '\r', '\n', '\t', ' ' });
                string styleValues = sList[i + 1];

                // Grouped selectors become separate entries with the same body, matching how the
                // browser lists them as separate rules. In the example, "b" and "c" both get
                // "margin:0".
                string[] realSelectors = selectors.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                
                foreach (string rSel in realSelectors)
                {
                    string realSel = rSel.Trim(new char[] { '\r', '\n', '\t', ' ' });

                    if (!realSel.Equals(string.Empty))
                    {
                        kc.Add(realSel, styleValues);
                    }
                }                
            }

            return kc;
        }
      
        /// <summary>
        /// 根据选择器名称和lastIndex取得选择器在css文件中行号
        /// </summary>        
        private Hashtable GetCSSFileInfo(string selector, string fileContent, int lastIndex)
        {
            // Returns a 1-based line number and the index just past the selector. For example, for
            // content "a{}\nb{}", selector "b" and lastIndex 3, the match is at 4 and the end at
            // 5. "a{}\nb" splits into 2 pieces, giving LineNum 2 and LastIndex 5.
            Hashtable sTable = new Hashtable();

            int firstIndex = fileContent.IndexOf(selector, lastIndex);
            int lastIndexX = 0;
            if (-1 == firstIndex)
            {
                // The exception propagates to the constructor or UpdateCurrentStyleSheet; nothing
                // here catches it.
                throw new Exception("Invalid selector name");
            }

            lastIndexX = firstIndex + selector.Length;


            // This is reached only for an empty selector found at index 0. The empty table makes
            // callers skip the rule.
            if (lastIndexX <= 0)
            {
                return sTable;
            }

            lastIndex = lastIndexX;
            string temp = fileContent.Substring(0, lastIndexX);

            // Counting '\n'-separated pieces up to the selector's end gives the line where the
            // selector ends.
            string[] tempArry = temp.Split(new char[] { '\n' });
            
            sTable.Add("LineNum", tempArry.Length);
            sTable.Add("LastIndex", lastIndex);

            return sTable;
        }

        private HtmlDocument _document;
        private IHTMLStyleSheet _styleSheet;
        //          xx.css           { body:{}, p:{}..}
        private KeyCollection _styleSheetRules = new KeyCollection();
        private string _absoluteUrlPath = string.Empty;
        private string _virtualWebSiteName = string.Empty;
        /// <summary>
        /// Stays empty until the constructor finds the current sheet, which makes CurRuleStyles
        /// return null.
        /// </summary>
        private string _curHref = string.Empty;
    }
}
