using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// Base of every view-model element: change notification and the link to the element that owns it.
    /// </summary>
    public abstract class ViewModelElement : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The element that owns this one (a view for a control, the area for a view, the root for an area).
        /// </summary>
        public ViewModelElement Parent { get; internal set; }

        /// <summary>
        /// Stores the value and raises PropertyChanged when it differs from the old one; returns whether it did.
        /// </summary>
        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            field = value;
            InvokePropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// Raises PropertyChanged with the given name; a null or empty name means all properties.
        /// </summary>
        protected void InvokePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Called when the parameter state of a control below this element changed; passes it up.
        /// </summary>
        internal virtual void OnChildStateChanged()
        {
            Parent?.OnChildStateChanged();
        }

        internal T FindAncestor<T>() where T : ViewModelElement
        {
            return Parent as T ?? Parent?.FindAncestor<T>();
        }

        /// <summary>
        /// Copies the items into a read-only collection (empty for null) and makes this element their parent.
        /// </summary>
        private protected ReadOnlyCollection<T> Adopt<T>(IEnumerable<T> items) where T : ViewModelElement
        {
            List<T> list = items?.ToList() ?? new List<T>();
            foreach (T item in list)
            {
                item.Parent = this;
            }

            return list.AsReadOnly();
        }
    }
}
