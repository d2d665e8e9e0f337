/*
 * Reports a click on a control panel node. It carries the node's path, two Hashtables of interface
 * info for the previous and current node, and a flag for control nodes. The three-argument
 * constructor chains to the four-argument one with the flag set to false, so both paths assign all
 * four properties.
 */
using System;
using System.Collections;

namespace ThemeBuilder
{
    public class ControlPanelNodeClickEventArgs : EventArgs
    {


        /// <summary>
        /// The field initializer runs before either constructor body. The constructor then always
        /// overwrites the value, so the false here only restates the chained default.
        /// </summary>
        private bool _isControlNode = false;
        public ControlPanelNodeClickEventArgs(string curInterfaceNodePath, Hashtable preInterfaceInfo, Hashtable curInterfaceInfo)
            : this(curInterfaceNodePath, preInterfaceInfo, curInterfaceInfo,false)
        {
        }

        #region Define variables
        private string _curInterfaceNodePath = string.Empty;
        /// <summary>
        /// These fresh Hashtables are replaced by the constructor arguments. Passing null therefore
        /// leaves the property null, not empty.
        /// </summary>
        private Hashtable _curInterfaceInfo = new Hashtable();
        private Hashtable _preInterfaceInfo = new Hashtable();
        #endregion

        #region Define constructor

        public ControlPanelNodeClickEventArgs(string curInterfaceNodePath, Hashtable preInterfaceInfo, Hashtable curInterfaceInfo,bool isControlNode)
        {
            CurInterfaceNodePath = curInterfaceNodePath;
            PreInterfaceInfo = preInterfaceInfo;
            CurInterfaceInfo = curInterfaceInfo;
            IsControlNode = isControlNode;
        }
        #endregion

        #region Define getter and setter
        public string CurInterfaceNodePath
        {
            get { return _curInterfaceNodePath; }
            set { _curInterfaceNodePath = value; }
        }

        public Hashtable CurInterfaceInfo
        {
            get { return _curInterfaceInfo; }
            set { _curInterfaceInfo = value; }
        }

        public Hashtable PreInterfaceInfo
        {
            get { return _preInterfaceInfo; }
            set { _preInterfaceInfo = value; }
        }

        public bool IsControlNode
        {
            get { return _isControlNode; }
            set { _isControlNode = value; }
        }
        #endregion

    }
}
