/*
 * Fills a designer drop-down with the names of JavaScript functions found in the page's inline
 * scripts, or creates a new handler function, and returns the chosen name as the property value.
 * EditValue scans each script block and drops any match that IsInsideComment,
 * IsInsideSingleLineComment, IsInsideString or IsAssignedToVar rejects, then shows the list
 * through the editor service. Choosing the first entry builds a unique name, appends an empty
 * function to the document and subscribes to component changes. The first change then unsubscribes
 * and jumps to the new function in the HTML view. The list box, tool tip and editor service are
 * kept in fields and reused across calls.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing;
using System.Web.UI.Design;
using System.Web.UI;
using System.ComponentModel;

using System.ComponentModel.Design;
using IWindowsFormsEditorService = System.Windows.Forms.Design.IWindowsFormsEditorService;

namespace C1.Web.iPhone.Design.UITypeEditors
{
	/// <summary>
	/// Drop-down editor for picking or creating a client-side handler function.
	/// </summary>
	/// 
	//-----------------------------------------------------------------------------
	public class C1ClientHandlerUITypeEditor : UITypeEditor
	{
		private IWindowsFormsEditorService _IEditorService = null;
		private ToolTip _ToolTip = null;
		/// <summary>
		/// Index of the item whose text the tool tip currently shows; stays -1 until the mouse
		/// first hovers over an item.
		/// </summary>
		private int _lastToolTipIndex = -1;
		private string _newHandlerName = null;
		private ListBox _ListBox = null;
		private System.Web.UI.Control _control = null;
		private ITypeDescriptorContext _context = null;
		private IServiceProvider _provider = null;

		//-----------------------------------------------------------------------------
		public C1ClientHandlerUITypeEditor()
			: base()
		{
			_ListBox = new ListBox();
			_ListBox.BorderStyle = BorderStyle.None;
			_ToolTip = new ToolTip();
		}

		//-----------------------------------------------------------------------------
		public virtual string ClientSideHandlerDefaultInnerComment
		{
			// The same text serves as the body of every generated handler and is passed along when
			// the new function is selected in the HTML view.
			get
			{
				string newHandlerEmptyCode = "";
				newHandlerEmptyCode += "  //\r\n";
				newHandlerEmptyCode += "  // Put your code here.\r\n";
				newHandlerEmptyCode += "  //";
				return newHandlerEmptyCode;
			}
		}


		//-----------------------------------------------------------------------------
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			_control = (System.Web.UI.Control)context.Instance;
			if (_control == null)
				return value;

			_provider = provider;
			_context = context;

			IDesignerHost designerHost = provider.GetService(typeof(IDesignerHost)) as IDesignerHost;
			ControlDesigner controlDesigner = (ControlDesigner)designerHost.GetDesigner(context.Instance as IComponent);

			//Clear the list box before adding items, so old items don't add up
			_ListBox.Items.Clear();

			//Make sure the list box contains items in the order they appear in the page
			_ListBox.Sorted = false;

			ClientScriptItemCollection clientScriptsInDocument = VSDesignerHelperMethods.GetClientScriptsInDocument(controlDesigner);

			// On null the property value is left unchanged and no drop-down is shown.
			if (clientScriptsInDocument == null)
				return value;

			var iterator = clientScriptsInDocument.GetEnumerator();
			while (iterator.MoveNext())
			{
				var item = (ClientScriptItem)iterator.Current;

				//Ignore src scripts
				if (!string.IsNullOrEmpty(item.Source))
					continue;

				//Ignore non javascript scripts
				if (!string.Equals(item.Type, "text/javascript", StringComparison.InvariantCultureIgnoreCase)
					&& !(string.Equals(item.Language, "javascript", StringComparison.InvariantCultureIgnoreCase)))
				{
					continue;
				}

				//Parse the script source, picking out function names
				string s = item.Text;
				string substring = "";
				int index = 0, nameEnd = 0;
				// Scans forward for each "function" keyword. A rejected match moves index on by
				// one so the next search starts past it, and the loop stops when no keyword or no
				// following "(" remains.
				while (index >= 0 && nameEnd >= 0)
				{
					index = s.IndexOf("function", index);
					if (index < 0)
						break;

					//Ignore functions in multi-line comments
					if (IsInsideComment(s, index))
					{
						index++;
						continue;
					}

					//Ignore function names in single-line comments
					if (IsInsideSingleLineComment(s, index))
					{
						index++;
						continue;
					}

					//Ignore function names inside strings (e.g. events)
					if (IsInsideString(s, index))
					{
						index++;
						continue;
					}

					//Ignore functions preceded by "new" in the same statement
					if (IsAssignedToVar(s, index))
					{
						index++;
						continue;
					}

					nameEnd = s.IndexOf("(", index);
					if (nameEnd >= 0)
					{
						// The name is the text between the 8-letter keyword and the next "(": for
						// "function foo (a)" at index 0, nameEnd is 13 and Substring(8, 5) trims
						// to "foo". An anonymous "function(" yields an empty name, which is not
						// added.
						substring = s.Substring(index + 8, nameEnd - index - 8).Trim();
						if (substring != null && substring.Length > 0)
							_ListBox.Items.Add(substring);

						// Resuming at the "(" keeps the same keyword from being found again.
						index = nameEnd;
					}
				}
			}

			// Sorting is switched on only after the script scan, so found names are in
			// alphabetical order, and off again so the entry inserted below stays at index 0.
			_ListBox.Sorted = true;
			_ListBox.Sorted = false;

			// Index 0 is the create-new entry, and the selection checks after the drop-down depend
			// on that position.
			_ListBox.Items.Insert(0, "Add new client side handler");

			_ListBox.Click += new EventHandler(ListBox_Click);
			_ListBox.MouseMove += new MouseEventHandler(ListBox_MouseMove);


			_IEditorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
			if (_IEditorService == null)
				return value;

			_IEditorService.DropDownControl(_ListBox);
			// -1 means the drop-down closed with nothing chosen; any index above 0 is an existing
			// function name, returned as is.
			if (_ListBox.SelectedIndex == -1)
				return value;

			if (_ListBox.SelectedIndex > 0)
				return _ListBox.SelectedItem;

			//User pressed Add new Client Side Handler, so we're suggesting a name and inserting in the script block
			int suffix = 1;
			// The suggested name is ID_PropertyName, e.g. "btn1_OnClientClick". If the list
			// already holds it, "btn1_OnClientClick1" is tried, then "btn1_OnClientClick2", and so
			// on until no entry matches.
			_newHandlerName = _control.ID + "_" + context.PropertyDescriptor.Name;

			while (_newHandlerName.Length > 0 && _ListBox.Items.Contains(_newHandlerName))
			{
				_newHandlerName = _control.ID + "_" + context.PropertyDescriptor.Name + suffix;
				suffix++;
			}

			if (_newHandlerName.Length == 0)
				return "";


			string clientSideHandlerArgs = "";
			// When the property carries a ClientSideHandlerArgsAttribute, its text becomes the
			// parameter list of the generated function; otherwise the function takes no
			// parameters.
			ClientSideHandlerArgsAttribute argumentAttribute = (ClientSideHandlerArgsAttribute)context.PropertyDescriptor.Attributes[typeof(ClientSideHandlerArgsAttribute)];
			if (argumentAttribute != null)
				clientSideHandlerArgs = argumentAttribute.Arguments;


			string newHandlerCoce = "function " + _newHandlerName + "(" + clientSideHandlerArgs + "){\n" + ClientSideHandlerDefaultInnerComment + "\n};\n";

			VSDesignerHelperMethods.AddScriptBlockToDocument(controlDesigner, newHandlerCoce);

			// The handler removes itself on its first call, so the jump to the new function
			// happens once, after the document change made above.
			IComponentChangeService changeService = designerHost.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
			_componentChangeService = changeService;
			_componentChangedEventHandler = new ComponentChangedEventHandler(CodeDocument_ComponentChanged);
			changeService.ComponentChanged += _componentChangedEventHandler;

			return _newHandlerName;
		}

		private ComponentChangedEventHandler _componentChangedEventHandler;
		private IComponentChangeService _componentChangeService;

		//-----------------------------------------------------------------------------
		void CodeDocument_ComponentChanged(object sender, ComponentChangedEventArgs e)
		{
			if (_componentChangedEventHandler != null)
			{
				_componentChangeService.ComponentChanged -= _componentChangedEventHandler;

				// While the item editor form is open modally, the view switch is skipped, but the
				// subscription is still removed.
				if (!C1BaseItemEditorForm.isInModalMode)
				{
					VSDesignerHelperMethods.SwitchToHtmlViewAndSelectFunction(_provider, _newHandlerName, ClientSideHandlerDefaultInnerComment);
				}

				_componentChangeService = null;
				_componentChangedEventHandler = null;
			}
		}

		//-----------------------------------------------------------------------------
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// A drop-down is offered only when a property descriptor is known, because EditValue
			// needs it for the handler name and the argument list.
			if (context != null && context.PropertyDescriptor != null)
				return UITypeEditorEditStyle.DropDown;

			return UITypeEditorEditStyle.None;
		}

		//-----------------------------------------------------------------------------
		private bool IsInsideComment(string s, int index)
		{
			int commentEndIndex = s.LastIndexOf("*/", index);
			int commentStartIndex = s.LastIndexOf("/*", index);

			return (commentEndIndex < commentStartIndex);
		}

		//-----------------------------------------------------------------------------
		private bool IsAssignedToVar(string s, int index)
		{
			// True when "new" appears after the last line break or semicolon before the keyword,
			// as in "var x = new function() {...}".
			int lineIndex = s.LastIndexOf("\n", index);
			int endStatementIndex = s.LastIndexOf(";", index);

			return Math.Max(lineIndex, endStatementIndex) < s.LastIndexOf("new", index);
		}

		//-----------------------------------------------------------------------------
		private bool IsInsideString(string s, int index)
		{
			// A quote that appears after the last line break or semicolon before the keyword marks
			// the keyword as inside a string, as in "x = 'a function';".
			int singleQuoteIndex = s.LastIndexOf("'", index);
			int doubleQuoteIndex = s.LastIndexOf('"', index);

			int lineIndex = s.LastIndexOf("\n", index);
			int endStatementIndex = s.LastIndexOf(";", index);

			return Math.Max(lineIndex, endStatementIndex) < Math.Max(doubleQuoteIndex, singleQuoteIndex);
		}

		//-----------------------------------------------------------------------------
		private bool IsInsideSingleLineComment(string s, int index)
		{
			// The keyword is inside a line comment when "//" appears after the last line break
			// before it.
			int commentStartIndex = s.LastIndexOf("//", index);
			int lineIndex = s.LastIndexOf("\n", index);

			return (lineIndex < commentStartIndex);
		}

		//-----------------------------------------------------------------------------
		private void ListBox_Click(object sender, EventArgs e)
		{
			// Any click closes the drop-down, and EditValue then reads the selection.
			_IEditorService.CloseDropDown();
		}

		//-----------------------------------------------------------------------------
		private void ListBox_MouseMove(object sender, MouseEventArgs e)
		{
			// The tool tip is reset only when the hovered item changes, and it shows that item's
			// full text.
			int index = _ListBox.IndexFromPoint(new Point(e.X, e.Y));
			if (index >= 0)
			{
				if (index == _lastToolTipIndex)
					return;

				_lastToolTipIndex = index;

				_ToolTip.SetToolTip(_ListBox, _ListBox.Items[index].ToString());
			}

		}


	}
}
