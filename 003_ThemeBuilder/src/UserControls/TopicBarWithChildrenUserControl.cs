/*
 * Lays child controls out under the pages of a topic bar, one control per page, and moves them by
 * hand as pages collapse, expand, scroll or resize. AddChildControls2TopicBar runs first: it
 * stores the collection, adds a page for each key and stacks the controls at fixed vertical steps.
 * The event handlers then shift the stored controls by a page's height, the scroll delta or a
 * width change. They rely on the collection order matching the page order.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ThemeBuilder.UserControls
{
    public partial class TopicBarWithChildrenUserControl : UserControl
    {
        public TopicBarWithChildrenUserControl()
        {
            InitializeComponent();
        }

        
        /// <summary>
        /// Pixel height of a page caption; each child is placed this far below the caption it
        /// belongs to.
        /// </summary>
        private const int CONST_TOPICPAGE_CAPTIONHEIGHT = 21;

        private KeyCollection _childControls;

        /// <summary>
        /// Created on first use, so a handler that fires before any children are added sees an
        /// empty collection.
        /// </summary>
        private KeyCollection ChildControls
        {
            get
            {
                if (_childControls == null)
                {
                    _childControls = new KeyCollection();
                }

                return _childControls;
            }
        }

        private bool _childControlAutoSize = true;
        internal bool ChildControlAutoSize
        {
            get { return _childControlAutoSize; }
            set { _childControlAutoSize = value; }
        }

        

        internal C1.Win.C1Command.C1TopicBar TopicBar
        {
            get
            {
                return topicBar;
            }
        }

        /// <summary>
        /// Example: children 60, 75 and 50 high give iMaxHeight 75. With auto-size the page padding
        /// becomes 37 above and 38 below, and the tops are 21, 117 and 213, each step being 75 plus
        /// the 21-pixel caption.
        /// </summary>
        internal void AddChildControls2TopicBar(KeyCollection childControls)
        {
            int top = CONST_TOPICPAGE_CAPTIONHEIGHT;
            int count = childControls.Count;
            if (count > 0)
            {
                // The collection is kept only when it is non-empty; an empty one leaves any
                // earlier children in place.
                _childControls = childControls;
            }

            int iMaxHeight = (childControls[0] as Control).Height;

            foreach (string key in childControls.Keys)
            {
                Control oControl = childControls[key] as Control;
                if (iMaxHeight < oControl.Height)
                {
                    iMaxHeight = oControl.Height;
                }
            }

            if (ChildControlAutoSize)
            {
                topicBar.PagePadding = new Padding(100, iMaxHeight / 2, 100, iMaxHeight - iMaxHeight / 2);
            }
            
            
            for (int i = 0; i < count; i++)
            {
                C1.Win.C1Command.C1TopicPage tp = new C1.Win.C1Command.C1TopicPage();
                tp.Text = childControls.Keys[i].ToString();
                topicBar.Pages.Add(tp);
                Control oControlCur = childControls[i] as Control;
                oControlCur.Location = new Point(0, top);
                if (ChildControlAutoSize)
                {
                    oControlCur.Size = new Size(topicBar.DisplayRectangle.Width, iMaxHeight);
                }
                else
                {
                    // Without auto-size the height comes from the padding's vertical total, but
                    // the next top still steps by iMaxHeight.
                    oControlCur.Height = topicBar.PagePadding.Vertical;
                }
                top += iMaxHeight + CONST_TOPICPAGE_CAPTIONHEIGHT;
                this.Controls.Add(oControlCur);
                // The topic bar fills this control, so each child is brought to the front to draw
                // over its page.
                oControlCur.BringToFront();
            }

            // The width is recorded so that SizeChanged reacts only when the display width really
            // changes.
            _displayWidth = topicBar.DisplayRectangle.Width;
        }

        private int _displayWidth;

        /// <summary>
        /// Hides the child at the collapsed page's index and moves every later child up by that
        /// child's height; expanding reverses the shift.
        /// </summary>
        private void TopicBar_PageCollapsed(object sender, C1.Win.C1Command.C1TopicBarPageEventArgs e)
        {
            Control targetControl = ChildControls[e.Page.Index] as Control;
            targetControl.Visible = false;
            for (int i = e.Page.Index + 1; i < ChildControls.Count; i++)
            {
                int newTop = (ChildControls[i] as Control).Location.Y - targetControl.Height;
                (ChildControls[i] as Control).Location = new Point(0, newTop);
            }
        }

        private void TopicBar_PageExpanded(object sender, C1.Win.C1Command.C1TopicBarPageEventArgs e)
        {
            Control targetControl = ChildControls[e.Page.Index] as Control;
            targetControl.Visible = true;
            for (int i = e.Page.Index + 1; i < ChildControls.Count; i++)
            {
                int newTop = (ChildControls[i] as Control).Location.Y + targetControl.Height;
                (ChildControls[i] as Control).Location = new Point(0, newTop);
            }
        }

        /// <summary>
        /// Moves every child by the scroll delta: a scroll from 0 to 30 lifts each child 30 pixels.
        /// </summary>
        private void topicBar_Scroll(object sender, ScrollEventArgs e)
        {
            foreach (Control oControl in ChildControls.Values)
            {
                int iNewLocation = e.NewValue - e.OldValue;
                oControl.Location = new Point(0, oControl.Location.Y - iNewLocation);
            }
        }

        private void topicBar_SizeChanged(object sender, EventArgs e)
        {
            Rectangle oDisplayRec = topicBar.DisplayRectangle;
            if (oDisplayRec.Width != _displayWidth)
            {
                _displayWidth = topicBar.DisplayRectangle.Width;
                int iOffset = 0;
                if (ChildControls.Count > 1)
                {
                    // The offset returns the first child to caption height: a first child at top 5
                    // gives +16. It is applied to every child only while no vertical scroll bar
                    // shows.
                    iOffset = CONST_TOPICPAGE_CAPTIONHEIGHT - (ChildControls[0] as Control).Location.Y;
                }

                foreach (Control oControl in ChildControls.Values)
                {
                    oControl.Width = topicBar.DisplayRectangle.Width;
                    if (!topicBar.VerticalScroll.Visible)
                    {
                        oControl.Location = new Point(0, oControl.Location.Y + iOffset);
                    }
                }                
            }
        }

    }
}
