/*
 * Holds an ordered list of CSS rules keyed by selector text, where one key may occur several times
 * and the rule's line number tells the occurrences apart. It extends KeyCollection with a third
 * parallel list of CSSRuleInfo objects. Add, RemoveAt, MoveTo, Clone and Clear touch the key,
 * value and info lists at the same index so that the three stay aligned. It also carries a map of
 * property names to values, which GetTakeEffectCSSText turns into inline style text, along with an
 * HTML element.
 */
using System;
using System.Collections;
using ThemeBuilder;
using ThemeBuilder.Utilities;
using mshtml;

namespace ThemeBuilder.CssHelper
{
    /// <summary>
    /// This class represents one file's css property existance status.
    /// </summary>
    internal class RuleStyleInfoCollection : KeyCollection
    {
        public RuleStyleInfoCollection()
            : base()
        {
        }
        /// <summary>
        /// Records all CSSPorpertyInfo.
        /// </summary>
        private ArrayList _cssRuleInfos = new ArrayList();
        /// <summary>
        /// Parallel to Keys and Values: index i in all three lists describes the same rule.
        /// </summary>
        internal virtual ArrayList CSSRuleInfos
        {
            get { return _cssRuleInfos; }
        }
        /// <summary>
        /// CSSProperties that need add to notify the DHTML page that this properties is modified.
        /// </summary>
        private Hashtable _takeEffectRuleProps = new Hashtable();
        /// <summary>
        /// CSSProperties that need add to notify the DHTML page that this properties is modified.
        /// </summary>
        internal virtual Hashtable TakeEffectRuleProps
        {
            get { return this._takeEffectRuleProps; }
        }

        private IHTMLElement _element;
        internal virtual IHTMLElement Element
        {
            get { return _element; }
            set { _element = value; }
        }
     
        /// <summary>
        ///  Gets the styles.
        /// </summary>
        public CSSProperties this[string key, int lineNum]
        {
            get
            {
                // The key and the line number together pick one rule. An unknown pair reads as
                // null, and a write to it is ignored.
                int index = GetIndexByKeyLineNum(key, lineNum);
                if (index == -1) return null;
                return this[index];
            }
            set
            {
                int index = GetIndexByKeyLineNum(key, lineNum);
                if (index == -1) return;
                this[index] = value;
            }
        }

        public new CSSProperties this[int index]
        {
            get
            {
                // -1 stands for not found and gives null. Any other out-of-range index also gives
                // null, because the exception is caught.
                if (index == -1) return null;
                try
                {
                 
                    return this.Values[index] as CSSProperties;

                }
                catch
                {
                    return null;
                }

            }
            set
            {
                if (index == -1) return;
                this.Values[index] = value;
            }
        }
        /// <summary>
        /// The remove happens before the insert, so index2 counts positions after the removal. For
        /// example, moving 0 to 2 in [a,b,c,d] gives [b,c,a,d].
        /// </summary>
        private void MoveArrayList(ArrayList arrayList, int index1, int index2)
        {
            object value = arrayList[index1];
            arrayList.RemoveAt(index1);
            arrayList.Insert(index2, value);
        }
        private int GetIndexByKeyLineNum(string key, int lineNum)
        {
            // Visits each occurrence of the key in turn, starting every search one past the
            // previous hit, and returns the first one whose rule info has the line number.
            for (int i = this.Keys.IndexOf(key); i != -1; i = this.Keys.IndexOf(key, i + 1))
            {
                if (GetLineNum(i) == lineNum) return i;
            }
            return -1;
        }



        public int Add(string key, CSSProperties cssProperties)
        {
          
            // Stores no rule info for this entry, so GetLineNum reports -1 for it.
            return Add(key, cssProperties, null);
        }
        /// <summary>
        /// Keys, Values and CSSRuleInfos always grow together; a null info is stored as is, so
        /// the three lists stay in step for every index.
        /// </summary>
        public int Add(string key, CSSProperties cssProperties, CSSRuleInfo cssRuleInfo)
        {
         
            this.Keys.Add(key);
            CSSRuleInfos.Add(cssRuleInfo);
            return Values.Add(cssProperties);
        }

        public void Remove(string key)
        {
            // Removes every entry with this key, not just the first, with a fresh IndexOf lookup
            // on each pass.
            while (ContainsKey(key))
            {
                int index = this.Keys.IndexOf(key);
                this.RemoveAt(index);
            }
        }
        /// <summary>
        /// Overrides the base removal so that the info list shrinks together with the key and value
        /// lists.
        /// </summary>
        public override void RemoveAt(int idx)
        {
          
            Keys.RemoveAt(idx);
            Values.RemoveAt(idx);
            CSSRuleInfos.RemoveAt(idx);
        }
        public void MoveTo(int index1, int index2)
        {
            // Equal indexes are a no-op; otherwise all three lists shift in the same way through
            // MoveArrayList.
            if (index1 == index2) return;
            MoveArrayList(Keys, index1, index2);
            MoveArrayList(Values, index1, index2);
            MoveArrayList(CSSRuleInfos, index1, index2);
        }

        /// <summary>
        /// Gets the line that the rule at.
        /// </summary>
        public int GetLineNum(int index)
        {
            // -1 marks a rule stored without info, and GetIndexByKeyLineNum with a lineNum of -1
            // matches such rules.
            CSSRuleInfo info = GetCSSRuleInfo(index);
            if (info == null) return -1;
            return info.LineNumberInFile;
        }

        /// <summary>
        /// 获取相同选择器个数
        /// </summary>
        public int GetSameSelectorNum(string selector, int lineNum)
        {
            int result = 0;
            for (int i = this.Count - 1; i >= 0; i--)
            {
                CSSProperties rss = this[i] as CSSProperties;
                if (rss.Selector == selector)
                {
                    if (rss.LineNum == lineNum) break;
                    result++;
                }
            }
            return result;
        }




        /// <summary>
        /// Gets the CSSRuleInfo of the first rule with the key.
        /// </summary>
        public CSSRuleInfo GetCSSRuleInfo(string key)
        {
            int index = IndexOf(key);
            if (index == -1) return null;
            return CSSRuleInfos[index] as CSSRuleInfo;
        }

        /// <summary>
        /// Gets the CSSRuleInfo at the special index.
        /// </summary>
        public CSSRuleInfo GetCSSRuleInfo(int index)
        {
            return CSSRuleInfos[index] as CSSRuleInfo;
        }

        public  string GetTakeEffectCSSText()
        {
            System.Text.StringBuilder stb = new System.Text.StringBuilder();
            foreach (string s in this.TakeEffectRuleProps.Keys)
            {
                // Emits each pending property as name:value; in the Hashtable's enumeration order,
                // so color mapped to red becomes color:red;.
                stb.AppendFormat("{0}:{1};", s, TakeEffectRuleProps[s]);
            }
            return stb.ToString();

        }

        public override string ToString()
        {
            System.Text.StringBuilder stb = new System.Text.StringBuilder();
            for (int i = 0; i < Count; i++)
            {
                // Each rule prints as its key, a line break and its CSS text in braces, for
                // example .a followed by {color:red}. A null CssText prints as empty braces, and
                // the trailing line break after the last rule is trimmed.
                stb.AppendFormat("{0}\r\n{{{1}}}\r\n",
                    Keys[i],
                    this[i].CssText == null ? string.Empty : this[i].CssText);
            }
            return stb.ToString().TrimEnd('\r', '\n');
        }

        internal RuleStyleInfoCollection Clone()
        {
            RuleStyleInfoCollection result = new RuleStyleInfoCollection();
            // The key list is copied shallowly, while each CSSProperties and non-null CSSRuleInfo
            // is cloned, so edits to the copy's rules do not reach this collection.
            result.Keys = (this.Keys.Clone() as ArrayList);
            foreach (CSSProperties item in this.Values)
            {
                result.Values.Add(item.Clone());
            }
         
            foreach (CSSRuleInfo item in this.CSSRuleInfos)
            {
                result.CSSRuleInfos.Add(item == null ? null : item.Clone());
            }
            // The element is shared with the copy, not duplicated.
            result.Element = Element;
            // Pending properties are copied entry by entry into the copy's own map.
            foreach (string key in TakeEffectRuleProps.Keys)
            {
                result.TakeEffectRuleProps.Add(key, this.TakeEffectRuleProps[key]);
            }
            return result;

        }

        /// <summary>
        /// Resets the rules and the element but leaves TakeEffectRuleProps as it is.
        /// </summary>
        internal override void Clear()
        {
            Keys.Clear();
            Values.Clear();
            CSSRuleInfos.Clear();
            Element = null;
         
        }   
    }
}
