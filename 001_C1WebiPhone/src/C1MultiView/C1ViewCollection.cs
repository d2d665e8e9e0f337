using System;
using System.Collections;
using System.Web.UI;

namespace C1.Web.iPhone.C1MultiView
{
    /// <summary>
    /// This class provides the collections for the <see cref="C1View"/> controls in the C1MutiView control.
    /// </summary>
    public class C1ViewCollection : ControlCollection, IList
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="C1ViewCollection"/> class. 
        /// </summary>
        /// <param name="owner">The owner of the collection. </param>
        public C1ViewCollection(C1MultiView owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Type is checked before the cast, so a non-C1View throws from ValidateType rather than as
        /// a cast failure. The value returned is the new count, not the index of the added item.
        /// </summary>
        int IList.Add(object value)
        {
            this.ValidateType(value);
            base.Add((Control)value);

            return base.Count;
        }

        void IList.Clear()
        {
            // Goes straight to the base clear, so unlike the public Clear it leaves SelectedIndex
            // unchanged.
            base.Clear();
        }

        bool IList.Contains(object value)
        {
            this.ValidateType(value);

            return this.Contains((Control)value);
        }

        int IList.IndexOf(object value)
        {
            this.ValidateType(value);

            return this.IndexOf((Control)value);
        }

        void IList.Insert(int index, object value)
        {
            this.ValidateType(value);

            // Calls base.AddAt, so an insert through IList does not shift SelectedIndex the way
            // the public AddAt does.
            base.AddAt(index, (Control)value);
        }

        void IList.Remove(object value)
        {
            this.ValidateType(value);

            base.Remove((Control)value);
        }

        void IList.RemoveAt(int index)
        {
            // Calls the base directly, so SelectedIndex is not adjusted after removal through
            // IList.
            base.RemoveAt(index);
        }

        bool IList.IsFixedSize
        {
            get
            {
                return false;
            }
        }

        bool IList.IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the control at the specified index.
        /// </summary>
        /// <param name="index">The index of the control.</param>
        public new object this[int index]
        {
            get
            {
                return base[index];
            }
            // The setter ignores the value; the collection can only be changed through Add, AddAt
            // and the Remove methods.
            set
            {
            }
        }

        /// <summary>
        /// Appends a specified <see cref="C1View"/> control to the end of the collection.
        /// </summary>
        /// <param name="child">A <see cref="Control"/> being added to the collection.</param>
        public override void Add(Control child)
        {
            this.ValidateType(child);
            base.Add(child);
        }

        /// <summary>
        /// Adds the specified <see cref="Control"/> to the <see cref="C1ViewCollection"/> at the 
        /// specified index.
        /// </summary>
        /// <param name="index">The index location at which to insert</param>
        /// <param name="child">A <see cref="Control"/> to insert</param>
        /// <exception cref="Exception">Throw when child is not C1View.</exception>
        public override void AddAt(int index, Control child)
        {
            this.ValidateType(child);
            base.AddAt(index, child);

            // Keeps the same view selected after an insert. With SelectedIndex 2, inserting at
            // index 0, 1 or 2 moves the selection to 3; inserting at 3 or later leaves it at 2.
            C1MultiView multiViewControl = MultiPage;
            int iSelectedIndex = multiViewControl.SelectedIndex;
            if (index <= iSelectedIndex)
            {
                multiViewControl.SelectedIndex = iSelectedIndex + 1;
            }
        }

        /// <summary>
        /// Removes all of the controls from the 
        /// <see cref="C1MultiView"/> and sets the <see cref="C1MultiView.SelectedIndex"/> property to -1.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            // The base clear runs first, so the owner sees an empty collection when SelectedIndex
            // becomes -1.
            C1MultiView multiViewControl = MultiPage;
            //When clear items set SelectedIndex to -1.
            multiViewControl.SelectedIndex = -1;
        }

        /// <summary>
        /// Removes a specified <see cref="Control"/> from the 
        /// <see cref="C1ViewCollection"/> object..
        /// </summary>
        /// <param name="value">A <see cref="Control"/> object to remove from the <see cref="C1ViewCollection"/> object.</param>
        public override void Remove(Control value)
        {
            // The index is read before removal because the control can no longer be found
            // afterwards. A control that is not in the collection gives -1, which
            // AdjustSelectedIndex ignores.
            int iIndex = this.IndexOf(value);
            if (iIndex >= 0)
            {
                base.RemoveAt(iIndex);
            }
            this.AdjustSelectedIndex(iIndex);
        }

        /// <summary>
        /// Removes the specified <see cref="Control"/> from the
        /// <see cref="C1ViewCollection"/> object.
        /// </summary>
        /// <param name="index">The index of the <see cref="Control"/> to remove from the 
        /// <see cref="C1ViewCollection"/> object.</param>
        public override void RemoveAt(int index)
        {
            base.RemoveAt(index);
            this.AdjustSelectedIndex(index);
        }

        /// <summary>
        /// Expects Count to already reflect the removal. Views after the removed one shift down by
        /// one, so the selection moves with them; if the selected view itself was the last one, the
        /// selection moves to the new last view, or to -1 when none remain.
        /// </summary>
        private void AdjustSelectedIndex(int removeIndex)
        {

            C1MultiView multiViewControl = MultiPage;

            // Leaves the selection unchanged for a negative index, such as the -1 from Remove when
            // the control was not found.
            if (removeIndex < 0 || removeIndex > this.Count)
            {
                return;
            }

            int selectedIndex = multiViewControl.SelectedIndex;
            if (selectedIndex >= 0)
            {
                if (removeIndex < selectedIndex)
                {
                    multiViewControl.SelectedIndex = selectedIndex - 1;
                }
                else if (removeIndex == selectedIndex && this.Count <= selectedIndex)
                {
                    multiViewControl.SelectedIndex = this.Count - 1;
                }
            }
        }

        /// <summary>
        /// Gets the <see cref="C1MultiView"/> control contained in the <see cref="C1ViewCollection"/> object.
        /// </summary>
        internal C1MultiView MultiPage
        {
            get
            {
                return (C1MultiView)this.Owner;
            }
        }

		/// <summary>
		/// Every add path calls this, so each accepted view gets its Owner set to the owning
		/// multi-view before it is inserted. The owner is also set on the lookup paths such as
		/// Contains and IndexOf.
		/// </summary>
		internal void ValidateType(object child)
		{
			if (!(child is C1View))
			{
				throw new Exception("Child can only be a C1PageView control.");
			}
			((C1View)child).Owner = this.MultiPage;
		}
	}
}
