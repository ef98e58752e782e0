using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// A parameter chosen from a list; the value is the chosen choice's Tag.
    /// </summary>
    public class ComboBoxControlViewModel : TypedParameterControlViewModel<string>
    {
        private int _controlWidth;
        private ReadOnlyCollection<ChoiceViewModel> _choices = new List<ChoiceViewModel>().AsReadOnly();

        public int ControlWidth
        {
            get { return _controlWidth; }
            set { SetProperty(ref _controlWidth, value); }
        }

        public ReadOnlyCollection<ChoiceViewModel> Choices => _choices;

        /// <summary>
        /// Replaces the choices; null clears them.
        /// </summary>
        public void SetChoices(IList<ChoiceViewModel> choices)
        {
            _choices = Adopt(choices);
            InvokePropertyChanged(nameof(Choices));
        }

        /// <summary>
        /// Stores the tag as it is; the choices come from the DTM, so any tag is valid.
        /// </summary>
        public override void ApplyValueFromString(string value)
        {
            Value = value;
            ApplyValidation(null, value);
        }

        public override string ConvertValueToString()
        {
            return Value;
        }
    }
}
