/*
 * Builds a fixed layout description for the general configuration settings: one navigation entry
 * and one tabbed container holding IP, Ethernet IO, security, SNMP and NTP client pages. Every
 * page method follows the same steps: add a generic view to the shared TabbedViewInfo, set its
 * help context id from a HelpContent value, then add caption, text, combo, IP address, numeric,
 * button or checkbox controls through the LayoutDescriptionBuilder. Some controls keep the
 * builder's default placement and size, while others get explicit x and y values and an
 * OverwriteSizeInfo. The class holds no state, so everything it produces goes into the builder
 * passed by ref. Several values on the SNMP page line up with parameters that SnmpUiConnector
 * defines: the 32-character Location and Contact lengths and the value 1 on the enable checkbox.
 */
using System.Collections.Generic;
using System.Globalization;
using TORBEVEX.UtilityLib;
using static TORBEVEX.ConfigurationController.LanguageProxy;
using static TORBEVEX.ConfigurationController.Resources.Constants.Constants.NlsKeyConstants;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;
using TORBEVEX.UtilityLib.XmlEntities.SeControls;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.UI.Structure
{
    /// <summary>
    /// Has no fields. Each public method only writes into the builder it is given, so callers
    /// decide when and how often the layout is built.
    /// </summary>
    internal class StaticUiStructureProvider
    {
        /// <summary>
        /// Registers the navigation entry for the general settings. The literal id "ViewGeneral" is
        /// also passed to BeginTabbedContainer in AddApplicationArea, so the two strings must be
        /// changed together.
        /// </summary>
        public void AddNavigationArea(ref LayoutDescriptionBuilder layoutDescriptionBuilder)
        {
            layoutDescriptionBuilder.AddNavigationAreaEntry(T(CONFIG_NAVIGATION_GENERAL), "ViewGeneral");
        }

        /// <summary>
        /// The general settings pages all go into one tabbed container, added in the order of the
        /// calls below.
        /// </summary>
        public void AddApplicationArea(ref LayoutDescriptionBuilder layoutDescriptionBuilder)
        {
            // The returned TabbedViewInfo is the container that every page method adds its view
            // to. The container and the navigation entry share both the id and the localized
            // title.
            TabbedViewInfo tabbedView = layoutDescriptionBuilder.BeginTabbedContainer("ViewGeneral", T(CONFIG_NAVIGATION_GENERAL));
            // The help context id is the integer value of the HelpContent member written as text.
            // InvariantCulture keeps that text independent of the culture the tool runs under.
            tabbedView.HelpContextId = ((int)HelpContent.ConfigurationGeneralSettings).ToString(CultureInfo.InvariantCulture);

            // Every page method receives the same tabbedView and builder by ref. Each page is a
            // separate view inside one container, so none of them depends on another page's
            // controls.
            AddIpSettingsPage(ref tabbedView, ref layoutDescriptionBuilder);
            AddEthernetIoPage(ref tabbedView, ref layoutDescriptionBuilder);
            AddSecurityPage(ref tabbedView, ref layoutDescriptionBuilder);
            AddSnmpPage(ref tabbedView, ref layoutDescriptionBuilder);
            AddNtpClientConfigurationPage(ref tabbedView, ref layoutDescriptionBuilder);
        }

        /// <summary>
        /// Unlike the IP page, which leaves placement to the builder, this page tracks its own
        /// coordinates in two local counters. The help context points at the time server settings
        /// topic rather than the general settings one.
        /// </summary>
        private void AddNtpClientConfigurationPage(ref TabbedViewInfo genericTabView, ref LayoutDescriptionBuilder layoutDescriptionBuilder)
        {
            GenericViewInfo ntpClientConfigurationView = layoutDescriptionBuilder.AddGenericView(ref genericTabView, NtpClientConfigurationView, T(CONFIG_EVENT_LOGGING));
            ntpClientConfigurationView.HelpContextId = ((int)HelpContent.ConfigurationTimeServerSettings).ToString(CultureInfo.InvariantCulture);

            // Fixed layout for this page. The caption sits at (10,10). Each following row moves
            // down 30 and is indented to x=30, so the combo is at y=40, the primary server at 70,
            // the secondary server at 100 and the polling period at 130.
            int yIncrement = 10, xIncrement = 10;

            // The caption takes the counters before either one has been incremented.
            layoutDescriptionBuilder.AddFdtCaptionControl(
                ref ntpClientConfigurationView,
                T(CONFIG_NTP_CLIENT_CONFIG),
                CaptionNtpClientConfig,
                xIncrement,
                yIncrement);

            yIncrement += 30;
            // The indent is applied once, after the caption, so only the controls under the
            // caption are shifted right.
            xIncrement += 20;

            // The combo is left at the builder's default sizes because no OverwriteSizeInfo is set
            // on it.
            layoutDescriptionBuilder.AddSeComboBoxControl(
                ref ntpClientConfigurationView,
                T(CONFIG_NTP_SETTING),
                StaticEnumerations.NTPSetting,
                xIncrement,
                yIncrement);

            yIncrement += 30;
            // The primary and secondary server addresses use the same IP address control type.
            // They differ only in their NLS key, their bound enumeration and their y position,
            // which is 30 apart.
            layoutDescriptionBuilder.AddFdtIpAddressControl(
                ref ntpClientConfigurationView,
                T(CONFIG_PRIMARY_NTP_SERVER_IPADDRESS),
                StaticEnumerations.PrimaryNTPSvrIpAddress,
                xIncrement,
                yIncrement);

            yIncrement += 30;
            layoutDescriptionBuilder.AddFdtIpAddressControl(
                ref ntpClientConfigurationView,
                T(CONFIG_SECONDARY_NTP_SERVER_IPADDRESS),
                StaticEnumerations.SecondaryNTPSvrIpAddress,
                xIncrement,
                yIncrement);

            yIncrement += 30;
            // Only this control's return value is kept, because it is the only control on the page
            // whose size is overridden afterwards. The unit text is the localized seconds string.
            SeNumericUpDownControlInfo pollingPeriod = layoutDescriptionBuilder.AddSeNumericUpDownControl(
                ref ntpClientConfigurationView,
                T(CONFIG_POLLING_PERIOD),
                StaticEnumerations.PollingPeriod,
                T(UNIT_SECONDS),
                xIncrement,
                yIncrement);

            // Only the unit column gets a named width here. The other sizes are left at zero.
            pollingPeriod.OverwriteSize = new OverwriteSizeInfo()
            {
                ControlHeight = 0,
                ControlWidth = 0,
                LabelWidth = 0,
                UnitWidth = UnitWithControlWidth
            };
        }

        /// <summary>
        /// Resolves an NLS key through LanguageSupport.GetNlsString. Every title and label in this
        /// class goes through here while the layout is being built, so the texts come from whatever
        /// language the lookup returns at that time.
        /// </summary>
        private string T(string nlsKey) => LanguageSupport.GetNlsString(nlsKey);

        /// <summary>
        /// Every control on this page is added without coordinates, so the builder's default
        /// placement decides where each one goes. The one exception is the rack number, which gets
        /// an explicit x. Only the two rack controls are kept in locals, because they are the only
        /// ones that get size overrides.
        /// </summary>
        private void AddIpSettingsPage(ref TabbedViewInfo tabbedView, ref LayoutDescriptionBuilder layoutDescriptionBuilder)
        {
            // This page shares the ConfigurationGeneralSettings help topic with the container
            // itself.
            GenericViewInfo ipSettingsView = layoutDescriptionBuilder.AddGenericView(ref tabbedView, IpDhcpView, T(CONFIG_TITLE_IP));
            ipSettingsView.HelpContextId = ((int)HelpContent.ConfigurationGeneralSettings).ToString(CultureInfo.InvariantCulture);

            // The first caption heads the address group: the IP address, subnet mask and default
            // gateway that follow.
            layoutDescriptionBuilder.AddFdtCaptionControl(
                ref ipSettingsView,
                T(CONFIG_IP_SETTINGS),
                CaptionIpSetting);
            // All three address fields use the IP address control type and no size override. Each
            // differs only in its NLS key and bound enumeration.
            layoutDescriptionBuilder.AddFdtIpAddressControl(
                ref ipSettingsView,
                T(CONFIG_IP_ADDRESS),
                StaticEnumerations.IPAddress);
            layoutDescriptionBuilder.AddFdtIpAddressControl(
                ref ipSettingsView,
                T(CONFIG_IP_SUBNET_MASK),
                StaticEnumerations.SubnetMask);
            layoutDescriptionBuilder.AddFdtIpAddressControl(
                ref ipSettingsView,
                T(CONFIG_IP_DEFAULT_GATEWAY),
                StaticEnumerations.GatewayAddress);

            // A second caption starts the rack group. It holds the rack id and rack number pair,
            // then the slot number and device name.
            layoutDescriptionBuilder.AddFdtCaptionControl(
                ref ipSettingsView,
                T(CONFIG_IP_RACK_INFORMATION),
                CaptionRackInformation);
            SeTextControlInfo parameterRackIdentification = layoutDescriptionBuilder.AddSeTextControl(
                ref ipSettingsView,
                T(CONFIG_IP_RACK_ID),
                StaticEnumerations.ParameterRackIdentification);
            // Rack id and rack number are sized as a pair. The rack id keeps a wide control and a
            // narrow unit column so that the rack number can follow it.
            parameterRackIdentification.OverwriteSize = new OverwriteSizeInfo()
            {
                ControlHeight = 0,
                ControlWidth = UnitWithControlWidth,
                LabelWidth = 0,
                UnitWidth = LabelUnitFakeControlWidth
            };

            // The x position is derived from 300, pulled back by INCREMENT_X and a further 2.
            SeTextControlInfo parameterRackNumber = layoutDescriptionBuilder.AddSeTextControl(
                ref ipSettingsView,
                T(CONFIG_IP_RACK_NUMBER),
                StaticEnumerations.ParameterRackNumber,
                300 - INCREMENT_X - 2);
            // Only a 40-wide control is needed for the rack number, and its unit column is zero.
            parameterRackNumber.OverwriteSize = new OverwriteSizeInfo()
            {
                ControlHeight = 0,
                ControlWidth = 40,
                LabelWidth = LabelUnitFakeControlWidth,
                UnitWidth = ZeroControlSize
            };

            // Slot number and device name come after the rack pair and keep the builder's default
            // size and placement.
            layoutDescriptionBuilder.AddSeTextControl(
                ref ipSettingsView,
                T(CONFIG_IP_SLOT_NUMBER),
                StaticEnumerations.SlotNumber);
            layoutDescriptionBuilder.AddSeTextControl(
                ref ipSettingsView,
                T(CONFIG_IP_DEVICE_NAME),
                StaticEnumerations.DeviceName);
        }

        /// <summary>
        /// Every control on this page gets an OverwriteSizeInfo. The numeric controls, which show a
        /// millisecond unit, use DefaultUnitWidth for their unit column. The combos have no unit
        /// and use LabelUnitFakeControlWidth instead. The three captions keep their default
        /// position and size.
        /// </summary>
        private void AddEthernetIoPage(ref TabbedViewInfo tabbedView, ref LayoutDescriptionBuilder layoutDescriptionBuilder)
        {
            // This page links to the IO settings help topic instead of the general one.
            GenericViewInfo ethernetIoView = layoutDescriptionBuilder.AddGenericView(ref tabbedView, EthernetIoView, T(CONFIG_TITLE_ETHERNET_IO));
            ethernetIoView.HelpContextId = ((int)HelpContent.ConfigurationIOSettings).ToString(CultureInfo.InvariantCulture);

            // The EIP caption groups the task combo and the two RPI numeric controls below it.
            layoutDescriptionBuilder.AddFdtCaptionControl(
                ref ethernetIoView,
                T(CONFIG_ETHERNET_IO_EIP),
                CaptionEipParameters);
            // The task combo is added without an x value, so it keeps the builder's default x. The
            // controls after it pass INCREMENT_X + 20.
            SeComboBoxControlInfo parameterTask = layoutDescriptionBuilder.AddSeComboBoxControl(
                ref ethernetIoView,
                T(CONFIG_ETHERNET_IO_TASK),
                StaticEnumerations.ParameterTask);
            // Every control on this page uses a 180 control width and MinLabelWidthOfControl as
            // its label width. This keeps the inputs in one aligned column, so change them
            // together.
            parameterTask.OverwriteSize = new OverwriteSizeInfo()
            {
                ControlHeight = 0,
                ControlWidth = 180,
                LabelWidth = MinLabelWidthOfControl,
                UnitWidth = LabelUnitFakeControlWidth
            };

            // Controls under a caption are indented 20 past INCREMENT_X. The caption itself stays
            // at the default position.
            SeNumericUpDownControlInfo parameterRpiT2O = layoutDescriptionBuilder.AddSeNumericUpDownControl(
                ref ethernetIoView,
                T(CONFIG_ETHERNET_IO_PRIT2O),
                StaticEnumerations.ParameterRpiT2O,
                T(CONFIG_UNIT_MS),
                INCREMENT_X + 20);
            // The RPI controls use DefaultUnitWidth because they carry the localized millisecond
            // unit. The combos on this page have no unit text.
            parameterRpiT2O.OverwriteSize = new OverwriteSizeInfo()
            {
                ControlHeight = 0,
                ControlWidth = 180,
                LabelWidth = MinLabelWidthOfControl,
                UnitWidth = DefaultUnitWidth
            };

            // Built the same way as the T2O control above. Only the NLS key and the bound
            // enumeration differ.
            SeNumericUpDownControlInfo parameterRpiO2T = layoutDescriptionBuilder.AddSeNumericUpDownControl(
                ref ethernetIoView,
                T(CONFIG_ETHERNET_IO_PRIO2T),
                StaticEnumerations.ParameterRpiO2T,
                T(CONFIG_UNIT_MS),
                INCREMENT_X + 20);
            parameterRpiO2T.OverwriteSize = new OverwriteSizeInfo()
            {
                ControlHeight = 0,
                ControlWidth = 180,
                LabelWidth = MinLabelWidthOfControl,
                UnitWidth = DefaultUnitWidth
            };

            // The hold-up time caption groups the hold-up time value and the fallback strategy
            // combo.
            layoutDescriptionBuilder.AddFdtCaptionControl(
                ref ethernetIoView,
                T(CONFIG_ETHERNET_IO_HOLD_UP_TIME_TITLE),
                CaptionHoldUpTime);

            // Like the RPI controls, the hold-up time is a numeric control in milliseconds with
            // the same 180-wide control.
            SeNumericUpDownControlInfo parameterHoldUpTime = layoutDescriptionBuilder.AddSeNumericUpDownControl(
                ref ethernetIoView,
                T(CONFIG_ETHERNET_IO_HOLD_UP_TIME),
                StaticEnumerations.ParameterHoldUpTime,
                T(CONFIG_UNIT_MS),
                INCREMENT_X + 20);
            parameterHoldUpTime.OverwriteSize = new OverwriteSizeInfo()
            {
                ControlHeight = 0,
                ControlWidth = 180,
                LabelWidth = MinLabelWidthOfControl,
                UnitWidth = DefaultUnitWidth
            };

            // The fallback combo is indented like the numeric controls but has no unit, so its
            // unit column uses LabelUnitFakeControlWidth.
            SeComboBoxControlInfo fallBackStrategy = layoutDescriptionBuilder.AddSeComboBoxControl(
                ref ethernetIoView,
                T(CONFIG_FALLBACK),
                StaticEnumerations.FallbackStrategy,
                INCREMENT_X + 20);
            fallBackStrategy.OverwriteSize = new OverwriteSizeInfo()
            {
                ControlHeight = 0,
                ControlWidth = 180,
                LabelWidth = MinLabelWidthOfControl,
                UnitWidth = LabelUnitFakeControlWidth
            };

            // The last caption on the page heads the single starting mode combo.
            layoutDescriptionBuilder.AddFdtCaptionControl(
                ref ethernetIoView,
                T(CONFIG_TASK_STARTING_MODE_GROUP),
                CaptionStartingModel);

            SeComboBoxControlInfo startingMode = layoutDescriptionBuilder.AddSeComboBoxControl(
                ref ethernetIoView,
                T(CONFIG_TASK_STARTING_MODE),
                StaticEnumerations.StartingMode,
                INCREMENT_X + 20);
            // This uses the same size set as the other combos here, so the starting mode input
            // lines up with the column above.
            startingMode.OverwriteSize = new OverwriteSizeInfo()
            {
                ControlHeight = 0,
                ControlWidth = 180,
                LabelWidth = MinLabelWidthOfControl,
                UnitWidth = LabelUnitFakeControlWidth
            };
        }

        /// <summary>
        /// Apart from the first caption, every control here gets explicit coordinates. The y values
        /// are built from INCREMENT_Y, HEIGHT_OF_CAPTION, ROW_HEIGHT and MIN_GAP, so changing any
        /// of those constants moves several rows at once.
        /// </summary>
        private void AddSecurityPage(ref TabbedViewInfo tabbedView, ref LayoutDescriptionBuilder layoutDescriptionBuilder)
        {
            // The help context comes from the conftab_security member of HelpContent.
            GenericViewInfo securityView = layoutDescriptionBuilder.AddGenericView(ref tabbedView, SecurityView, T(CONFIG_TITLE_SECURITY));
            securityView.HelpContextId = ((int)HelpContent.conftab_security).ToString(CultureInfo.InvariantCulture);

            // The global policy caption is the only control on this page added without
            // coordinates, so it takes the builder's default placement.
            FdtCaptionControlInfo globalPolicyCaption = layoutDescriptionBuilder.AddFdtCaptionControl(
                ref securityView,
                T(CONFIG_SECURITY_GLOBAL_POLICY),
                CaptionGlobalPolicy);
            // The caption gets a wide control width, so its text is not cut off at the default
            // size.
            globalPolicyCaption.OverwriteSize = new OverwriteSizeInfo()
            {
                ControlHeight = 0,
                ControlWidth = UnitWithControlWidth,
                LabelWidth = 0,
                UnitWidth = LabelUnitFakeControlWidth
            };

            // Both buttons share the same y and are placed side by side at two fixed x positions.
            layoutDescriptionBuilder.AddFdtButtonControl(
                ref securityView,
                T(CONFIG_SECURITY_ENFORCE_SECURITY),
                StaticEnumerations.EnforceSecurity,
                ButtonIdConstant.EnforceSecurity,
                string.Empty,
                X_POSITION_117,
                INCREMENT_Y + 20);

            // Each button has its own ButtonIdConstant id and its own bound enumeration. Those ids
            // are what tell the two side-by-side buttons apart.
            layoutDescriptionBuilder.AddFdtButtonControl(
                ref securityView,
                T(CONFIG_SECURITY_UNLOCK_SECURITY),
                StaticEnumerations.UnlockSecurity,
                ButtonIdConstant.UnlockSecurity,
                string.Empty,
                X_POSITION_440,
                INCREMENT_Y + 20);

            // Services caption row. The four service combos below form a two-by-two grid under it.
            FdtCaptionControlInfo servicesCaption = layoutDescriptionBuilder.AddFdtCaptionControl(
                ref securityView,
                T(CONFIG_SECURITY_SERVICES),
                CaptionTitleServices,
                xAxis: INCREMENT_X,
                yAxis: HEIGHT_OF_CAPTION + 20);
            // This is the same size shape as the global policy caption. Height and label width are
            // given as ZeroControlSize here, where the other captions use a literal 0.
            servicesCaption.OverwriteSize = new OverwriteSizeInfo()
            {
                ControlHeight = ZeroControlSize,
                ControlWidth = UnitWithControlWidth,
                LabelWidth = ZeroControlSize,
                UnitWidth = LabelUnitFakeControlWidth
            };

            // Left column at INCREMENT_X - 2 and right column at UnitWithControlWidth - 25. FTP
            // and SNMP share the first row (ROW_HEIGHT below the caption height). HTTP and EIP share the
            // second row (ROW_HEIGHT * 2).
            SeComboBoxControlInfo ftp = layoutDescriptionBuilder.AddSeComboBoxControl(
                ref securityView,
                T(CONFIG_SECURITY_FTP),
                StaticEnumerations.Ftp,
                INCREMENT_X - 2,
                HEIGHT_OF_CAPTION + ROW_HEIGHT + MIN_GAP);
            // All four service combos use the same 150/60 control and label widths, so the grid
            // columns line up.
            ftp.OverwriteSize = new OverwriteSizeInfo()
            {
                ControlHeight = 0,
                ControlWidth = 150,
                LabelWidth = 60,
                UnitWidth = LabelUnitFakeControlWidth
            };

            // Right column, first row. Its y uses the same expression as FTP, so the two combos
            // always stay level.
            SeComboBoxControlInfo snmp = layoutDescriptionBuilder.AddSeComboBoxControl(
                ref securityView,
                T(CONFIG_SECURITY_SNMP),
                StaticEnumerations.Snmp,
                UnitWithControlWidth - 25,
                HEIGHT_OF_CAPTION + ROW_HEIGHT + MIN_GAP);
            snmp.OverwriteSize = new OverwriteSizeInfo()
            {
                ControlHeight = 0,
                ControlWidth = 150,
                LabelWidth = 60,
                UnitWidth = LabelUnitFakeControlWidth
            };

            // Left column, second row. One more ROW_HEIGHT is added to the FTP y expression.
            SeComboBoxControlInfo http = layoutDescriptionBuilder.AddSeComboBoxControl(
                ref securityView,
                T(CONFIG_SECURITY_HTTP),
                StaticEnumerations.Http,
                INCREMENT_X - 2,
                HEIGHT_OF_CAPTION + (ROW_HEIGHT * 2) + MIN_GAP);
            http.OverwriteSize = new OverwriteSizeInfo()
            {
                ControlHeight = 0,
                ControlWidth = 150,
                LabelWidth = 60,
                UnitWidth = LabelUnitFakeControlWidth
            };

            // Right column, second row. Its y matches HTTP and its x matches SNMP, which completes
            // the grid.
            SeComboBoxControlInfo eip = layoutDescriptionBuilder.AddSeComboBoxControl(
                ref securityView,
                T(CONFIG_SECURITY_EIP),
                StaticEnumerations.Eip,
                UnitWithControlWidth - 25,
                HEIGHT_OF_CAPTION + (ROW_HEIGHT * 2) + MIN_GAP);
            eip.OverwriteSize = new OverwriteSizeInfo()
            {
                ControlHeight = 0,
                ControlWidth = 150,
                LabelWidth = 60,
                UnitWidth = LabelUnitFakeControlWidth
            };

            // The access control block starts 100 below the caption height, which is below the
            // second service row.
            FdtCaptionControlInfo accessControlCaption = layoutDescriptionBuilder.AddFdtCaptionControl(
                ref securityView,
                T(CONFIG_SECURITY_ACCESS_CONTROL),
                CaptionAccessControl,
                xAxis: INCREMENT_X,
                yAxis: HEIGHT_OF_CAPTION + 100);
            // The access control caption is sized the same way as the services caption above it.
            accessControlCaption.OverwriteSize = new OverwriteSizeInfo()
            {
                ControlHeight = 0,
                ControlWidth = UnitWithControlWidth,
                LabelWidth = 0,
                UnitWidth = LabelUnitFakeControlWidth
            };

            // The label is empty and the label width is 1, so the combo starts right at the left
            // edge beneath its caption.
            SeComboBoxControlInfo accessControl = layoutDescriptionBuilder.AddSeComboBoxControl(
                ref securityView,
                string.Empty,
                StaticEnumerations.AccessControl,
                INCREMENT_X,
                HEIGHT_OF_CAPTION + ROW_HEIGHT + 110);
            accessControl.OverwriteSize = new OverwriteSizeInfo()
            {
                ControlHeight = 0,
                ControlWidth = 150,
                LabelWidth = 1,
                UnitWidth = LabelUnitFakeControlWidth
            };

            // The address list goes one further row (ROW_HEIGHT) below the access control combo, at ROW_HEIGHT * 3
            // + 110.
            layoutDescriptionBuilder.AddSeAuthedAddressListControl(
                ref securityView,
                T(CONFIG_SECURITY_AUTHED_ADDRESS_LIST),
                StaticEnumerations.AuthedAddressList,
                INCREMENT_X + 5,
                HEIGHT_OF_CAPTION + (ROW_HEIGHT * 3) + 110);
        }
        /// <summary>
        /// The page has four groups: the manager addresses, the agent, the community names and a
        /// right-hand security column. The groups are placed at multiples of INCREMENT_Y. The
        /// enable checkbox and the string lengths here pair with the parameters that
        /// SnmpUiConnector creates.
        /// </summary>
        private void AddSnmpPage(ref TabbedViewInfo tabbedView, ref LayoutDescriptionBuilder layoutDescriptionBuilder)
        {
            // The help context comes from the conftab_snmp member of HelpContent.
            GenericViewInfo snmpView = layoutDescriptionBuilder.AddGenericView(ref tabbedView, SnmpView, T(CONFIG_TITLE_SNMP));
            snmpView.HelpContextId = ((int)HelpContent.conftab_snmp).ToString(CultureInfo.InvariantCulture);

            // The managers caption is placed at (INCREMENT_X, INCREMENT_Y), the first row of the
            // page.
            FdtCaptionControlInfo ipAddressManagersCaption = layoutDescriptionBuilder.AddFdtCaptionControl(
                ref snmpView,
                T(CONFIG_SNMP_IP_MANAGERS),
                CaptionSnmpManagers,
                xAxis: INCREMENT_X,
                yAxis: INCREMENT_Y);
            // Caption widths on this page are UnitWithControlWidth minus a constant. The managers
            // and agent captions subtract 90, and the community and security captions subtract 300
            // so that the last two fit side by side.
            ipAddressManagersCaption.OverwriteSize = new OverwriteSizeInfo()
            {
                ControlHeight = 0,
                ControlWidth = UnitWithControlWidth - 90,
                LabelWidth = 0,
                UnitWidth = LabelUnitFakeControlWidth
            };

            // Only manager 1 is given an x offset. Manager 2 is added with the builder's default
            // placement.
            layoutDescriptionBuilder.AddFdtIpAddressControl(
                ref snmpView,
                T(CONFIG_SNMP_IP_MANAGER1),
                StaticEnumerations.IpAddressManager1,
                INCREMENT_X + 20);
            layoutDescriptionBuilder.AddFdtIpAddressControl(
                ref snmpView,
                T(CONFIG_SNMP_IP_MANAGER2),
                StaticEnumerations.IpAddressManager2);

            // The agent block starts at INCREMENT_Y * 3 + 10. Location is at +40 and Contact at
            // +70, and the enable checkbox sits at +60 in its own column at CheckBoxXPosition.
            FdtCaptionControlInfo agentCaption = layoutDescriptionBuilder.AddFdtCaptionControl(
                ref snmpView,
                T(CONFIG_SNMP_AGENT),
                CaptionAgent,
                xAxis: INCREMENT_X,
                yAxis: (INCREMENT_Y * 3) + 10);
            // Same width as the managers caption, so the two stacked group headers are the same
            // size.
            agentCaption.OverwriteSize = new OverwriteSizeInfo()
            {
                ControlHeight = 0,
                ControlWidth = UnitWithControlWidth - 90,
                LabelWidth = 0,
                UnitWidth = LabelUnitFakeControlWidth
            };

            // Location and Contact are bound to the Location and Contact string parameters. The
            // connector sets their ReadOnly property from the enable flag.
            SeTextControlInfo location = layoutDescriptionBuilder.AddSeTextControl(
                ref snmpView,
                T(CONFIG_SNMP_LOCATION),
                StaticEnumerations.Location,
                INCREMENT_X + 20,
                (INCREMENT_Y * 3) + 40);
            // Control and label widths stay at 0, so only the unit column is set for this field.
            location.OverwriteSize = new OverwriteSizeInfo()
            {
                ControlHeight = 0,
                ControlWidth = 0,
                LabelWidth = 0,
                UnitWidth = LabelUnitFakeControlWidth
            };
            // This must stay equal to the 32-character MaximumLength set on Location in
            // SnmpUiConnector.
            location.StringLength = 32;

            // Contact sits 30 below Location, at the same indented x.
            SeTextControlInfo contact = layoutDescriptionBuilder.AddSeTextControl(
                ref snmpView,
                T(CONFIG_SNMP_CONTACT),
                StaticEnumerations.Contact,
                INCREMENT_X + 20, (INCREMENT_Y * 3) + 70);
            contact.OverwriteSize = new OverwriteSizeInfo()
            {
                ControlHeight = 0,
                ControlWidth = 0,
                LabelWidth = 0,
                UnitWidth = LabelUnitFakeControlWidth
            };
            // This must stay equal to the 32-character MaximumLength set on Contact in
            // SnmpUiConnector.
            contact.StringLength = 32;

            // The checkbox is bound to the EnableSnmpManager int parameter, which defaults to 0 in
            // the connector. Its y of INCREMENT_Y * 3 + 60 falls between the Location and Contact
            // rows, but in the separate CheckBoxXPosition column.
            SeBitEnumeratedControlInfo enableSnmpManagerBitCheckBox = layoutDescriptionBuilder.AddSeBitEnumeratedControlInfo(
                ref snmpView,
                T(CONFIG_SNMP_ENABLE),
                StaticEnumerations.EnableSnmpManager,
                CheckBoxXPosition,
                (INCREMENT_Y * 3) + 60);
            // A single bit enumerator gives one checkbox. Traced through the connector: a value of
            // 1 gives Convert.ToBoolean(1) = true, which writes ReadOnly = false on Location and
            // Contact. A value of 0 writes ReadOnly = true.
            enableSnmpManagerBitCheckBox.BitEnumeratorList = new BitEnumeratorListInfo()
            {
                BitEnumerators = new List<BitEnumeratorInfo>()
                {
                    new BitEnumeratorInfo()
                    {
                        // Value 1 is what the connector reads as "enabled". It unlocks Location
                        // and Contact when the box is ticked.
                        Label = T(CONFIG_SNMP_ENABLE),
                        Value = 1
                    }
                }
            };

            // The community names block starts at INCREMENT_Y * 5 + 10. The set, get and trap
            // fields follow at +40, +70 and +100, 30 apart.
            FdtCaptionControlInfo communityNamesCaption = layoutDescriptionBuilder.AddFdtCaptionControl(
                ref snmpView,
                T(CONFIG_SNMP_COMMUNITY),
                CaptionCommunityNames,
                xAxis: INCREMENT_X,
                yAxis: (INCREMENT_Y * 5) + 10);
            // Same width as the security caption at the same y, which keeps the two columns the
            // same size.
            communityNamesCaption.OverwriteSize = new OverwriteSizeInfo()
            {
                ControlHeight = 0,
                ControlWidth = UnitWithControlWidth - 300,
                LabelWidth = 0,
                UnitWidth = LabelUnitFakeControlWidth
            };

            // The set, get and trap fields are bound to the community string parameters, which
            // default to "private", "public" and "alert".
            SeTextControlInfo communitySetNew = layoutDescriptionBuilder.AddSeTextControl(
                ref snmpView,
                T(CONFIG_SNMP_COMMUNITY_SET),
                StaticEnumerations.communitySetNew,
                INCREMENT_X + 20,
                (INCREMENT_Y * 5) + 40);
            // Community names are limited to 16 characters at the text control.
            communitySetNew.StringLength = 16;
            // The three community fields share the 140 control and 50 label widths, so their
            // inputs line up in one column.
            communitySetNew.OverwriteSize = new OverwriteSizeInfo()
            {
                ControlHeight = 0,
                ControlWidth = 140,
                LabelWidth = 50,
                UnitWidth = LabelUnitFakeControlWidth
            };

            SeTextControlInfo communityGetNew = layoutDescriptionBuilder.AddSeTextControl(
                ref snmpView,
                T(CONFIG_SNMP_COMMUNITY_GET),
                StaticEnumerations.communityGetNew,
                INCREMENT_X + 20,
                (INCREMENT_Y * 5) + 70);
            // The same 16-character limit as the set community.
            communityGetNew.StringLength = 16;
            communityGetNew.OverwriteSize = new OverwriteSizeInfo()
            {
                ControlHeight = 0,
                ControlWidth = 140,
                LabelWidth = 50,
                UnitWidth = LabelUnitFakeControlWidth
            };

            SeTextControlInfo communityTrapNew = layoutDescriptionBuilder.AddSeTextControl(
                ref snmpView,
                T(CONFIG_SNMP_COMMUNITY_TRAP),
                StaticEnumerations.communityTrapNew,
                INCREMENT_X + 20,
                (INCREMENT_Y * 5) + 100);
            // The trap community uses the same 16-character limit as the other two.
            communityTrapNew.StringLength = 16;
            communityTrapNew.OverwriteSize = new OverwriteSizeInfo()
            {
                ControlHeight = 0,
                ControlWidth = 140,
                LabelWidth = 50,
                UnitWidth = LabelUnitFakeControlWidth
            };

            // The security caption shares its y with the community names caption, so it forms a
            // right-hand column on the same row.
            FdtCaptionControlInfo securityCaption = layoutDescriptionBuilder.AddFdtCaptionControl(
                ref snmpView,
                T(CONFIG_SNMP_SECURITY),
                CaptionSecurity,
                xAxis: UnitWithControlWidth - 280,
                yAxis: (INCREMENT_Y * 5) + 10);
            // Uses the UnitWithControlWidth - 300 width, the same as the community caption beside
            // it.
            securityCaption.OverwriteSize = new OverwriteSizeInfo()
            {
                ControlHeight = 0,
                ControlWidth = UnitWithControlWidth - 300,
                LabelWidth = 0,
                UnitWidth = LabelUnitFakeControlWidth
            };
            // The control label is empty because the checkbox text comes from the bit enumerator
            // label below.
            SeBitEnumeratedControlInfo enableAuthFailureTrapBitCheckBox = layoutDescriptionBuilder.AddSeBitEnumeratedControlInfo(
                ref snmpView,
                string.Empty,
                StaticEnumerations.EnableAuthFailureTrap,
                UnitWithControlWidth - 270,
                (INCREMENT_Y * 5) + 50);
            // The checkbox is bound to the EnableAuthFailureTrap int parameter, which the
            // connector adds with a default of 0. Like the SNMP enable box, it has a single bit
            // value of 1.
            enableAuthFailureTrapBitCheckBox.BitEnumeratorList = new BitEnumeratorListInfo()
            {
                BitEnumerators = new List<BitEnumeratorInfo>()
                {
                    new BitEnumeratorInfo()
                    {
                        // This uses the same NLS key that the connector uses as the display name
                        // of the EnableAuthFailureTrap parameter.
                        Label = T(CONFIG_SNMP_ENABLE_TRAP),
                        Value = 1
                    }
                }
            };
        }
    }
}
