/*
 * Extends the file-name editor so that a chosen image path comes back wrapped as a CSS url()
 * value. The open dialog is limited to common image types, with an all-files fallback.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ThemeBuilder.CssHelper
{
  /// <summary>
  /// Summary description for ImageUrlEditor.
  /// </summary>
  public class ImageUrlEditor : FileNameEditor
  {

    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {        
      object result = base.EditValue(context, provider, value);     
      // Only a non-empty string is wrapped; for example, a.png becomes url(a.png). Any other
      // result is returned as the base editor gave it.
      if (result is string)
      {
        string originalValue = result as string;
        if (originalValue.Length > 0)
        {          
          string s = string.Format("url({0})", originalValue);
          result = s;         
        }
      }
      return result;
    }
    /// <summary>
    /// Initialize the Open file dialog with the filters you would like
    /// </summary>
    /// <param name="openFileDialog"></param>
    protected override void InitializeDialog(OpenFileDialog openFileDialog)
    {
      // The base setup runs first, so the filter and title set below replace its defaults.
      base.InitializeDialog(openFileDialog);

      openFileDialog.Filter = "Image Files (*.gif;*.jpg;*.jpeg;*.bmp;*.png;*.tif)|*.gif;*.jpg;*.jpeg;*.bmp;*.png;*.tif|All Files(*.*)|*.*";
      openFileDialog.Title = "Select Image File";
    }

  }
}
