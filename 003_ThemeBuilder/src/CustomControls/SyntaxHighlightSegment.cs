using System.Drawing;
namespace ThemeBuilder.CustomControls
{
    /// <summary>
    /// Represents a segment of a string.
    /// </summary>
    public class SyntaxHighlightSegment
    {
        /// <summary>
        /// -1 marks a segment whose position was never set.
        /// </summary>
        private int _start = -1;
        /// <summary>
        /// The beginning of the segment
        /// </summary>
        public int Start
        {
            get { return _start; }
            set { _start = value; }
        }
        private int _length = -1;
        /// <summary>
        /// The length of the segment: 0 or greater
        /// </summary>
        public int Length
        {
            get { return _length; }
            set { _length = value; }
        }

        /// <summary>
        /// Not read when painting; the highlight item's ForeColor is used instead.
        /// </summary>
        private Color _color = Color.Black;

        public Color Color
        {
            get { return _color; }
            set { _color = value; }
        }

        public SyntaxHighlightSegment(int start, int length)
        {
            Start = start;
            Length = length;
        }
        public SyntaxHighlightSegment(int start, int length, Color color)
        {
            Start = start;
            Length = length;
            Color = color;
        }
    }
}
