using System;

namespace C1.Web.iPhone
{
    /// <summary>
    /// Use this attribute to indicate what is the list of arguments for 
    /// a client-side handler function javascript, it is used to
    /// create tooltip if using the AddNewClientSideHandler form
    /// </summary>
    public class ClientSideHandlerArgsAttribute : System.Attribute
    {
        private string _args;

        /// <summary>
        /// Initializes a new instance of the ClientSideHandlerArgsAttribute class
        /// </summary>
        public ClientSideHandlerArgsAttribute(string args)
        {
            _args = args;
        }


        public string Arguments
        {
            get { return _args; }
        }
    }
}
