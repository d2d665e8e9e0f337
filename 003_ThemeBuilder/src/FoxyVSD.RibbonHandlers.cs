/*
 * Ribbon handlers for the designer form. Events raised by VSDBehaviors (style activated or
 * renamed, CSS property changed, text selection, rule enable state) are mirrored into ribbon
 * controls, and ribbon clicks for clipboard, find and replace, undo and redo, zoom, save and
 * dialogs are forwarded to VSDBehaviors or the active RichTextBox. Several flags are shared
 * between handlers. ShouldRaiseEvent suppresses re-entrant handling while code writes controls,
 * and CssProperties holds the current selector's properties and is nulled whenever the view
 * resets. _isHSLProcessing routes undo and redo to the HSL filter instead of CSS history, and
 * _isFindOrReplaceDialogShown keeps a single find or replace dialog open.
 */
using System;
using System.Xml.XPath;
using System.Drawing.Imaging;
using System.Diagnostics;

using System.Windows.Forms;

using ThemeBuilder.Properties;
using ThemeBuilder.CssHelper;
using ThemeBuilder.Utilities;
using ThemeBuilder.Views;

using C1.Util.Licensing;
using C1.Win.C1Ribbon;
using ThemeBuilder.CustomControls;

namespace ThemeBuilder
{
	public partial class FoxyVSD : C1.Win.C1Ribbon.C1RibbonForm
	{
		#region ** private methods

		/// <summary>
		/// Returns early when the args or either name is empty. Otherwise it clears the ribbon and
		/// points the image browser at the style's Images folder, for example style "Blue" and
		/// control "Grid" give {working path}\Blue\Grid\Images. It then records the style path in
		/// the recent list, capped at _options.MaxRecentVisualStyles.
		/// </summary>
		private void VSDBehaviors_VisualStyleActivated(object sender, VisualStyleActivatedEventArgs eArgs)
		{
			if (eArgs == null || eArgs.VisualStyle.Equals(String.Empty) || eArgs.ControlName.Equals(String.Empty))
				return;
			ResetRibbonButtons();

			string WorkingImageDir = $@"{FoxyVSDHelper.VisualStyleWorkingPath}\{eArgs.VisualStyle}\{eArgs.ControlName}\Images";
			InitializeImageBrowserDirectory(WorkingImageDir);

			//Update Recent VS
			RecentVisualStyles.Update(eArgs.VisualStylePath, _options.MaxRecentVisualStyles);
		}

		/// <summary>
		/// Drops the current properties and blanks every CSS field, resetting each unit box to "px"
		/// and disabling it. ShouldRaiseEvent stays false while the fields are written and is
		/// restored to true at the end, so handlers that check it skip their work meanwhile.
		/// </summary>
		private void ResetRibbonButtons()
		{
			CssProperties = null;
			ResetToggleButton();
			ShouldRaiseEvent = false;
			rbfontFamily.Text = "";
			rbfontSize.Text = "";
			rbfontSizeUnit.Text = "px";
			rbfontSizeUnit.Enabled = false;
			rbcolor.Text = "";
			rbfontWeight.Text = "";
			rbbackgroundColor.Text = "";
			rbbackgroundImage.Text = "";
			rbbackgroundPositionX.Text = "";
			rbbackgroundPositionXUnit.Text = "px";
			rbbackgroundPositionXUnit.Enabled = false;
			rbbackgroundPositionY.Text = "";
			rbbackgroundPositionYUnit.Text = "px";
			rbbackgroundPositionYUnit.Enabled = false;
			rbborderWidth.Text = "";
			rbborderWidthUnit.Text = "px";
			rbborderWidthUnit.Enabled = false;
			rbborderStyle.Text = "";
			rbborderColor.Text = "";
			rbwidth.Text = "";
			rbwidthUnit.Text = "px";
			rbwidthUnit.Enabled = false;
			rbheight.Text = "";
			rbheightUnit.Text = "px";
			rbheightUnit.Enabled = false;
			rbletterSpacing.Text = "";
			rbletterSpacingUnit.Text = "px";
			rbletterSpacingUnit.Enabled = false;
			rbwordSpacing.Text = "";
			rbwordSpacingUnit.Text = "px";
			rbwordSpacingUnit.Enabled = false;
			rblineHeight.Text = "";
			rblineHeightUnit.Text = "px";
			rblineHeightUnit.Enabled = false;
			rbtextIndent.Text = "";
			rbtextIndentUnit.Text = "px";
			rbtextIndentUnit.Enabled = false;
			rbverticalAlign.Text = "";
			rbverticalAlignUnit.Text = "px";
			rbverticalAlignUnit.Enabled = false;
			rbwhiteSpace.Text = "";
			rbpadding.Text = "";
			rbpaddingUnit.Text = "px";
			rbpaddingUnit.Enabled = false;
			rbmargin.Text = "";
			rbmarginUnit.Text = "px";
			rbmarginUnit.Enabled = false;
			rbstyleFloat.Text = "";
			rboverFlow.Text = "";
			rbclear.Text = "";
			rbdisplay.Text = "";
			rbvisibility.Text = "";
			rbposition.Text = "";
			rbzIndex.Text = "";
			rbtop.Text = "";
			rbtopUnit.Text = "px";
			rbtopUnit.Enabled = false;
			rbleft.Text = "";
			rbleftUnit.Text = "px";
			rbleftUnit.Enabled = false;
			rbright.Text = "";
			rbrightUnit.Text = "px";
			rbrightUnit.Enabled = false;
			rbbottom.Text = "";
			rbbottomUnit.Text = "px";
			rbbottomUnit.Enabled = false;
			ShouldRaiseEvent = true;
		}

		private void VSDBehaviors_SelectionChanged(object sender, EventArgs e)
		{
			// Only a RichTextBox sender counts, and Cut and Copy are enabled only while its
			// selection is non-empty.
			if (!(sender is RichTextBox))
				return;
			RichTextBox rtb = sender as RichTextBox;
			bool enableButtons =  (rtb.SelectedText.Length > 0);
			rbCut.Enabled = enableButtons;
			rbCopy.Enabled = enableButtons;
		}

		private void VSDBehaviors_CSSPropertyChanged(object sender, CSSPropertyChangedEventArgs e)
		{
			// A null property event means no rule is selected, so the ribbon is cleared instead of
			// refreshed.
			if (e.IsNull)
			{
				CssProperties = null;
				ResetRibbonButtons();
				return;
			}
			rbBtnQATUndo.Enabled = e.CanUndo;
			rbBtnQATRedo.Enabled = e.CanRedo;
			// Any CSS change sends later undo and redo back to CSS history rather than the HSL
			// filter.
			_isHSLProcessing = false;
			if (!ShouldRaiseEvent)
				return;
			// A change that came from the ribbon itself is already shown there, so no refresh is
			// needed; refreshes are also skipped while suppression is on.
			if (e.EventInvoker == CSSChangedInvoker.Ribbon)
				return;

			RefreshRibbonControls();
		}

		private void VSDBehaviors_VisualStyleChanged(object sender, VisualStyleChangedEventArgs eArgs)
		{
			// A delete with no control names removes the whole style from the recent list. A
			// delete with names removes each "style\control" entry, such as "Blue\Grid". Every
			// other action is handled as a rename.
			if (eArgs.Action == VisualStyleAction.Delete && eArgs.ControlNames == null)
			{
				RecentVisualStyles.Remove(eArgs.OldVisualStyle);
			}
			else if (eArgs.Action == VisualStyleAction.Delete)
			{
				foreach (string s in eArgs.ControlNames)
					RecentVisualStyles.Remove(String.Format("{0}\\{1}", eArgs.OldVisualStyle, s));
			}
			else
			{
				RecentVisualStyles.Rename(eArgs.OldVisualStyle, eArgs.NewVisualStyle, _options.MaxRecentVisualStyles);
			}
		}
		private void VSDBehaviors_DOMInspectorStateChanged(object sender, EventArgs e)
		{
			rbTBtnDOMInspector.Pressed = false;
			rbTBtnDOMInspectorSmall.Pressed = false;
		}

		private void VSDBehaviors_RuleStyleEnableStateChanged(object sender, RuleStyleEnabledStateChangedEventArgs eArgs)
		{
			SetRibbonEnabled(eArgs.Enabled, eArgs.ViewMode);
		}

		/// <summary>
		/// Tabs, the refresh button and the status bar follow the enabled value. In code view with
		/// editing disabled, Home stays enabled and selected with its style groups, HSL, DOM
		/// inspector and refresh turned off, and the status bar stays usable. In any other case the
		/// groups are enabled, though the tabs holding them may still be disabled.
		/// </summary>
		private void SetRibbonEnabled(bool enabled, ViewMode viewMode)
		{
			tabHome.Enabled = enabled;
			tabLayout.Enabled = enabled;
			tabTypography.Enabled = enabled;
			tabBox.Enabled = enabled;
			tabBackground.Enabled = enabled;
			rbBtnRefresh.Enabled = enabled;
			c1StatusBar1.Enabled = enabled;
			if (viewMode == ViewMode.Code && !enabled)
			{
				tabHome.Enabled = true;
				rbgFont.Enabled = false;
				rbgBackground.Enabled = false;
				rbgBorder.Enabled = false;
				rbgDimensions.Enabled = false;
				rbBtnHSL.Enabled = false;
				rbTBtnDOMInspector.Enabled = false;
				rbBtnRefresh.Enabled = false;
				tabHome.Selected = true;
				c1StatusBar1.Enabled = true;
			}
			else
			{
				rbgFont.Enabled = true;
				rbgBackground.Enabled = true;
				rbgBorder.Enabled = true;
				rbgDimensions.Enabled = true;
				rbBtnHSL.Enabled = true;
				rbTBtnDOMInspector.Enabled = true;
				rbBtnRefresh.Enabled = true;
			}
		}

		private void rbCut_Click(object sender, EventArgs e)
		{
			RichTextBox rtb = ActiveRichTextBox;
			if (rtb == null) return;
			rtb.Cut();
		}

		private void rbCopy_Click(object sender, EventArgs e)
		{
			RichTextBox rtb = ActiveRichTextBox;
			if (rtb == null) return;
			rtb.Copy();
		}

		private void rbPaste_Click(object sender, EventArgs e)
		{
			RichTextBox rtb = ActiveRichTextBox;
			if (rtb == null) return;
			rtb.Paste();
		}

		private void rbBtnFind_Click(object sender, EventArgs e)
		{
			RichTextBox rtb = ActiveRichTextBox;
			if (rtb == null) return;
			// Only one find or replace dialog may be open at a time. The modeless dialog is owned
			// by this form, and its Hidden event clears the flag.
			if (_isFindOrReplaceDialogShown)
				return;
			FindDialog findDlg = new FindDialog();
			findDlg.ShowInTaskbar = false;
			findDlg.Owner = this;
			findDlg.Show();
			findDlg.Hidden += new EventHandler(findReplaceDlg_Hidden);
			_isFindOrReplaceDialogShown = true;
		}

		void findReplaceDlg_Hidden(object sender, EventArgs e)
		{
			_isFindOrReplaceDialogShown = false;
		}

		private void rbBtnReplace_Click(object sender, EventArgs e)
		{
			RichTextBox rtb = ActiveRichTextBox;
			if (rtb == null) return;
			if (_isFindOrReplaceDialogShown)
				return;
			ReplaceDialog replaceDlg = new ReplaceDialog();
			replaceDlg.ShowInTaskbar = false;
			replaceDlg.Owner = this;
			replaceDlg.Show();
			replaceDlg.Hidden += new EventHandler(findReplaceDlg_Hidden);
			_isFindOrReplaceDialogShown = true;
		}

		private void rbBtnClearStyle_Click(object sender, EventArgs e)
		{
			RichTextBox rtb = ActiveRichTextBox;
			if (rtb == null) return;
			// Clearing needs a selected selector, so an error is shown and nothing changes when
			// none is loaded. Answering No to the confirmation also leaves the style as it is.
			if (CssProperties == null)
			{
				string message = Resources.MsgSelectSelectorBeforeClear;
				MessageBox.Show(message, "Foxy for ASP.NET", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			string messageConfirmClear = Resources.MsgConfirmClearStyle;
			if (MessageBox.Show(messageConfirmClear, "Foxy for ASP.NET", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
				return;
			CssProperties.ParseCssText("", CSSChangedInvoker.All);
		}

		private void rbTBtnDOMInspector_Click(object sender, EventArgs e)
		{
			VSDBehaviors.ToggleDOMInspector();
		}

		/// <summary>
		/// The large and small DOM inspector buttons mirror each other. Suppression is on while one
		/// is copied so the other's PressedChanged returns early, and the equal-state check also
		/// stops any loop.
		/// </summary>
		private void rbTBtnDOMInspectorSmall_PressedChanged(object sender, EventArgs e)
		{
			if (!ShouldRaiseEvent || rbTBtnDOMInspector.Pressed == rbTBtnDOMInspectorSmall.Pressed)
				return;
			ShouldRaiseEvent = false;
			rbTBtnDOMInspector.Pressed = rbTBtnDOMInspectorSmall.Pressed;
			ShouldRaiseEvent = true;
		}

		private void rbTBtnDOMInspector_PressedChanged(object sender, EventArgs e)
		{
			if (!ShouldRaiseEvent || rbTBtnDOMInspector.Pressed == rbTBtnDOMInspectorSmall.Pressed)
				return;
			ShouldRaiseEvent = false;
			rbTBtnDOMInspectorSmall.Pressed = rbTBtnDOMInspector.Pressed;
			ShouldRaiseEvent = true;
		}

		/// <summary>
		/// After a refresh the old properties and undo history no longer apply, so both are dropped
		/// from the ribbon.
		/// </summary>
		private void rbBtnRefresh_Click(object sender, EventArgs e)
		{
			VSDBehaviors.Refresh();
			CssProperties = null;
			rbBtnQATRedo.Enabled = false;
			rbBtnQATUndo.Enabled = false;
		}

		private void rbBtnCloseAllTabs_Click(object sender, EventArgs e)
		{
			VSDBehaviors.CloseAllTabs();
		}

		private void rbBtnCloseAllExceptActive_Click(object sender, EventArgs e)
		{
			VSDBehaviors.CloseAllExceptActiveTab();
		}

		private void rbBtnHSL_Click(object sender, EventArgs e)
		{
			// ProcessedHSL is handed over as a callback; when it runs, Undo is enabled and the
			// next undo goes to the HSL filter. The properties are cleared here, before the
			// preview's result is known.
			VSDBehaviors.ShowFilterPreview(new ProcessHSLDelegate(ProcessedHSL));
			CssProperties = null;
		}
		private void ProcessedHSL()
		{
			rbBtnQATUndo.Enabled = true;
			_isHSLProcessing = true;
		}

		private void rbHelpSplit_Click(object sender, EventArgs e)
		{
			StartHelp();
		}

		private void rbOnlineHelp_Click(object sender, EventArgs e)
		{
			StartHelp();
		}

		private void StartHelp()
		{
			Process.Start("http://help.example/nethelp/foxy/");
		}

		private void rbAbout_Click(object sender, EventArgs e)
		{
			ProviderInfo.ShowAboutBox(this);
		}


		private void rbBtnCustomPadding_Click(object sender, EventArgs e)
		{
			VSDBehaviors.ShowPaddingDialog(CssProperties);
		}

		private void rbBtnCustomMargin_Click(object sender, EventArgs e)
		{
			VSDBehaviors.ShowMarginDialog(CssProperties);
		}

		private void rbTrackBarZoomer_Scroll(object sender, EventArgs e)
		{
			var rt = (RibbonTrackBar)sender;
			SetZoomerValue(rt.Value);
		}

		/// <summary>
		/// Pads the label by digit count so it keeps a steady width: 100 gives " 100% ", 50 gives "
		/// 50% " and 5 gives "     5% ". The design panel is then zoomed to the same value.
		/// </summary>
		private void SetZoomerValue(int value)
		{
			string spaces = " ";
			if (value.ToString().Length == 2)
			{
				spaces = "   ";
			}
			else if (value.ToString().Length == 1)
			{
				spaces = "     ";
			}

			rbBtnZoomer.Text = spaces + value + "% ";
			VSDBehaviors.ZoomDesignPanel(value);
		}

		private void rbBtnZoomer_Click(object sender, EventArgs e)
		{
			// The dialog opens at the current track bar value, and on OK the track bar, label and
			// zoom are all set to the chosen value.
			CustomZoomDialog customZoomDlg = new CustomZoomDialog();
			customZoomDlg.PercentageValue = rbTrackBarZoomer.Value;
			if (customZoomDlg.ShowDialog() == DialogResult.OK)
			{
				rbTrackBarZoomer.Value = customZoomDlg.PercentageValue;
				SetZoomerValue(customZoomDlg.PercentageValue);
			}
		}
		private void rbBtnQATSave_Click(object sender, EventArgs e)
		{
			VSDBehaviors.Save();
		}
		private void rbBtnQATSaveAll_Click(object sender, EventArgs e)
		{
			VSDBehaviors.SaveAll();
		}
		
		private void rbBtnQATUndo_Click(object sender, EventArgs e)
		{
			// HSL undo is one step: after an undo only Redo is enabled, and after a redo only
			// Undo. Outside HSL mode, undo and redo act on the current properties' history.
			if (_isHSLProcessing)
			{
				VSDBehaviors.UndoHSL();
				rbBtnQATRedo.Enabled = true;
				rbBtnQATUndo.Enabled = false;
			}
			else
			{
				VSDBehaviors.Undo(CssProperties);
			}
		}
		private void rbBtnQATRedo_Click(object sender, EventArgs e)
		{
			if (_isHSLProcessing)
			{
				VSDBehaviors.RedoHSL();
				rbBtnQATRedo.Enabled = false;
				rbBtnQATUndo.Enabled = true;
			}
			else
			{
				VSDBehaviors.Redo(CssProperties);
			}
		}

		#endregion

		#region ** methods

		private void LoadRecentVisualStyle(string visualStyle)
		{
			VSDBehaviors.LoadRecentVisualStyle(visualStyle);
		}
		internal void ResetQatItems()
		{
			// Rebuilds the quick access toolbar with Save, Save All, Undo and Redo in that order
			// and shows it above the ribbon.
			C1Ribbon.Qat.Items.Clear();
			C1Ribbon.Qat.Items.Add(rbBtnQATSave);
			C1Ribbon.Qat.Items.Add(rbBtnQATSaveAll);
			C1Ribbon.Qat.Items.Add(rbBtnQATUndo);
			C1Ribbon.Qat.Items.Add(rbBtnQATRedo);
			C1Ribbon.Qat.BelowRibbon = false;
		}
		internal void ResetPanels()
		{
			VSDBehaviors.ResetPanels();
		}

		internal void ShowStartPage()
		{
			VSDBehaviors.ShowStartPage();
		}

		#endregion

		/// <summary>
		/// Designer components are released only when disposing, but VSDBehaviors is disposed on
		/// every call before the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			this.VSDBehaviors.Dispose();
			
			base.Dispose(disposing);
		}
	}
}
