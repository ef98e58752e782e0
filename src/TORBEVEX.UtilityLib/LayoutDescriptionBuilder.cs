/*
 * Collects one layout document in memory and serializes it only when ToString is called.
 * BeginNavigationArea and BeginApplicationArea create the two areas, and the Add and Begin methods
 * write straight into them, so each area must be opened before anything is added to it. Navigation
 * entries and slave entries build the tree. BeginTabbedContainer and BeginGenericView add
 * top-level views, and AddGenericView nests a view inside a tab. Every control adder goes through
 * Add, which fills the shared control fields and works out automatic positions.
 */
using System.Collections.Generic;
using System.Globalization;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;
using TORBEVEX.UtilityLib.XmlEntities.SeControls;

namespace TORBEVEX.UtilityLib
{
    /// <summary>
    /// Builds the layout XML of the configuration window: the navigation tree and the views of the application area.
    /// The Add/Begin methods return the live entities, which callers may still change before ToString.
    /// A control added without x (or y) gets x 10 (or the row below the view's last control; the first row is y 10).
    /// </summary>
    public class LayoutDescriptionBuilder
    {
        /// <summary>
        /// Marks a coordinate to be placed automatically, so a caller cannot ask for an explicit
        /// position of -1.
        /// </summary>
        private const int AutoPosition = -1;
        /// <summary>
        /// The default x, and the y of the first auto-placed control in an empty view.
        /// </summary>
        private const int StartPosition = 10;
        /// <summary>
        /// The vertical step from the last control of a view to the next auto-placed row.
        /// </summary>
        private const int RowPitch = 30;
        /// <summary>
        /// The one document that every Begin and Add call changes; ToString serializes it as it
        /// stands at that moment.
        /// </summary>
        private readonly UiLayoutDescriptionInfo _layout = new UiLayoutDescriptionInfo();

        /// <summary>
        /// Opens the navigation area; it starts empty unless keepEntries is set and one is open already.
        /// </summary>
        public void BeginNavigationArea(bool keepEntries)
        {
            // When keepEntries is false, any existing tree is replaced, so entries added before
            // this call are lost.
            if (!keepEntries || _layout.NavigationArea == null)
            {
                _layout.NavigationArea = new NavigationAreaInfo();
            }
        }

        public void BeginApplicationArea()
        {
            // Replaces any earlier application area, so views added before this call no longer
            // appear in the output.
            _layout.ApplicationArea = new ApplicationAreaInfo();
        }

        public EntryInfo AddNavigationAreaEntry(string label, string viewId)
        {
            var entry = new EntryInfo { Label = label, AssignedApplicationViewId = viewId };
            // Relies on a navigation area already being open through BeginNavigationArea.
            _layout.NavigationArea.Entries.Add(entry);
            return entry;
        }

        public EntryInfo AddNavigationAreaSlaveEntry(ref EntryInfo parent, string label, string viewId)
        {
            // EntryInfo.Entries has no initial list, so the list is created with the first child;
            // leaf entries therefore serialize with no Entry elements.
            var entry = new EntryInfo { Label = label, AssignedApplicationViewId = viewId };
            (parent.Entries ?? (parent.Entries = new List<EntryInfo>())).Add(entry);
            return entry;
        }

        public TabbedViewInfo BeginTabbedContainer(string viewId, string label)
        {
            var tab = new TabbedViewInfo { ViewId = viewId, Label = label };
            // Relies on BeginApplicationArea; the tab shares the list with generic views and
            // serializes as a TabbedContainer element.
            _layout.ApplicationArea.ApplicationViews.Add(tab);
            return tab;
        }

        public GenericViewInfo AddGenericView(ref TabbedViewInfo tab, string viewId, string label, LayoutManager layoutManager = LayoutManager.Absolute)
        {
            var view = CreateView(viewId, label, layoutManager);
            // The view goes only into the tab and not into the application area's top-level list.
            tab.TabbedViews.Add(view);
            return view;
        }

        public GenericViewInfo BeginGenericView(string viewId, string label, LayoutManager layoutManager)
        {
            var view = CreateView(viewId, label, layoutManager);
            _layout.ApplicationArea.ApplicationViews.Add(view);
            return view;
        }

        public FdtCaptionControlInfo AddFdtCaptionControl(ref GenericViewInfo view, string label, string tag, int xAxis = AutoPosition, int yAxis = AutoPosition)
        {
            return Add(view, new FdtCaptionControlInfo(), label, tag, xAxis, yAxis);
        }

        public FdtIpAddressControlInfo AddFdtIpAddressControl(ref GenericViewInfo view, string label, string tag, int xAxis = AutoPosition, int yAxis = AutoPosition)
        {
            return Add(view, new FdtIpAddressControlInfo(), label, tag, xAxis, yAxis);
        }

        public SeTextControlInfo AddSeTextControl(ref GenericViewInfo view, string label, string tag, int xAxis = AutoPosition, int yAxis = AutoPosition)
        {
            return Add(view, new SeTextControlInfo(), label, tag, xAxis, yAxis);
        }

        public SeComboBoxControlInfo AddSeComboBoxControl(ref GenericViewInfo view, string label, string tag, int xAxis = AutoPosition, int yAxis = AutoPosition)
        {
            return Add(view, new SeComboBoxControlInfo(), label, tag, xAxis, yAxis);
        }

        public SeNumericUpDownControlInfo AddSeNumericUpDownControl(ref GenericViewInfo view, string label, string tag, string unit, int xAxis = AutoPosition, int yAxis = AutoPosition)
        {
            // Add leaves Unit alone, so the unit set here survives.
            return Add(view, new SeNumericUpDownControlInfo { Unit = unit }, label, tag, xAxis, yAxis);
        }

        /// <summary>
        /// Unlike the adders above, x and y have no defaults here, though passing AutoPosition
        /// still places the button automatically.
        /// </summary>
        public FdtButtonControlInfo AddFdtButtonControl(ref GenericViewInfo view, string label, string tag, int actionId, string tooltip, int xAxis, int yAxis)
        {
            return Add(view, new FdtButtonControlInfo { ActionId = actionId, Tooltip = tooltip }, label, tag, xAxis, yAxis);
        }

        public SeBitEnumeratedControlInfo AddSeBitEnumeratedControlInfo(ref GenericViewInfo view, string label, string tag, int xAxis, int yAxis)
        {
            return Add(view, new SeBitEnumeratedControlInfo { BitEnumeratorList = new BitEnumeratorListInfo() }, label, tag, xAxis, yAxis);
        }

        public SeAuthedAddressListXmlEntity AddSeAuthedAddressListControl(ref GenericViewInfo view, string label, string tag, int xAxis, int yAxis)
        {
            return Add(view, new SeAuthedAddressListXmlEntity { DataSource = string.Empty }, label, tag, xAxis, yAxis);
        }

        public SeDeviceListXmlEntity AddSeDeviceListControl(ref GenericViewInfo view, string label, string tag, int xAxis, int yAxis)
        {
            return Add(view, new SeDeviceListXmlEntity { DataSource = string.Empty }, label, tag, xAxis, yAxis);
        }

        /// <summary>
        /// Adds the variable editor of one slave; its TotalSize carries the four page sizes.
        /// </summary>
        public SeVariableEditorXmlEntity AddSeIoListControl(ref GenericViewInfo view, string label, string tag, uint inputBytes, uint inputBits, uint outputBytes, uint outputBits, int xAxis, int yAxis)
        {
            // For example, 4 input bytes, 2 input bits, 8 output bytes and 0 output bits give
            // "Input:4,InputBit:2,Output:8,OutputBit:0", and the invariant culture keeps this text
            // the same under any thread culture.
            var editor = new SeVariableEditorXmlEntity
            {
                DataSource = string.Empty,
                TotalSize = string.Format(CultureInfo.InvariantCulture, "Input:{0},InputBit:{1},Output:{2},OutputBit:{3}", inputBytes, inputBits, outputBytes, outputBits)
            };
            return Add(view, editor, label, tag, xAxis, yAxis);
        }

        /// <summary>
        /// The layout XML.
        /// </summary>
        public override string ToString()
        {
            // Edits made to returned entities after they were added still show up here.
            return FxmXmlSerializer.Serialize(_layout);
        }

        private static GenericViewInfo CreateView(string viewId, string label, LayoutManager layoutManager)
        {
            // The layout manager is written by its enum name, "Absolute" or "Relative".
            return new GenericViewInfo { ViewId = viewId, Label = label, LayoutManager = layoutManager.ToString() };
        }

        private T Add<T>(GenericViewInfo view, T control, string label, string tag, int xAxis, int yAxis)
            where T : FdtControlInfo
        {
            // Only an automatic y counts as a new row; an automatic x alone does not.
            bool newRow = yAxis == AutoPosition;
            if (newRow)
            {
                int count = view.FdtControls.Count;
                // The step is taken from the last control added, not the lowest one. For example,
                // controls at y 10 and 200 put the next automatic control at 230, and an empty
                // view starts at 10.
                yAxis = count == 0 ? StartPosition : view.FdtControls[count - 1].Location.LocationY + RowPitch;
            }

            control.Label = label;
            control.Tag = tag;
            // Every control is enabled here; the view data can disable it later.
            control.Enabled = true;
            control.Location = new LocationInfo { LocationX = xAxis == AutoPosition ? StartPosition : xAxis, LocationY = yAxis, NewRow = newRow };
            view.FdtControls.Add(control);
            return control;
        }
    }
}
