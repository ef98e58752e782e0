/*
 * Builds UI layout and view-data XML in code, reads it back through XmlEntityDeserializer, and
 * checks that the structure survives the round trip. The layout test drives
 * LayoutDescriptionBuilder in a fixed order: navigation area first, then application area. Each
 * Add call takes the entry or view it fills by ref. The view-data test builds the entity graph
 * directly and serializes it with FxmXmlSerializer. Both tests also parse the raw XML to pin down
 * what the written text itself looks like, not only what the reader makes of it.
 */
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using TORBEVEX.UtilityLib;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;
using TORBEVEX.UtilityLib.XmlEntities.SeControls;
using Xunit;

namespace Tests.UtilityLib
{
    public class LayoutAndViewDataTests
    {
        [Fact]
        public void LayoutRoundTripsWithTreeViewsAndTabbedContainers()
        {
            var builder = new LayoutDescriptionBuilder();
            builder.BeginNavigationArea(false);
            builder.AddNavigationAreaEntry("General", "ViewGeneral");
            // The returned entry is kept so that the slave entry can be hung under it; passing it
            // by ref hands the same entry back to the builder.
            var devices = builder.AddNavigationAreaEntry("Devices", "ViewDevices");
            builder.AddNavigationAreaSlaveEntry(ref devices, "3 \"PN\"", "ViewDeviceIo.IoTab");
            builder.BeginApplicationArea();
            var tab = builder.BeginTabbedContainer("ViewGeneral", "General");
            var page = builder.AddGenericView(ref tab, "ViewIpDhcp", "IP");
            builder.AddFdtCaptionControl(ref page, "IP settings", "CaptionIpSetting");
            builder.AddFdtIpAddressControl(ref page, "IP address", "IPAddress", 30);
            builder.AddSeTextControl(ref page, "Device name", "DeviceName").StringLength = 32;
            // BeginGenericView starts a top-level application view, unlike AddGenericView, which
            // adds a page inside the tabbed container.
            var editorPage = builder.BeginGenericView("VarEditor1", "", LayoutManager.Absolute);
            // The first four size arguments reappear in TotalSize as
            // Input:4,InputBit:2,Output:8,OutputBit:0, and the three trailing zeros don't appear
            // in that string.
            builder.AddSeIoListControl(ref editorPage, "IO", "VarEditor1", 4, 2, 8, 0, 0, 0);
            // Its return value is not kept because only the view's LayoutManager is checked later.
            builder.BeginGenericView(string.Empty, "ViewDeviceIoVariable.3", LayoutManager.Relative);
            string xml = builder.ToString();

            UiLayoutDescriptionInfo layout = new XmlEntityDeserializer().ReadUiLayoutDescriptionInfo(xml);

            Assert.Equal(new[] { "ViewGeneral", "ViewDevices" }, layout.NavigationArea.Entries.Select(e => e.AssignedApplicationViewId));
            Assert.Equal("ViewDeviceIo.IoTab", layout.NavigationArea.Entries[1].Entries.Single().AssignedApplicationViewId);
            var tabbed = Assert.IsType<TabbedViewInfo>(layout.ApplicationArea.ApplicationViews[0]);
            var ipPage = Assert.IsType<GenericViewInfo>(tabbed.TabbedViews.Single());
            Assert.Equal("Absolute", ipPage.LayoutManager);
            Assert.Equal(new[] { typeof(FdtCaptionControlInfo), typeof(FdtIpAddressControlInfo), typeof(SeTextControlInfo) }, ipPage.FdtControls.Select(c => c.GetType()));
            // The builder assigns the locations: 10,10, then 30,40, then 10,70, so each control
            // sits 30 lower than the one before.
            Assert.Equal(new[] { "10,10", "30,40", "10,70" }, ipPage.FdtControls.Select(c => c.Location.LocationX + "," + c.Location.LocationY));
            Assert.Equal(32, ((SeTextControlInfo)ipPage.FdtControls[2]).StringLength);
            // The variable editor is the only control of the second application view, and its
            // DataSource is filled although no data source was passed to the builder.
            var editor = (SeVariableEditorXmlEntity)((GenericViewInfo)layout.ApplicationArea.ApplicationViews[1]).FdtControls.Single();
            Assert.Equal("Input:4,InputBit:2,Output:8,OutputBit:0", editor.TotalSize);
            Assert.NotNull(editor.DataSource);
            Assert.Equal("Relative", ((GenericViewInfo)layout.ApplicationArea.ApplicationViews[2]).LayoutManager);

            // The printer's view of the same text: application area first, navigation area last.
            XElement root = XDocument.Parse(xml).Root;
            Assert.Equal("ApplicationArea", ((XElement)root.FirstNode).Name.LocalName);
            Assert.Equal("NavigationArea", ((XElement)root.LastNode).Name.LocalName);
            // The tab page is written as a GenericView element nested under the TabbedContainer
            // whose viewId matches, with the page label as an attribute.
            Assert.Equal("IP", root.XPathSelectElement("//TabbedContainer[@viewId='ViewGeneral']/GenericView").Attribute("label").Value);
        }

        [Fact]
        public void ViewDataRoundTripsWithValuesChoicesAndValidators()
        {
            var viewData = new ViewDataInfo();
            // ModifiedSpecified is set together with Modified, and the read-back checks both;
            // EnabledSpecified is never set and must stay false.
            viewData.ControlData.Add(new ControlDataInfo
            {
                Tag = "StartingMode", Label = "Starting mode", Value = "1", PrintValue = "Manual", Modified = true, ModifiedSpecified = true,
                ChoiceCollection = new ChoiceCollectionInfo { Choices = { new ChoiceInfo { Tag = "0", Caption = "Auto" }, new ChoiceInfo { Tag = "1", Caption = "Manual" } } }
            });
            viewData.ControlData.Add(new ControlDataInfo
            {
                Tag = "PollingPeriod", Value = "20", Validator = new ValidatorInfo { Type = "numericRange", Min = "1", Max = "3600" }
            });
            string xml = FxmXmlSerializer.Serialize(viewData);

            ViewDataInfo read = new XmlEntityDeserializer().ReadViewDataInfo(xml);

            ControlDataInfo mode = read.ControlData[0];
            Assert.Equal(new[] { "StartingMode", "1", "Manual", "Starting mode" }, new[] { mode.Tag, mode.Value, mode.PrintValue, mode.Label });
            Assert.True(mode.ModifiedSpecified && mode.Modified);
            // An optional flag that was never set must not appear after serialization and reading.
            Assert.False(mode.EnabledSpecified);
            Assert.Equal(new[] { "0:Auto", "1:Manual" }, mode.ChoiceCollection.Choices.Select(c => c.Tag + ":" + c.Caption));
            ValidatorInfo validator = read.ControlData[1].Validator;
            Assert.Equal(new[] { "numericRange", "1", "3600" }, new[] { validator.Type, validator.Min, validator.Max });
            // PrintValue is written as a printValue attribute on the first ControlData element.
            Assert.Equal("Manual", XDocument.Parse(xml).Root.Elements("ControlData").First().Attribute("printValue").Value);
        }
    }
}
