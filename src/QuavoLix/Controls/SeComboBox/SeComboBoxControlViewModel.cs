/*
 * View model for a string-valued combo box parameter control. It keeps the value as plain text and
 * exposes control, label and unit widths that raise change notifications under the PropertyNames
 * keys. It also holds a read-only choice list that SetChoices replaces as a whole.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace QuavoLix.Controls.SeComboBox
{
    public class SeComboBoxControlViewModel : TypedParameterControlViewModel<string>
    {
        #region Property Name Constants
        /// <summary>
        /// Keys passed to SetProperty so each change notification names the matching property;
        /// anything listening by name must use the same strings.
        /// </summary>
        public static class PropertyNames
        {
            public const string ControlWidth = "ControlWidth";
            public const string LabelWidth = "LabelWidth";
            public const string UnitWidth = "UnitWidth";
            public const string Choices = "Choices";
        }
        #endregion

        #region Private Fields
        #endregion

        #region Public Properties
        public ReadOnlyCollection<ChoiceViewModel> Choices { get { return _choices; } }

        public int ControlWidth
        {
            get { return _controlWidth; }
            set { SetProperty(ref _controlWidth, value, PropertyNames.ControlWidth); }
        }

        public int LabelWidth
        {
            get { return _labelWidth; }
            set { SetProperty(ref _labelWidth, value, PropertyNames.LabelWidth); }
        }

        public int UnitWidth
        {
            get { return _unitWidth; }
            set { SetProperty(ref _unitWidth, value, PropertyNames.UnitWidth); }
        }

        #endregion

        // 用于初始化时传参
        private ReadOnlyCollection<ChoiceViewModel> _choices;
        private int _controlWidth;
        private int _labelWidth;
        private int _unitWidth;

        /// <summary>
        /// 重写设置值的方法
        /// </summary>
        /// <param name="value"></param>
        public override void ApplyValueFromString(string value)
        {
            // 直接写入,确认Valid
            Value = value;
            // No parsing or check is done, so ConvertValueToString returns exactly the text given
            // here and the error text is cleared on every call.
            Valid = true;
            ValidatorError = string.Empty;
        }

        /// <summary>
        /// 获取值
        /// </summary>
        /// <returns></returns>
        public override string ConvertValueToString()
        {
            return Value;
        }

        public void SetChoices(IList<ChoiceViewModel> choices)
        {
            if (choices != null)
            {
                // The caller's list is copied before wrapping, so later changes to it do not show
                // through Choices; a null argument clears the choices instead.
                var list = new List<ChoiceViewModel>(choices);
                var readOnlyCollection = new ReadOnlyCollection<ChoiceViewModel>(list);
                SetProperty(ref _choices, readOnlyCollection, PropertyNames.Choices);
            }
            else
            {
                SetProperty(ref _choices, null, PropertyNames.Choices);
            }
        }
    }
}
