namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// A parameter control whose value has the type T; raises "Value" when it changes.
    /// </summary>
    public abstract class TypedParameterControlViewModel<T> : ParameterControlViewModel
    {
        private T _value;

        public T Value
        {
            get { return _value; }
            set { SetProperty(ref _value, value); }
        }
    }
}
