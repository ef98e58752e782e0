/*
 * Shows a parameter as a label, a state icon and a vertical stack of checkboxes, one for each
 * BitEnumeratorViewModel of the attached view model. AttachViewModelElement first releases any
 * previous model. It then builds the checkboxes, subscribes to PropertyChanged, attaches the state
 * icon and lays everything out. ReleaseViewModelElement undoes these steps and disposes the
 * checkboxes. TabStop is written from two places: from the view model's Enabled and ReadOnly flags
 * when properties change, and from the checkboxes whenever one of them changes its Enabled state.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QuavoLix.Controls.SeBitEnumerated
{
    public class SeBitEnumeratedControl : FdtParameterControl, IDtmUiArea<SeBitEnumeratedControlViewModel>
    {
        private System.ComponentModel.IContainer _components; 
        
        /// <summary>
        /// Holds one checkbox per bit enumerator, in view-model order; it is null while no view
        /// model is attached, and CreateBitEnumerators relies on that null to decide whether to
        /// build.
        /// </summary>
        private BitEnumeratedCheckBox[] _bitEnumeratedCheckBoxes;

        #region Component designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (_components != null))
            {
                _components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent()
        {
            this._components            = new System.ComponentModel.Container();
            this.AutoScaleMode          = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion       
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SeBitEnumeratedControl"/> class.
        /// </summary>
        public SeBitEnumeratedControl() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets the view model element.
        /// </summary>
        public SeBitEnumeratedControlViewModel ViewModelElement { get; private set; }

        /// <summary>
        /// Label width copied from the view model on attach; zero or less collapses the label to
        /// width 0 in ResizeControls, so the icon starts at the left edge.
        /// </summary>
        public int LabelWidth { get; set; }
            
        /// <summary>
        /// Attaches a view model element.
        /// </summary>
        /// <param name="viewModelElement">The view model element to attach.</param>
        /// <exception cref="System.ArgumentNullException">If viewModelElement is null.</exception>
        public void AttachViewModelElement(SeBitEnumeratedControlViewModel viewModelElement)
        {
            if (object.ReferenceEquals(null, viewModelElement))
            {
                throw new ArgumentNullException("viewModelElement");
            }

            // Releasing first unhooks and disposes the old checkboxes and nulls the array, so
            // CreateBitEnumerators below builds a fresh set instead of skipping because the array
            // is still set.
            ReleaseViewModelElement();
            
            ViewModelElement = viewModelElement;
            // A null property name makes UpdateProperty push every property and set TabStop from
            // Enabled and ReadOnly; at this point no checkboxes exist yet.
            UpdateProperty(null);

            CreateBitEnumerators(ViewModelElement.BitEnumerators);
            
            ViewModelElement.PropertyChanged += HandleViewModelElementPropertyChanged;

            StateIconControl.AttachViewModelElement(viewModelElement);

            // The width must be stored before ResizeControls, which reads it to place the label,
            // the icon and the checkboxes.
            LabelWidth = viewModelElement.LabelWidth;
            ResizeControls();
        }

        /// <summary>
        /// Releases the view model element.
        /// </summary>
        public void ReleaseViewModelElement()
        {
            // With no model attached this does nothing, so repeated calls are no-ops.
            if (!object.ReferenceEquals(null, ViewModelElement))
            {
                StateIconControl.ReleaseViewModelElement();

                ViewModelElement.PropertyChanged -= HandleViewModelElementPropertyChanged;

                ClearBitEnumerators();

                ViewModelElement = null;
            }
        }

        #region private methods

        private void ClearBitEnumerators()
        {
            if (!object.ReferenceEquals(null, _bitEnumeratedCheckBoxes))
            {
                foreach(var control in _bitEnumeratedCheckBoxes)
                {
                    // Each checkbox is removed from Controls, unhooked, so it stops raising
                    // EnabledChanged into this control, and disposed.
                    Controls.Remove(control);
                    control.EnabledChanged -= HandleBitEnumeratedCheckBoxEnabledChanged;
                    control.ReleaseViewModelElement();
                    control.Dispose();
                }

                _bitEnumeratedCheckBoxes = null;
            }
        }

        private void CreateBitEnumerators(IList<BitEnumeratorViewModel> enumerators)
        {
            // Builds only when no checkboxes exist and the model supplies a list; a null list
            // leaves the array null.
            if(object.ReferenceEquals(null, _bitEnumeratedCheckBoxes) && !object.ReferenceEquals(null, enumerators))
            {
                _bitEnumeratedCheckBoxes = new BitEnumeratedCheckBox[enumerators.Count];

                for(int index = 0; index < enumerators.Count; ++index)
                {
                    var control = new BitEnumeratedCheckBox();

                    // When an application view is set, each checkbox receives it before its view
                    // model is attached.
                    if (!object.ReferenceEquals(null, ApplicationView))
                    {
                        control.SetApplicationView(ApplicationView);
                    }

                    control.AttachViewModelElement(enumerators[index]);

                    _bitEnumeratedCheckBoxes[index] = control;
                    control.EnabledChanged += HandleBitEnumeratedCheckBoxEnabledChanged;
                }

                Controls.AddRange(_bitEnumeratedCheckBoxes);
            }
        }

        /// <summary>
        /// TabStop becomes true if at least one checkbox is enabled and false if none is; for
        /// example, three checkboxes with only the second enabled give true.
        /// </summary>
        private void HandleBitEnumeratedCheckBoxEnabledChanged(object sender, EventArgs e)
        {
            bool tabStop = false;

            foreach(var control in _bitEnumeratedCheckBoxes)
            {
                if (!object.ReferenceEquals(null,control))
                {
                    tabStop = tabStop || control.Enabled;
                }
            }

            TabStop = tabStop;
        }

        private void HandleViewModelElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateProperty(e.PropertyName);
        }

        private void ResizeControls()
        {
            Label label = LabelControl;
            ParameterStateIcon stateIcon = StateIconControl;

            // A positive width places the label at the origin with a computed size, and it is
            // top-aligned when it spans more than one line.
            if(LabelWidth > 0)
            {
                label.Location = Point.Empty;
                label.Size = CalculateLabelSize(LabelWidth, UiControlConstants.BitEnumLabelHeight);

                if(LabelLines > 1)
                {
                    label.TextAlign = ContentAlignment.TopLeft;
                }
            }
            else
            {
                label.Width = 0;
            }

            int maxHeight = label.Height;

            stateIcon.Left = label.Right;
            stateIcon.Top = 0;
            stateIcon.Size = new Size(UiControlConstants.IconWidth, UiControlConstants.IconHeight);

            // The running height is the larger of the label and icon heights, and the checkbox
            // stack is compared against it later.
            maxHeight = (maxHeight > stateIcon.Height) ? maxHeight : stateIcon.Height;

            int maxWidth = 0;

            // Every checkbox gets the width of the widest measured caption, so the stack lines up
            // as one column.
            foreach (var checkboxControl in _bitEnumeratedCheckBoxes)
            {
                Size checkboxSize = Utility.MeasureButtonBaseString(checkboxControl, checkboxControl.Text);
                maxWidth = (maxWidth < checkboxSize.Width) ? checkboxSize.Width : maxWidth;
            }

            int checkboxesLeft = stateIcon.Right + UiControlConstants.BitEnumGapIconCheckbox;
            int checkboxesTop = 0;

            // Checkboxes are stacked at one shared Left; with height 20 and gap 5, the tops are 0,
            // 25 and 50, and checkboxesTop ends at 75.
            for (int idx = 0; idx < _bitEnumeratedCheckBoxes.Length; idx++)
            {
                BitEnumeratedCheckBox checkbox = _bitEnumeratedCheckBoxes[idx];

                checkbox.Left = checkboxesLeft;
                checkbox.Top = checkboxesTop;
                checkbox.Size = new Size(maxWidth + UiControlConstants.BitEnumCheckboxWidthAndGapToTheLabel, UiControlConstants.BitEnumCheckboxHeight);

                checkboxesTop = checkboxesTop + checkbox.Height + UiControlConstants.BitEnumGapCheckboxVertical;
            }

            Controls.AddRange(_bitEnumeratedCheckBoxes);

            // This removes the trailing gap added after the last checkbox, giving 70 in that
            // example; with no checkboxes the value is minus the gap, so the label or icon height
            // wins.
            int checkboxesHeight = checkboxesTop - UiControlConstants.BitEnumGapCheckboxVertical;

            maxHeight = (maxHeight > checkboxesHeight) ? maxHeight : checkboxesHeight;

            UnitControl.Visible = false;            
            // All checkboxes share the same Left and width, so the first one's Right is the right
            // edge of the whole stack; with no checkboxes the icon's right edge is used.
            Control lastControl = (_bitEnumeratedCheckBoxes.Length > 0) ? _bitEnumeratedCheckBoxes[0] : stateIcon;
            Size = new Size(lastControl.Right, maxHeight);
        }

        private void UpdateProperty(String propertyName)
        {
            OnControlPropertyChanged(ViewModelElement, propertyName);
            OnParameterControlPropertyChanged(ViewModelElement, propertyName);

            // A full refresh or an Enabled or ReadOnly change recomputes TabStop: it is on only
            // when the control is enabled and not read-only.
            if(String.IsNullOrEmpty(propertyName) || 
               propertyName == "Enabled" || 
               propertyName == "ReadOnly")
            {
                TabStop = (ViewModelElement.Enabled && (false == ViewModelElement.ReadOnly));
            }
        }

        #endregion
    }
}
