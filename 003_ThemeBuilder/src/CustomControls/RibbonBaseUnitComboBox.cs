/*
 * Builds ribbon drop-down lists of fixed choices: length units, size keywords, box sides, and a
 * font picker that previews each installed family in its own face. The unit and size boxes share
 * one construction path: the base constructor calls the virtual AddItems and then sets
 * MaxDropDownItems. Each size subclass adds its own leading keyword before calling the shared base
 * list. The font box rebuilds its whole list on every drop-down and paints each entry itself,
 * shortening names that do not fit the fixed item width.
 */
using System;
using System.Collections.Generic;
using C1.Win.C1Ribbon;
using System.Drawing;

namespace ThemeBuilder.CustomControls
{
    public class RibbonBaseUnitComboBox : RibbonComboBox
    {
        /// <summary>
        /// Hook for filling Items; the base version adds nothing. It is called from the base
        /// constructor, so an override runs before any derived constructor body and must not rely
        /// on state that body sets.
        /// </summary>
        public virtual void AddItems()
        {

        }

        public RibbonBaseUnitComboBox()
        {
            this.AddItems();
            this.MaxDropDownItems = 10;
        }
    }

    /// <summary>
    /// Does not override AddItems, so the base constructor adds nothing and all nine buttons come
    /// from this constructor body, which runs after MaxDropDownItems is already 10.
    /// </summary>
    public class RibbonUnitTypeComboBox : RibbonBaseUnitComboBox
    {
        public RibbonUnitTypeComboBox()
        {
            RibbonButton btn1 = new RibbonButton();
            RibbonButton btn2 = new RibbonButton();
            RibbonButton btn3 = new RibbonButton();
            RibbonButton btn4 = new RibbonButton();
            RibbonButton btn5 = new RibbonButton();
            RibbonButton btn6 = new RibbonButton();
            RibbonButton btn7 = new RibbonButton();
            RibbonButton btn8 = new RibbonButton();
            RibbonButton btn9 = new RibbonButton();

            btn1.Name = "ribbonButton1";
            btn1.Text = "px";
            // 
            // ribbonButton2
            // 
            btn2.Name = "ribbonButton2";
            btn2.Text = "pt";
            // 
            // ribbonButton3
            // 
            btn3.Name = "ribbonButton3";
            btn3.Text = "in";
            // 
            // ribbonButton4
            // 
            btn4.Name = "ribbonButton4";
            btn4.Text = "cm";
            // 
            // ribbonButton5
            // 
            btn5.Name = "ribbonButton5";
            btn5.Text = "mm";
            // 
            // ribbonButton6
            // 
            btn6.Name = "ribbonButton6";
            btn6.Text = "pc";
            // 
            // ribbonButton7
            // 
            btn7.Name = "ribbonButton7";
            btn7.Text = "em";
            // 
            // ribbonButton8
            // 
            btn8.Name = "ribbonButton8";
            btn8.Text = "ex";
            // 
            // ribbonButton9
            // 
            btn9.Name = "ribbonButton9";
            btn9.Text = "%";

            // Insertion order is list order: px, pt, in, cm, mm, pc, em, ex, %.
            this.Items.Add(btn1);
            this.Items.Add(btn2);
            this.Items.Add(btn3);
            this.Items.Add(btn4);
            this.Items.Add(btn5);
            this.Items.Add(btn6);
            this.Items.Add(btn7);
            this.Items.Add(btn8);
            this.Items.Add(btn9);
            this.TextAreaWidth = 18;
        }
    }

    /// <summary>
    /// Supplies the shared tail of the size lists; both subclasses add their own keyword first and
    /// then call this, so inherit and (value) end their lists.
    /// </summary>
    public class RibbonBaseSizeComboBox : RibbonBaseUnitComboBox
    {
        public override void AddItems()
        {
            RibbonButton btn1 = new RibbonButton();
            RibbonButton btn2 = new RibbonButton();
            btn1.Name = "ribbonButton1";
            btn1.Text = "inherit";
            btn2.Name = "ribbonButton2";
            btn2.Text = "(value)";

            this.Items.Add(btn1);
            this.Items.Add(btn2);
        }

        public RibbonBaseSizeComboBox()
            : base()
        {
        }
    }

    public class RibbonSizeComboBox : RibbonBaseSizeComboBox
    {
        public override void AddItems()
        {
            RibbonButton btnAuto = new RibbonButton();
            btnAuto.Name = "ribbonButton1";
            btnAuto.Text = "auto";
            this.Items.Add(btnAuto);

            // Calling the base after adding auto gives the order auto, inherit, (value); calling
            // it first would put auto last.
            base.AddItems();
        }

        public RibbonSizeComboBox()
            : base()
        {
        }
    }

    public class RibbonBlockSizeComboBox : RibbonBaseSizeComboBox
    {
        public override void AddItems()
        {
            RibbonButton btnNormal = new RibbonButton();
            btnNormal.Name = "ribbonButton1";
            btnNormal.Text = "normal";
            this.Items.Add(btnNormal);

            // Same pattern as the size box, giving normal, inherit, (value).
            base.AddItems();
        }

        public RibbonBlockSizeComboBox()
            : base()
        {
        }
    }

    /// <summary>
    /// Not derived from RibbonBaseUnitComboBox, so it fills its seven items and sets
    /// MaxDropDownItems itself.
    /// </summary>
    public class RibbonSidesComboBox : RibbonComboBox
    {
        public RibbonSidesComboBox()
        {
            RibbonButton btnAll = new RibbonButton();
            RibbonButton btnTop = new RibbonButton();
            RibbonButton btnRight = new RibbonButton();
            RibbonButton btnBottom = new RibbonButton();
            RibbonButton btnLeft = new RibbonButton();
            RibbonButton btnTopAndBottom = new RibbonButton();
            RibbonButton btnRightAndLeft = new RibbonButton();

            btnAll.Name = "ribbonButton1";
            btnAll.Text = "all";

            btnTop.Name = "ribbonButton2";
            btnTop.Text = "top";

            btnRight.Name = "ribbonButton3";
            btnRight.Text = "right";

            btnBottom.Name = "ribbonButton4";
            btnBottom.Text = "bottom";

            btnLeft.Name = "ribbonButton5";
            btnLeft.Text = "left";

            btnTopAndBottom.Name = "ribbonButton6";
            btnTopAndBottom.Text = "top & bottom";

            btnRightAndLeft.Name = "ribbonButton7";
            btnRightAndLeft.Text = "right & left";

            this.Items.Add(btnAll);
            this.Items.Add(btnTop);
            this.Items.Add(btnRight);
            this.Items.Add(btnBottom);
            this.Items.Add(btnLeft);
            this.Items.Add(btnTopAndBottom);
            this.Items.Add(btnRightAndLeft);

            this.MaxDropDownItems = 10;
        }
    }

    public class RibbonFontComboBoxEx : RibbonComboBox
    {
        public RibbonFontComboBoxEx()
        {
        }

        protected override void OnDropDown(EventArgs e)
        {
            // Clearing first makes each opening rebuild the list, so entries are not duplicated
            // and fonts installed since the last opening appear.
            this.Items.Clear();

            // Resulting layout: a Font Stacks label, the 21 stack entries, a Fonts label, then the
            // installed families.
            this.Items.Add(new RibbonLabel("Font Stacks"));

            string[] fontStacks = new string[] { "Arial, \"Helvetica Neue\", Helvetica, sans-serif",  
                        "Baskerville, \"Times New Roman\", Times, serif", "Cambria, Georgia, Times, \"Times New Roman\", serif", "\"Century Gothic\", \"Apple Gothic\", sans-serif",  
                        "Consolas, \"Lucida Console\", Monaco, monospace", "\"Courier New\", Courier, monospace",  
                        "\"Franklin Gothic Medium\", \"Arial Narrow Bold\", Arial, sans-serif", "Futura, \"Century Gothic\", AppleGothic, sans-serif",  
                        "Garamond, \"Hoefler Text\", Times New Roman, Times, serif",  
                        "Geneva, \"Lucida Sans\", \"Lucida Grande\", \"Lucida Sans Unicode\", Verdana, sans-serif",  
                        "Georgia, Palatino,\" Palatino Linotype\", Times, \"Times New Roman\", serif", "\"Gill Sans\", Calibri, \"Trebuchet MS\", sans-serif",  
                        "\"Helvetica Neue\", Arial, Helvetica, sans-serif", "Impact, Haettenschweiler, \"Arial Narrow Bold\", sans-serif",  
                        "\"Lucida Sans\", \"Lucida Grande\", \"Lucida Sans Unicode\", sans-serif",  
                        "Palatino, \"Palatino Linotype\", Georgia, Times, \"Times New Roman\", serif",  
                        "Segoe UI, Myriad, Myriad Pro, Calibri, Arial, sans-serif", "Tahoma, Geneva, Verdana",  
                        "Times, \"Times New Roman\", Georgia, serif",  
                        "\"Trebuchet MS\", \"Lucida Sans Unicode\", \"Lucida Grande\", \"Lucida Sans\", Arial, sans-serif",  
                        "Verdana, Geneva, Tahoma, sans-serif" };

            RibbonButton btn;
            foreach (string fontName in fontStacks)
            {
                // Stack entries get no SmallImage; btn_DrawItem uses that to draw them in the
                // standard font instead of building a Font from a comma-separated list.
                btn = new RibbonButton(fontName);
                btn.OwnerDraw = true;
                btn.DrawItem += new DrawItemEventHandler(btn_DrawItem);
                btn.MeasureItem += new MeasureItemEventHandler(btn_MeasureItem);
                this.Items.Add(btn);
            }

            this.Items.Add(new RibbonLabel("Fonts"));

            foreach (FontFamily fm in FontFamily.Families)
            {
                // Families without a Regular style are skipped because btn_DrawItem creates the
                // preview with FontStyle.Regular.
                if (fm.IsStyleAvailable(FontStyle.Regular))
                {
                    btn = new RibbonButton(fm.Name);
                    // The image marks a real family: only entries with an image are previewed in
                    // their own face.
                    btn.SmallImage = ThemeBuilder.Properties.Resources.FontFamily;
                    btn.OwnerDraw = true;
                    btn.DrawItem += new DrawItemEventHandler(btn_DrawItem);
                    btn.MeasureItem += new MeasureItemEventHandler(btn_MeasureItem);
                    this.Items.Add(btn);
                }
            }

            // Called after the rebuild so the base drop-down handling works on the new items.
            base.OnDropDown(e);
        }

        /// <summary>
        /// These listed names, plus any name containing Symbol or Wingdings, are drawn in the
        /// standard font rather than their own face.
        /// </summary>
        private bool ShouldDrawUsingStandardFont(string fontName)
        {
            return fontName == "Marlett" || fontName == "MS Outlook" || 
                    fontName == "MS Reference Specialty" || fontName == "MT Extra" || 
                    fontName.Contains("Symbol") || fontName == "Vijaya" || fontName == "Webdings" || 
                    fontName.Contains("Wingdings") || fontName == "ZWAdobeF";
        }

        /// <summary>
        /// Returns a font owned by an item or by the system, so btn_DrawItem never disposes it.
        /// </summary>
        private Font GetFont(RibbonItem item)
        {
            //look for a Font through the ancestry hierarchy else default to 
            //    the system message box font
            for (; item != null && item.Font == null;
                item = item.Parent as RibbonItem)
            { }

            if (item == null)
                return SystemFonts.MessageBoxFont;

            return item.Font;
        }

        private void btn_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            // Same width for every entry; names longer than that are shortened in btn_DrawItem.
            e.ItemWidth = 220;
        }

        /// <summary>
        /// One static format shared by all instances for both measuring and drawing, so the fit
        /// test and the painted text agree: no wrapping, vertically centred.
        /// </summary>
        private static StringFormat _sf;

        static RibbonFontComboBoxEx()
        {
            _sf = new StringFormat();
            _sf.FormatFlags |= StringFormatFlags.NoWrap;
            _sf.LineAlignment = StringAlignment.Center;
        }

        private void btn_DrawItem(object sender, DrawItemEventArgs e)
        {
            RibbonButton button = (sender as RibbonButton);
            e.DrawBackground();
            Font font = null;
            bool ownner = false;
            Image smallImage = button.SmallImage;

            RectangleF rc = new RectangleF();

            // left serves as the text indent and, in the fit test below, also as the right margin.
            int left = 3;

            if (smallImage != null)
            {
                if (this.ShouldDrawUsingStandardFont(button.Text))
                {
                    font = this.GetFont(this);
                }
                else
                {
                    // 11-point preview in the family itself; it is created here, so ownner marks
                    // it for disposal at the end.
                    font = new Font(button.Text, 11, FontStyle.Regular);
                    ownner = true;
                }
                // The image sits 3 px in and is centred vertically; left then becomes 3 plus the
                // image width, so the text starts after it.
                e.Graphics.DrawImage(smallImage, e.Bounds.X+3, e.Bounds.Y + (e.Bounds.Height - smallImage.Height) / 2, smallImage.Width , smallImage.Height);
                left += smallImage.Width;
            }
            else 
            {
                font = this.GetFont(this);
            }
            
            string text = button.Text;
            SizeF size = e.Graphics.MeasureString(text, font, new PointF(0f, 0f), _sf);
            // Drops one character at a time until the text fits between left and Bounds.Right -
            // left. Example: Bounds.X 0, width 220 and a 16 px image give left 19, so the text
            // must measure at most 182 px; an empty string ends the loop.
            while (text.Length > 0 && e.Bounds.X + left + size.Width > e.Bounds.Right - left)
            {
                text = text.Remove(text.Length - 1);
                size = e.Graphics.MeasureString(text, font, new PointF(0f, 0f), _sf);
            }

            

            if (!text.Equals(button.Text))
            {
                // Three more characters become "..." and the full name goes to the tooltip; a text
                // of fewer than three characters is replaced whole.
                text = text.Remove(Math.Max(0, text.Length - 3)) + "...";
                button.ToolTip = button.Text;
            }


            // The text rectangle runs from left to the item's right edge; vertical centring comes
            // from _sf.
            rc.X = e.Bounds.X + left;
            rc.Width = e.Bounds.Width - left;
            rc.Y = e.Bounds.Y;
            rc.Height = e.Bounds.Height;

            using(var brush = new SolidBrush(e.ForeColor))
                e.Graphics.DrawString(text, font, brush, rc, _sf);

            // Only a font created in this method is disposed; GetFont's result belongs to someone
            // else.
            if (ownner)
            {
                font.Dispose();
            }
        }
    }
}
