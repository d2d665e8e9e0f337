using System.Windows.Forms;

namespace ThemeBuilder.CustomControls
{
    /// <summary>
    /// The unit list of the box model dialogs, as RibbonUnitTypeComboBox lists it on the ribbon.
    /// </summary>
    public class UnitTypeComboBox : ComboBox
    {
        public UnitTypeComboBox()
        {
            this.Items.AddRange(new object[] { "px", "pt", "in", "cm", "mm", "pc", "em", "ex", "%" });
        }
    }

    /// <summary>
    /// Size values of the padding editor: "inherit" and "(value)", as RibbonBaseSizeComboBox.
    /// </summary>
    public class BaseSizeComboBox : ComboBox
    {
        public BaseSizeComboBox()
        {
            this.AddItems();
        }

        protected virtual void AddItems()
        {
            this.Items.AddRange(new object[] { "inherit", "(value)" });
        }
    }

    /// <summary>
    /// Size values of the margin editor: "auto", then "inherit" and "(value)", as RibbonSizeComboBox.
    /// </summary>
    public class SizeComboBox : BaseSizeComboBox
    {
        protected override void AddItems()
        {
            this.Items.Add("auto");
            base.AddItems();
        }
    }

    /// <summary>
    /// Border widths: the CSS keywords "thin", "medium" and "thick", then "inherit" and "(value)".
    /// </summary>
    public class BorderSizeComboBox : BaseSizeComboBox
    {
        protected override void AddItems()
        {
            this.Items.AddRange(new object[] { "thin", "medium", "thick" });
            base.AddItems();
        }
    }
}
