/*
 * Drives MyViewModelMapper and DtmController without a window. The constructor builds a three-view
 * layout, deserializes it, and maps its navigation area and then its application area into one
 * shared DtmUiViewModel. Each test inspects or changes that view-model tree. The controller test
 * feeds view data through the same mapper, so values land on the controls found by tag. The
 * combo-box test attaches a real SeComboBoxControl to a mapped view model to see how the control
 * treats a value outside its choices.
 */
using System.Collections.Generic;
using System.Linq;
using QuavoLix;
using QuavoLix.Controls.SeAccessControlList;
using QuavoLix.Controls.SeComboBox;
using QuavoLix.Controls.SeText;
using QuavoLix.Controls.SeVariableEditor;
using QuavoLix.DtmIntegration;
using QuavoLix.Exceptions;
using SydaRio.DtmManager.DtmUi.ViewModel;
using TORBEVEX.ConfigurationDataTypes;
using TORBEVEX.UtilityLib;
using LayoutManager = TORBEVEX.UtilityLib.LayoutManager;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;
using Xunit;

namespace Tests.Window
{
    public class MappingTests
    {
        private readonly DtmUiViewModel _root = new DtmUiViewModel();
        /// <summary>
        /// The mapper writes into _root, so the tests read their results from _root rather than
        /// from the mapper.
        /// </summary>
        private readonly MyViewModelMapper _mapper;

        /// <summary>
        /// The window's mappers over a layout as 003 builds it: a security page, a tabbed SNMP page and a variable page.
        /// </summary>
        public MappingTests()
        {
            var builder = new LayoutDescriptionBuilder();
            builder.BeginNavigationArea(false);
            EntryInfo security = builder.AddNavigationAreaEntry("Security", "ViewSecurity");
            // The slave entry is attached to the Security entry, so the mapper makes it that
            // node's only child.
            builder.AddNavigationAreaSlaveEntry(ref security, "IO", "VarEditor1");
            builder.AddNavigationAreaEntry("SNMP", "ViewSnmpTab");
            builder.BeginApplicationArea();
            GenericViewInfo view = builder.BeginGenericView("ViewSecurity", "Security", LayoutManager.Absolute);
            builder.AddSeTextControl(ref view, "Device name", "DeviceName");
            builder.AddSeComboBoxControl(ref view, "Mode", "Mode");
            builder.AddSeAuthedAddressListControl(ref view, "Addresses", "AuthedAddressList", 10, 100);
            TabbedViewInfo tabs = builder.BeginTabbedContainer("ViewSnmpTab", "SNMP");
            GenericViewInfo snmp = builder.AddGenericView(ref tabs, "ViewSnmp", "Agent");
            builder.AddSeTextControl(ref snmp, "Contact", "Contact");
            GenericViewInfo editor = builder.BeginGenericView("VarEditor1", "", LayoutManager.Absolute);
            builder.AddSeIoListControl(ref editor, "IO", "VarEditor1", 4, 2, 8, 0, 0, 0);
            // The layout is turned into XML and read back, so the mapper gets the same entities
            // that layout XML would produce.
            UiLayoutDescriptionInfo layout = new XmlEntityDeserializer().ReadUiLayoutDescriptionInfo(builder.ToString());

            _mapper = new MyViewModelMapper(_root, null);
            // Navigation is mapped before the application area, and both calls fill _root in
            // place.
            _mapper.CreateNavigationViewModel(layout.NavigationArea);
            _mapper.CreateApplicationAreaViewModel(layout.ApplicationArea);
        }

        [Fact]
        public void MapperTurnsTheLayoutIntoNavigationAndSeViews()
        {
            NavigationElementViewModel securityNode = _root.Navigation.RootElements[0];
            // Only the two top-level entries become root elements; the VarEditor1 slave entry sits
            // beneath the first one.
            Assert.Equal(new[] { "ViewSecurity", "ViewSnmpTab" }, _root.Navigation.RootElements.Select(e => e.ApplicationViewId));
            Assert.Equal("VarEditor1", securityNode.ChildItems.Single().ApplicationViewId);

            List<ApplicationViewBaseViewModel> views = _root.ApplicationArea.ApplicationViews.ToList();
            var security = Assert.IsType<GenericApplicationViewViewModel>(views[0]);
            // Each Se builder call maps to its own view-model type, in the order the controls were
            // added.
            Assert.Equal(new[] { typeof(SeTextControlViewModel), typeof(SeComboBoxControlViewModel), typeof(SeAuthedAddressListViewModel) },
                security.Controls.Select(c => c.GetType()));
            // The tabbed container becomes a GenericTabbedApplicationViewViewModel whose child
            // view keeps the page id ViewSnmp, not the container id.
            var snmp = Assert.IsType<GenericTabbedApplicationViewViewModel>(views[1]);
            Assert.Equal("ViewSnmp", snmp.ApplicationViews.Single().ApplicationViewId);
            var editor = (SeVariableEditorViewModel)((GenericApplicationViewViewModel)views[2]).Controls.Single();
            // SlaveId comes from the tag passed to AddSeIoListControl, and TotalSize carries the
            // same size string that the layout XML holds.
            Assert.Equal(new[] { "VarEditor1", "Input:4,InputBit:2,Output:8,OutputBit:0" }, new[] { editor.SlaveId, editor.TotalSize });
        }

        [Fact]
        public void ControllerMapsViewDataByTagAndRefusesMalformedXml()
        {
            // Only the root and the mapper are supplied; the other constructor arguments are null.
            var controller = new DtmController(null, _root, _mapper, null);
            var addresses = new AuthedAddressesInfo { UpdateAuthedAddressList = true };
            addresses.AuthedAddresses.Add(new AuthedAddress { Tag = "A1", IpAddress = "10.0.0.1" });
            var viewData = new ViewDataInfo();
            // Contact sits on the SNMP tab page and DeviceName on the security view, so a single
            // update reaches controls in different views.
            viewData.ControlData.Add(new ControlDataInfo { Tag = "Contact", Value = "Ops" });
            viewData.ControlData.Add(new ControlDataInfo { Tag = "DeviceName", Value = "Pump 1" });
            // The address list gets its rows as a serialized AuthedAddressesInfo in DataSource
            // rather than in Value.
            viewData.ControlData.Add(new ControlDataInfo { Tag = "AuthedAddressList", DataSource = FxmXmlSerializer.Serialize(addresses) });

            controller.UpdateViewData(FxmXmlSerializer.Serialize(viewData));

            Assert.Equal("Pump 1", ((SeTextControlViewModel)_root.ApplicationArea.FindControlsByTag("DeviceName").Single()).Value);
            Assert.Equal("Ops", ((SeTextControlViewModel)_root.ApplicationArea.FindControlsByTag("Contact").Single()).Value);
            var list = (SeAuthedAddressListViewModel)_root.ApplicationArea.FindControlsByTag("AuthedAddressList").Single();
            Assert.Equal("10.0.0.1", list.DataSource.AuthedAddresses.Single().IpAddress);
            // Truncated XML raises InvalidControlDataXmlException.
            Assert.Throws<InvalidControlDataXmlException>(() => controller.UpdateViewData("<ViewData><ControlData"));
        }

        [Fact]
        public void StatusInfoShowsTheDataSetStateItNames()
        {
            _root.StatusArea = new StatusAreaViewModel();

            // InvalidModified shows as Modified, while AllDataLoaded sets the state to None.
            _mapper.MapDtmStatusInfo(new DtmInfo { DataSetState = "InvalidModified" });
            Assert.Equal(InstanceDataSetState.Modified, _root.StatusArea.InstanceDataSetState);
            _mapper.MapDtmStatusInfo(new DtmInfo { DataSetState = "AllDataLoaded" });
            Assert.Equal(InstanceDataSetState.None, _root.StatusArea.InstanceDataSetState);
        }

        [Fact]
        public void ComboBoxKeepsAValueThatIsNoneOfItsChoices()
        {
            var mode = (SeComboBoxControlViewModel)_root.ApplicationArea.FindControlsByTag("Mode").Single();
            mode.SetChoices(new[] { new ChoiceViewModel { Tag = "0", Caption = "Off" }, new ChoiceViewModel { Tag = "1", Caption = "On" } });
            // The control is disposed at the end of the block, and the view model it was attached
            // to is still asserted on inside it.
            using (var control = new SeComboBoxControl())
            {
                control.AttachViewModelElement(mode);
                // A listed choice is set first so that the control starts from a valid selection;
                // the next value matches no choice.
                mode.Value = "1";

                mode.Value = "7";

                // The attached control must neither reset nor replace the unlisted value.
                Assert.Equal("7", mode.Value);
            }
        }
    }
}
