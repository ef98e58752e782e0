namespace QuavoLix.Controls.SeComboBox
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;

    using SydaRio.DtmManager.DtmUi.ViewModel;

    /// <summary>
    /// View model for the editable dropdown. Value holds the tag of the selected choice, or the
    /// text the user entered for the last choice.
    /// </summary>
    public class SeEditableComboBoxControlViewModel : TypedParameterControlViewModel<string>
    {
        private ReadOnlyCollection<ChoiceViewModel> _choices;

        private int _controlWidth;

        private int _labelWidth;

        private int _unitWidth;

        private int _maxLength;

        /// <summary>
        /// Gets the available choices for this choice control.
        /// </summary>
        public ReadOnlyCollection<ChoiceViewModel> Choices
        {
            get
            {
                return this._choices;
            }
        }

        /// <summary>
        /// Gets and sets the width for the control.
        /// </summary>
        public int ControlWidth
        {
            get
            {
                return this._controlWidth;
            }

            set
            {
                this.SetProperty(ref this._controlWidth, value, PropertyNames.ControlWidth);
            }
        }

        /// <summary>
        /// Gets and sets the width for the label.
        /// </summary>
        public int LabelWidth
        {
            get
            {
                return this._labelWidth;
            }

            set
            {
                this.SetProperty(ref this._labelWidth, value, PropertyNames.LabelWidth);
            }
        }

        /// <summary>
        /// Gets and sets the width for the unit.
        /// </summary>
        public int UnitWidth
        {
            get
            {
                return this._unitWidth;
            }

            set
            {
                this.SetProperty(ref this._unitWidth, value, PropertyNames.UnitWidth);
            }
        }

        /// <summary>
        /// Sets the string value for the parameter.
        /// </summary>
        /// <param name="value">The string for setting the parameter value.</param>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1062:Validate arguments of public methods",
            MessageId = "1",
            Justification = "This method is called by the control library. Every call is validated.")]
        public override void ApplyValueFromString(string value)
        {
            // Accepts any string as is, including the "index,caption" text the editable control
            // sends for the last choice. The value always counts as valid and any earlier
            // validator error is cleared.
            this.Value = value;
            this.Valid = true;
            this.ValidatorError = string.Empty;
        }

        /// <summary>
        /// Converts the parameter value to string which is used for displaying the parameter.
        /// </summary>
        /// <returns>The parameter value as string.</returns>
        public override string ConvertValueToString()
        {
            return this.Value;
        }

        /// <summary>
        /// Sets the choices for this choice control.
        /// </summary>
        /// <param name="choices">The choices this choice control shall provide to the user. The caller
        /// of this methods guarantees that the collection will not be changed as long as this control
        /// is using the collection.</param>
        public void SetChoices(IList<ChoiceViewModel> choices)
        {
            if (choices != null)
            {
                // The caller's list is copied, so later changes to it do not reach the control. A
                // new collection instance is built on every call, even when the items are the
                // same.
                List<ChoiceViewModel> list = new List<ChoiceViewModel>(choices);
                ReadOnlyCollection<ChoiceViewModel> readOnlyCollection = new ReadOnlyCollection<ChoiceViewModel>(list);
                this.SetProperty(ref this._choices, readOnlyCollection, PropertyNames.Choices);
            }
            else
            {
                // Null clears the choices. The control then shows an empty list and leaves its
                // dropdown state to the enabled and read-only flags.
                this.SetProperty(ref this._choices, null, PropertyNames.Choices);
            }
        }

        /// <summary>
        /// Gets
        /// and sets the maximumly allowed number of characters in this text control.
        /// </summary>
        public int MaxLength
        {
            get
            {
                return this._maxLength;
            }

            set
            {
                // Zero or a negative value means no limit; the control then falls back to its
                // default of 32767 characters.
                this.SetProperty(ref this._maxLength, value, PropertyNames.MaxLength);

                // shorten the initial value in the case it's too large
                if (!string.IsNullOrEmpty(this.Value) && (this._maxLength > 0) && (this.Value.Length > this._maxLength))
                {
                    // The check runs on every set, not only when the limit changes. For example, a
                    // limit of 4 turns "ABCDEF" into "ABCD", and the shorter value is stored.
                    this.Value = this.Value.Substring(0, this._maxLength);
                }
            }
        }
        #region Inner types

        /// <summary>
        /// Constants for names of properties in this class.
        /// </summary>
        public static class PropertyNames
        {
            public const string Choices = "Choices";
            public const string ControlWidth = "ControlWidth";
            public const string LabelWidth = "LabelWidth";
            public const string UnitWidth = "UnitWidth";
            public const string MaxLength = "MaxLength";
            public const string Value = "Value";
            public const string Enabled = "Enabled";
            public const string ReadOnly = "ReadOnly";
        }
        #endregion
    }
}
