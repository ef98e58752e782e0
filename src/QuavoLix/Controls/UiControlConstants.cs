namespace QuavoLix.Controls
{
    /// <summary>
    /// Defines constants used by UI controls.
    /// </summary>
    internal class UiControlConstants
    {
        #region Constants

        /// <summary>
        /// Horizontal distance value to separate action area buttons (location of buttons in action area)
        /// </summary>
        public const int ActionAreaButtonDistance = 10;

        /// <summary>
        /// Height of an action area button [unit px]
        /// </summary>
        public const int ActionAreaButtonHeight = 28;

        /// <summary>
        /// Width of an action area button [unit px]
        /// </summary>
        public const int ActionAreaButtonWidth = 100;

        /// <summary>
        /// space between edit buttons and command buttons. if no command button is displayed
        /// the seperation space is equal the left/right space defined in the MainWindow resource file
        /// </summary>
        public const int ActionAreaSeparationSpaceWidth = 30;

        /// <summary>
        /// Horizontal space between logo (right) and buttons or footer text (left) [unit px]
        /// </summary>
        public const int ActionAreaLogoSpaceHorizontal = 10;

        /// <summary>
        /// Vertical space between logo (top or bottom) and buttons or footer text (bottom or top) [unit px]
        /// </summary>
        public const int ActionAreaLogoSpaceVertical = 10;

        /// <summary>
        /// correction offset to improve the text alignment, because the text box is broader than the real text
        /// </summary>
        public const int ActionAreaLogoTextWidthCorrection = 3;

        /// <summary>
        /// Height of Checkboxes [unit px]
        /// </summary>
        public const int BitEnumCheckboxHeight = 16;

        /// <summary>
        /// Width of Checkboxes [unit px]
        /// </summary>
        public const int BitEnumCheckboxWidthAndGapToTheLabel = 30;

        /// <summary>
        /// Defines the vertical gap between bit enum checkboxes [unit px]
        /// </summary>
        public const int BitEnumGapCheckboxVertical = 10;

        /// <summary>
        /// Horizontal gap between icon and checkbox [unit px]
        /// </summary>
        public const int BitEnumGapIconCheckbox = 10;

        /// <summary>
        /// Horizontal gap between the label and the checkbox [unit px]
        /// </summary>
        public const int BitEnumGapLabelIcon = 0;

        /// <summary>
        /// Height of bit enum checkbox labels [unit px]
        /// </summary>
        public const int BitEnumLabelHeight = 24;

        /// <summary>
        /// Height of the control button [unit px]
        /// </summary>
        public const int ButtonHeight = 28;

        /// <summary>
        /// Width of the control button [unit px]
        /// </summary>
        public const int ButtonWidth = 150;

        /// <summary>
        /// Defines the height of a caption [unit px]
        /// </summary>
        public const int CaptionHeight = 20;

        /// <summary>
        /// Defines the width of a caption [unit px]
        /// </summary>
        public const int CaptionWidth = 400;

        /// <summary>
        /// Horizontal gap between the combobox and the unit [unit px]
        /// </summary>
        public const int ComboboxGapComboUnit = 10;

        /// <summary>
        /// Horizontal gap between icon and combobox [unit px]
        /// </summary>
        public const int ComboboxGapIconCombo = 10;

        /// <summary>
        /// Horizontal gap between the label and the icon in the combobox control [unit px]
        /// </summary>
        public const int ComboboxGapLabelIcon = 0;

        /// <summary>
        /// Height of the combobox field [unit px]
        /// </summary>
        public const int ComboboxHeight = 24;

        /// <summary>
        /// Height of the combobox label [unit px]
        /// </summary>
        public const int ComboboxLabelHeight = 24;

        /// <summary>
        /// Max. number of visible items in the dropdown
        /// </summary>
        public const int ComboboxNumberOfVisibleItems = 7;

        /// <summary>
        /// Height of the combobox unit label [unit px]
        /// </summary>
        public const int ComboboxUnitLabelHeight = 24;

        /// <summary>
        /// Width of the combobox unit label [unit px]
        /// </summary>
        public const int ComboboxUnitLabelWidth = 50;

        /// <summary>
        /// Width of the combobox field [unit px]
        /// </summary>
        public const int ComboboxWidth = 150;

        /// <summary>
        /// Width of the label in combo boxes and text fields [unit px]
        /// </summary>
        public const int FdtControlLabelWidth = 160;

        /// <summary>
        /// Horizontal space between contols [unit px]
        /// </summary>
        public const int HorizontalControlGap = 8;

        /// <summary>
        /// Height of an icon [unit px]
        /// </summary>
        public const int IconHeight = 16;

        /// <summary>
        /// Width of an icon [unit px]
        /// </summary>
        public const int IconWidth = 16;

        /// <summary>
        /// horizontal space between application edge (left) and logo (right) [unit px]
        /// </summary>
        public const int IdentificationAreaSpaceHorizontal = 10;

        /// <summary>
        /// horizontal space between application edge (left) and logo (right) [unit px]
        /// </summary>
        public const int IdentificationAreaSpaceHorizontalImage = 10;

        /// <summary>
        /// Horizontal space between application edge (right) and text (left) [unit px]
        /// Fields can be path with just one vertical line.
        /// </summary>
        public const int IdentificationAreaSpaceHorizontalText = 10;

        /// <summary>
        /// Vertical space between text fields [unit px]
        /// </summary>
        public const int IdentificationAreaSpaceText = 4;

        /// <summary>
        /// vertical space between application edge (top and bottom) and logo (center) [unit px]
        /// </summary>
        public const int IdentificationAreaSpaceVertical = 10;

        /// <summary>
        /// Vertical space between the logo and the application edge (top/bottom) [unit px]
        /// </summary>
        public const int IdentificationAreaSpaceVerticalImage = 10;

        /// <summary>
        /// Vertical space between application edge (top and bottom) and text (center) [unit px]
        /// </summary>
        public const int IdentificationAreaSpaceVerticalText = 10;

        /// <summary>
        /// Vertical offset at the beginning of the main control area [unit px]
        /// </summary>
        public const int InitialVerticalOffset = 0;

        /// <summary>
        /// Width of Radio Buttons for option set [unit px]
        /// </summary>
        public const int OptionRadioButtonWidth = 160;

        /// <summary>
        /// Height of a static text [unit px]
        /// </summary>
        public const int StaticTextHeight = 20;

        /// <summary>
        /// Width of static text [unit px]
        /// </summary>
        public const int StaticTextWidth = 400;

        /// <summary>
        /// Defines the width of a connection state field within the status pane [unit px]
        /// </summary>
        public const int StatusPaneConnectionStateWidth = 120;

        /// <summary>
        /// Defines the width of a data source field within the status pane [unit px]
        /// </summary>
        public const int StatusPaneDataSourceWidth = 140;

        /// <summary>
        /// Defines the width of a standard status pane area [unit px]
        /// </summary>
        public const int StatusPaneDefaultWidth = 24;

        /// <summary>
        /// Horizontal gap between the icon and the text in the text field [unit px]
        /// </summary>
        public const int TextFieldGapIconText = 10;

        /// <summary>
        /// Horizontal gap between the label and the icon in the text field control [unit px]
        /// </summary>
        public const int TextFieldGapLabelIcon = 0;

        /// <summary>
        /// Horizontal gap between the text and the unit [unit px]
        /// </summary>
        public const int TextFieldGapTextUnit = 10;

        /// <summary>
        /// Height of the text field [unit px]
        /// </summary>
        public const int TextFieldHeight = 24;

        /// <summary>
        /// Height of the text field label [unit px]
        /// </summary>
        public const int TextFieldLabelHeight = 24;

        /// <summary>
        /// Width of the text field unit label [unit px]
        /// </summary>
        public const int TextFieldUnitLabelWidth = 50;

        /// <summary>
        /// Height of the text field unit label [unit px]
        /// </summary>
        public const int TextFieldUnitLabelHeight = 24;

        /// <summary>
        /// Width of the text field [unit px]
        /// </summary>
        public const int TextFieldWidth = 150;

        /// <summary>
        /// Width of the command tool tip text function [unit px]
        /// </summary>
        public const int TooltipTextWidth = 300;

        /// <summary>
        /// Vertical space between the controls (excluding the space needed to accommodate labels)
        /// </summary>
        public const int VerticalControlGap = 8;
        #endregion
        #region Construction and destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="UiControlConstants"/> class.
        /// Prevents the object from being created because all methods and constants are static.
        /// </summary>
        private UiControlConstants()
        {
        }
        #endregion
    }
}
