using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace C1.Web.iPhone
{
	/// <summary>
	/// The aim of C1AjaxHelper is to initialize the client side framework for callbacks.
	/// It registers client-side functions that send a request to the server and route
	/// the response to the onAjaxRequestComplete or onAjaxRequestError methods of the
	/// client object. Responses start with "k" (success) or "e" (error), followed by the
	/// request id and "|".
	/// </summary>
	public class C1AjaxHelper
	{
		private Control _owner;
		private int _requestId;

		#region " constructors "
		//------------------------------------------------------------------------------------
		/// <summary>
		/// Constructor with one argument.
		/// </summary>
		/// <param name="control">The owner control</param>
		public C1AjaxHelper(Control control)
		{
			this._owner = control;
		}
		#endregion
		//------------------------------------------------------------------------------------
		#region " public methods "
		/// <summary>
		/// Registers to the client-side callbacks.   
		/// </summary>
		//------------------------------------------------------------------------------------
		public void RegisterToCallbacks()
		{
			string ControlClientID = this._owner.ClientID;
			string MethodName = ControlClientID + "DoAjaxRequest";
			string MethodCompleteName = ControlClientID + "OnCallbackComplete";
			string MethodErrorName = ControlClientID + "OnCallbackError";
			// The client value is read from the script object found with $find, and the final true
			// makes the callback asynchronous.
			string CallbackToCompleteReference = _owner.Page.ClientScript.GetCallbackEventReference(
				_owner,
				// access the C1 object via the client-side $find method 
				this.FindScriptObject + ".getCallbackValueForServer()",
				MethodCompleteName,
				null,
				MethodErrorName,
				true
				);
			this.Page.ClientScript.RegisterClientScriptBlock(_owner.GetType(),
				ControlClientID + "CallBack",
				"function " + MethodName + "() {" + CallbackToCompleteReference + "}", true);
			// register callback handler to complete the ajax request
            string OnCallbackCompleteFunction;
		    // Parses the "k" or "e" code, the request id up to "|", and the payload; e.g.
		    // "k12|abc" gives id 12 and value "abc".
		    OnCallbackCompleteFunction =
		        "function " + MethodCompleteName + "(rvalue, context) {" +
		        "var rCode = rvalue.charAt(0);" +
		        "rvalue = rvalue.substr(1);" +
		        "var ind1 = rvalue.indexOf('|');" +
		        "var requestId = rvalue.substring(0, ind1)*1;" +
		        "var valueFromServer = rvalue.substr(ind1+1);" +
		        "  if(rCode=='e') {" +
		        FindScriptObject + ".onAjaxRequestError(requestId, valueFromServer);" +
		        "  } else {" +
		        FindScriptObject + ".onAjaxRequestComplete(valueFromServer, requestId);" +
		        "  }" +
		        "}";
			// register callback handler to handle the callback errors
            string OnCallbackErrorFunction;
		    OnCallbackErrorFunction =
		        "function " + MethodErrorName + "(rvalue, context) {" +
		        FindScriptObject + ".onAjaxRequestError(-1, rvalue);" +
		        "}";
			// finally register callbacks on the client script manager
			this.Page.ClientScript.RegisterClientScriptBlock(_owner.GetType(),
				ControlClientID + "CallbackComplete", OnCallbackCompleteFunction, true);
			this.Page.ClientScript.RegisterClientScriptBlock(_owner.GetType(),
				ControlClientID + "CallbackError", OnCallbackErrorFunction, true);
		}
		#endregion
		//------------------------------------------------------------------------------------
		#region " protected Properties "
		protected string FindScriptObject
		{
            // Throws InvalidCastException if the owner is not a WebControl.
            get { return "$find('" + ((WebControl)this._owner).ClientID + "')"; }
        }
		#endregion
		//------------------------------------------------------------------------------------
		#region " public methods "
		//------------------------------------------------------------------------------------
		public string ProcessRequest(string eventArgument)
		{
			int argPos = eventArgument.IndexOf("|");
			// Expects "id|payload"; an argument with no "|" makes Substring throw, and a
			// non-numeric id throws FormatException.
			this._requestId = int.Parse(eventArgument.Substring(0, argPos));
			string parameter = eventArgument.Substring(argPos + 1);
			return parameter;
		}
		/// <summary>
		/// Prepares the server response
		/// </summary>
		//------------------------------------------------------------------------------------
		public string PrepareResponse(string parameter)
		{
            string ret;
			// The prefix has to match the client parser: one code letter, the id, then "|".
			ret = "k" + this._requestId + "|" + parameter;
			return ret;
		}
		//------------------------------------------------------------------------------------
		/// <summary>
		/// Prepares the server exception.
		/// </summary>
		//------------------------------------------------------------------------------------
		public string PrepareResponse(Exception exception)
		{
            string ret;
			// Only the exception message is sent, and a "|" in it stays within the payload because
			// the client splits at the first one.
			ret = "e" + this._requestId + "|" + exception.Message;
			return ret;
		}
		#endregion
		//------------------------------------------------------------------------------------
		#region " public Properties "
		/// <summary>
		/// Returns request id.
		/// </summary>
		//------------------------------------------------------------------------------------
		public int RequestId
		{
			get { return this._requestId; }
		}
		#endregion
		//------------------------------------------------------------------------------------
		private Page Page
		{
            get { return ((WebControl)this._owner).Page; }
        }
    }
}
