using System;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// Names the property about to change; null or empty means all properties.
    /// </summary>
    public class ViewModelElementPropertyChangingEventArgs : EventArgs
    {
        public ViewModelElementPropertyChangingEventArgs(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; }
    }
}
