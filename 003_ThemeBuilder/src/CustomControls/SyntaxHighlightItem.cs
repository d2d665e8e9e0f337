/*
 * Describes one highlighting rule as a name, a set of regular-expression patterns and a color for
 * their matches. FindAllSegments runs each pattern case-insensitively over a text and records
 * every match as a start and a length within that text. The highlighting box then offsets those
 * segments by the text's position and colors them.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Drawing;
using System.Text.RegularExpressions;
namespace ThemeBuilder.CustomControls
{
    /// <summary>
    /// 定义一种语法高亮的规则，如语法名为Comments, 定义为/* */则相当于添加了一个注释高亮规则。
    /// </summary>
    [Serializable]
    public class SyntaxHighlightItem
    {
        public SyntaxHighlightItem()
        {
           
            
        }

        public SyntaxHighlightItem(string name, string[] definition, Color foreColor)
        {
            Name = name;
            Definition = definition;
            ForeColor = foreColor;
        }

        private string _name;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        private string[] _definition;
       /// <summary>
       /// 定义语法规则。
       /// </summary>
        public string[] Definition
        {
            get { return _definition; }
            set { _definition = value; }
        }

        /// <summary>
        /// Matches are colored black unless another color is given.
        /// </summary>
        private Color _foreColor = Color.Black;
        public Color ForeColor
        {
            get { return _foreColor; }
            set { _foreColor = value; }
        }

        private List<SyntaxHighlightSegment> _allSegments;
        /// <summary>
        /// 所有找到的符合语法规则的字段
        /// </summary>
        public List<SyntaxHighlightSegment> AllSegments
        {
            get { return _allSegments; }
            set { _allSegments = value; }
        }
        public virtual List<SyntaxHighlightSegment> FindAllSegments(string text)
        {
            // The list is replaced on every call, so AllSegments holds only the matches from the
            // latest text.
            AllSegments = new List<SyntaxHighlightSegment>();
            foreach (string pattern in this.Definition)
            {
                System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex(pattern, RegexOptions.IgnoreCase);
                MatchCollection all = rx.Matches(text);
                // Segments from different patterns are appended in pattern order and may overlap.
                // For example, the pattern \d+ on "a12b3" adds (1,2) and (4,1).
                foreach (Match match in all)
                {
                    AllSegments.Add(new SyntaxHighlightSegment(match.Index, match.Length));
                }

            }

            return AllSegments;
        }
    }
}
