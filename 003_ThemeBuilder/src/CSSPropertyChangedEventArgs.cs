/*
 * Describes a CSS change through four constructors, and each one fills a different subset of
 * fields. One gives a full property edit with action, name, new and old values. One gives only
 * selector and line. One reports undo and redo availability. One sets a bare null flag. A field
 * the chosen constructor does not set keeps its default, so readers should look only at the fields
 * that match the constructor used.
 */
using System;

namespace ThemeBuilder
{
    public class CSSPropertyChangedEventArgs : EventArgs
    {
        #region Define constructor
        public CSSPropertyChangedEventArgs(string selector, int lineNum, CSSChangedInvoker invoker, PropertyChangeAction action, string propName, object propValue, object oldValue)
        {
            Selector = selector;
            LineNum = lineNum;
            EventInvoker = invoker;
            Action = action;
            PropName = propName;
            NewPropValue = propValue;
            OldPropValue = oldValue;
        }

        /// <summary>
        /// Action keeps its enum default, PropName stays empty, and both values stay null.
        /// </summary>
        public CSSPropertyChangedEventArgs(string selector, int lineNum, CSSChangedInvoker invoker)
        {
            Selector = selector;
            LineNum = lineNum;
            EventInvoker = invoker;
        }

        /// <summary>
        /// Selector stays empty and LineNum stays -1, since this form only reports undo and redo
        /// availability.
        /// </summary>
        public CSSPropertyChangedEventArgs(CSSChangedInvoker invoker, bool canUndo, bool canRedo)
        {
            EventInvoker = invoker;
            CanUndo = canUndo;
            CanRedo = canRedo;
        }

        /// <summary>
        /// Only IsNull is set; every other field, including EventInvoker, keeps its default.
        /// </summary>
        public CSSPropertyChangedEventArgs(bool isNull)
        {
            IsNull = isNull;
        }
        #endregion

        #region Define several variables
        private CSSChangedInvoker _invoker;
        private PropertyChangeAction _action;
        /// <summary>
        /// The old and new values are held as object, so values of any type fit, and value types
        /// are boxed.
        /// </summary>
        private object _newPropValue;
        private object _oldPropValue;
        private bool _canUndo;
        private bool _canRedo;
        private bool _isNull;
        private string _selector = string.Empty;
        /// <summary>
        /// -1 is what readers see whenever the constructor used takes no line number: the undo/redo
        /// form and the null-flag form.
        /// </summary>
        private int _lineNum = -1;
        private string _propName = string.Empty;
        #endregion


        #region Define getter and setter
        public string Selector
        {
            get { return _selector; }
            set { _selector = value; }
        }

        public int LineNum
        {
            get { return _lineNum; }
            set { _lineNum = value; }
        }

        public CSSChangedInvoker EventInvoker
        {
            get { return _invoker; }
            set { _invoker = value; }
        }

        public PropertyChangeAction Action
        {
            get { return _action; }
            set { _action = value; }
        }

        public string PropName
        {
            get { return _propName; }
            set { _propName = value; }
        }

        public object NewPropValue
        {
            get { return _newPropValue; }
            set { _newPropValue = value; }
        }

        public object OldPropValue
        {
            get { return _oldPropValue; }
            set { _oldPropValue = value; }
        }

        public bool CanUndo
        {
            get { return _canUndo; }
            set { _canUndo = value; }
        }

        public bool CanRedo
        {
            get { return _canRedo; }
            set { _canRedo = value; }
        }

        public bool IsNull
        {
            get { return _isNull; }
            set { _isNull = value; }
        }
        #endregion

    }
}
