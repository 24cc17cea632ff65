using System.Collections.Generic;
using System.ComponentModel;

namespace BlackListModule
{
    /// <summary>
    /// A BindingList the editor changes on the UI thread while the checker thread enumerates it:
    /// changes take a lock, and enumeration walks a copy taken under the same lock.
    /// </summary>
    public class SafeBindingList<T> : BindingList<T>
    {
        readonly object sync = new object();

        public new IEnumerator<T> GetEnumerator()
        {
            lock (sync)
            {
                return new List<T>(Items).GetEnumerator();
            }
        }

        protected override void InsertItem(int index, T item)
        {
            lock (sync) base.InsertItem(index, item);
        }

        protected override void SetItem(int index, T item)
        {
            lock (sync) base.SetItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            lock (sync) base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            lock (sync) base.ClearItems();
        }
    }
}
