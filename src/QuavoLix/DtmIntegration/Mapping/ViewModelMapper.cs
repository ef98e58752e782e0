/*
 * Fills a shared DtmUiViewModel from parsed XML entities. CreateApplicationAreaViewModel and
 * CreateNavigationViewModel build the application area and the navigation tree. MapControlData
 * then pushes control data into the controls it finds by tag, and MapDtmStatusInfo updates the
 * status and identification fields. The mapper lookups are created lazily on first access and
 * filled by the virtual Register methods, so a subclass can add mappers. MapControlData reads
 * ViewModel.ApplicationArea, so the application area has to be created before control data is
 * mapped.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;
using TORBEVEX.UtilityLib.XmlEntities;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;
using System;
using System.Collections.Generic;

namespace QuavoLix.DtmIntegration.Mapping
{
    /// <summary>
    /// This class maps the parsed XML to be displayed by DTM UI library controls
    /// </summary>
    internal class ViewModelMapper
    {
        /// <summary>
        /// Both arguments are stored as given, without null checks. The view model is shared, and
        /// every Create and Map method writes into it.
        /// </summary>
        public ViewModelMapper(DtmUiViewModel viewModel, TextResources textResources)
        {
            TextResources = textResources;
            ViewModel = viewModel;
        }

        /// <summary>
        /// Built on first read. The field is assigned before RegisterControlMappers runs because
        /// that method reads this property; if the field were assigned afterwards, each read would
        /// start a new registration and recurse without end.
        /// </summary>
        public ControlMappersLookup ControlMappers
        {
            get
            {
                if (_controlMappers == null)
                {
                    _controlMappers = new ControlMappersLookup();
                    RegisterControlMappers();
                }
                return _controlMappers;
            }
        }

        /// <summary>
        /// Uses the same lazy pattern as ControlMappers: the field is set before
        /// RegisterApplicationViewMappers runs, because that method reads this property back.
        /// </summary>
        public ApplicationViewMappersLookup ApplicationViewMappers
        {
            get
            {
                if (_applicationViewMappers == null)
                {
                    _applicationViewMappers = new ApplicationViewMappersLookup();
                    RegisterApplicationViewMappers();
                }
                return _applicationViewMappers;
            }
        }
        protected TextResources TextResources { get; private set; }
        protected DtmUiViewModel ViewModel { get; private set; }

        /// <summary>
        /// Each view layout is dispatched by its runtime type to an application view mapper, which
        /// also receives the whole area info. The result replaces ViewModel.ApplicationArea.
        /// </summary>
        public void CreateApplicationAreaViewModel(ApplicationAreaInfo applicationAreaInfo)
        {
            if (applicationAreaInfo == null)
            {
                throw new ArgumentNullException(nameof(applicationAreaInfo));
            }

            List<ApplicationViewBaseViewModel> applicationViews = new List<ApplicationViewBaseViewModel>();

            // Source order is kept, and layouts for which GetByLayoutType returns null are
            // skipped. For example, three layouts where the second has no mapper give a list of
            // two views, the first and the third.
            foreach (ViewLayoutInfo viewLayoutInfo in applicationAreaInfo.ApplicationViews)
            {
                IApplicationViewDataMapper applicationViewMapper = ApplicationViewMappers.GetByLayoutType(viewLayoutInfo.GetType());

                if (applicationViewMapper != null)
                {
                    ApplicationViewBaseViewModel viewModel = applicationViewMapper.CreateViewModel(viewLayoutInfo, applicationAreaInfo);
                    applicationViews.Add(viewModel);
                }
            }

            // Only EnableIconTooltip is set on the area itself; the views are attached afterwards
            // through SetApplicationViews.
            ApplicationAreaViewModel applicationArea = new ApplicationAreaViewModel
            {
                EnableIconTooltip = applicationAreaInfo.EnableIconTooltip,
            };
            applicationArea.SetApplicationViews(applicationViews);
            ViewModel.ApplicationArea = applicationArea;
        }

        /// <summary>
        /// Replaces ViewModel.Navigation. An area with no entries makes MapNavigationElements
        /// return null, and that null is passed to SetRootElements as it is.
        /// </summary>
        public void CreateNavigationViewModel(NavigationAreaInfo navigationAreaInfo)
        {
            if (navigationAreaInfo == null)
            {
                throw new ArgumentNullException(nameof(navigationAreaInfo));
            }
            NavigationViewModel viewModel = new NavigationViewModel();
            NavigationElementViewModel[] elements = MapNavigationElements(navigationAreaInfo);
            viewModel.SetRootElements(elements);
            ViewModel.Navigation = viewModel;
        }

        /// <summary>
        /// Each data item is matched by tag against controls already in the application area, so
        /// one tag can update several controls and an unmatched tag is ignored. The mapper is
        /// chosen by the found control's view model type, not by the data's type.
        /// </summary>
        public void MapControlData(IEnumerable<ControlDataInfo> controlDataInfos)
        {
            if (controlDataInfos == null)
            {
                throw new ArgumentNullException(nameof(controlDataInfos));
            }

            // Read once and used for every lookup. A null area would make FindControlsByTag fail,
            // which is why CreateApplicationAreaViewModel has to run first.
            ApplicationAreaViewModel applicationAreaViewModel = ViewModel.ApplicationArea;

            foreach (ControlDataInfo controlDataInfo in controlDataInfos)
            {
                ControlViewModel[] foundViewModelControls = applicationAreaViewModel.FindControlsByTag(controlDataInfo.Tag);
                if (foundViewModelControls != null)
                {
                    foreach (ControlViewModel foundViewModelControl in foundViewModelControls)
                    {
                        IViewModelControlMapper viewModelControlMapper = ControlMappers.GetByViewModelType(foundViewModelControl.GetType());
                        if (viewModelControlMapper != null)
                        {
                            viewModelControlMapper.MapControlData(controlDataInfo, foundViewModelControl);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each status field is updated only when its source value is present, either through a
        /// Specified flag or as a non-empty string. A partial DtmInfo therefore leaves the other
        /// fields unchanged.
        /// </summary>
        public void MapDtmStatusInfo(DtmInfo dtmInfo)
        {
            if (dtmInfo.IsCommunicatingSpecified)
            {
                ViewModel.StatusArea.CommunicationInProgress = dtmInfo.IsCommunicating;
                // The text is set to an empty string when communication stops, so the earlier "in
                // progress" message does not remain.
                ViewModel.StatusArea.CommunicationInProgressText = dtmInfo.IsCommunicating ? TextResources.TranslateText(Resource.CommunicationInProgress) : string.Empty;
            }

            if (!string.IsNullOrEmpty(dtmInfo.State))
            {
                // Parsing ignores case, so "online" and "ONLINE" both give Online. A name that is
                // not a DtmState value makes Enum.Parse throw ArgumentException, and that
                // exception propagates to the caller.
                Constants.DtmState state = (Constants.DtmState)Enum.Parse(typeof(Constants.DtmState), dtmInfo.State, true);
                switch (state)
                {
                    case Constants.DtmState.Online:
                        ViewModel.StatusArea.ConnectionState = ConnectionState.Connected;
                        ViewModel.StatusArea.ConnectionStateText = TextResources.TranslateText(Resource.Online);
                        break;
                    case Constants.DtmState.GoingOnline:
                        ViewModel.StatusArea.ConnectionState = ConnectionState.Connecting;
                        ViewModel.StatusArea.ConnectionStateText = TextResources.TranslateText(Resource.GoingOnline);
                        break;
                    case Constants.DtmState.Aborted:
                        ViewModel.StatusArea.ConnectionState = ConnectionState.Aborting;
                        ViewModel.StatusArea.ConnectionStateText = TextResources.TranslateText(Resource.Aborted);
                        break;
                    case Constants.DtmState.GoingOffline:
                        ViewModel.StatusArea.ConnectionState = ConnectionState.Disconnecting;
                        ViewModel.StatusArea.ConnectionStateText = TextResources.TranslateText(Resource.GoingOffline);
                        break;
                    // Up and every state not listed above, such as Running or Configured, are
                    // shown as Offline.
                    case Constants.DtmState.Up:
                    default:
                        ViewModel.StatusArea.ConnectionState = ConnectionState.Offline;
                        ViewModel.StatusArea.ConnectionStateText = TextResources.TranslateText(Resource.Offline);
                        break;
                }
            }

            // Uses the same case-insensitive parse as the state; an unknown name throws here as
            // well.
            if (!string.IsNullOrEmpty(dtmInfo.DataSetState))
            {
                // A valid or invalid modified data set shows as Modified; Default and AllDataLoaded
                // show as None.
                Constants.DataSetState dataSetState = (Constants.DataSetState)Enum.Parse(typeof(Constants.DataSetState), dtmInfo.DataSetState, true);
                ViewModel.StatusArea.InstanceDataSetState = dataSetState == Constants.DataSetState.ValidModified || dataSetState == Constants.DataSetState.InvalidModified
                    ? InstanceDataSetState.Modified : InstanceDataSetState.None;
            }

            // Unlike the state and data-set branches, this branch checks StatusArea for null and
            // catches parse failures.
            if (!string.IsNullOrEmpty(dtmInfo.UserLevel) && ViewModel.StatusArea != null)
            {
                try
                {
                    Constants.UserRole userRole = (Constants.UserRole)Enum.Parse(typeof(Constants.UserRole), dtmInfo.UserLevel, true);
                    // A role name that parses sets UserInfo to a translated text. A numeric string
                    // outside the six values, such as "42", parses without error but matches no
                    // case, so UserInfo stays unchanged.
                    switch (userRole)
                    {
                        case Constants.UserRole.Administrator:
                            ViewModel.StatusArea.UserInfo = TextResources.TranslateText(Resource.UserRoleAdministrator);
                            break;
                        case Constants.UserRole.Maintenance:
                            ViewModel.StatusArea.UserInfo = TextResources.TranslateText(Resource.UserRoleMaintenance);
                            break;
                        case Constants.UserRole.Observer:
                            ViewModel.StatusArea.UserInfo = TextResources.TranslateText(Resource.UserRoleObserver);
                            break;
                        case Constants.UserRole.OEMService:
                            ViewModel.StatusArea.UserInfo = TextResources.TranslateText(Resource.UserRoleOEM);
                            break;
                        case Constants.UserRole.Operator:
                            ViewModel.StatusArea.UserInfo = TextResources.TranslateText(Resource.UserRoleOperator);
                            break;
                        case Constants.UserRole.PlanningEngineer:
                            ViewModel.StatusArea.UserInfo = TextResources.TranslateText(Resource.UserRoleAdministrator);
                            break;
                    }
                }
                catch (Exception)
                {
                    // When the level is not a role name, for example "Guest", Enum.Parse throws
                    // and the raw string is shown untranslated.
                    ViewModel.StatusArea.UserInfo = dtmInfo.UserLevel;
                }
            }

            if (dtmInfo.IsPrivateDialogEnabledSpecified)
            {
                ViewModel.PrivateDialogEnabled = dtmInfo.IsPrivateDialogEnabled;
            }

            // Identification fields are written only when the text is non-empty and the
            // identification area exists, so an empty name keeps the previous value.
            if (!string.IsNullOrEmpty(dtmInfo.DtmName) && ViewModel.IdentificationArea != null)
            {
                ViewModel.IdentificationArea.DeviceName = dtmInfo.DtmName;
            }

            if (!string.IsNullOrEmpty(dtmInfo.DeviceDescription) && ViewModel.IdentificationArea != null)
            {
                ViewModel.IdentificationArea.DeviceType = dtmInfo.DeviceDescription;
            }
        }

        /// <summary>
        /// Registers one mapper for each control kind, keyed by its layout, data and view model
        /// types; MapControlData looks mappers up by view model type. Because the method is
        /// virtual, an override can call the base version and then register more mappers.
        /// </summary>
        protected virtual void RegisterControlMappers()
        {
            ControlMappers.AddControlMapper<FdtTextControlInfo, ControlDataInfo, TextControlViewModel>(new TextControlDataMapper());
            ControlMappers.AddControlMapper<FdtComboBoxControlInfo, ControlDataInfo, ComboBoxControlViewModel>(new ComboBoxControlDataMapper());
            ControlMappers.AddControlMapper<FdtStaticTextControlInfo, ControlDataInfo, StaticTextControlViewModel>(new StaticTextControlDataMapper());
            ControlMappers.AddControlMapper<FdtCaptionControlInfo, ControlDataInfo, CaptionControlViewModel>(new CaptionControlDataMapper());
            ControlMappers.AddControlMapper<FdtImageControlInfo, ControlDataInfo, ImageControlViewModel>(new ImageControlDataMapper());
            ControlMappers.AddControlMapper<FdtBitEnumeratedControlInfo, ControlDataInfo, BitEnumeratedControlViewModel>(new BitEnumeratedControlDataMapper());
            ControlMappers.AddControlMapper<FdtOptionControlInfo, ControlDataInfo, OptionControlViewModel>(new OptionControlDataMapper());
            ControlMappers.AddControlMapper<FdtPackedAsciiControlInfo, ControlDataInfo, PackedAsciiControlViewModel>(new PackedAsciiControlDataMapper());
            ControlMappers.AddControlMapper<FdtButtonControlInfo, ControlDataInfo, ButtonControlViewModel>(new ButtonControlDataMapper());
            ControlMappers.AddControlMapper<FdtIpAddressControlInfo, ControlDataInfo, IpAddressControlViewModel>(new IpAddressControlDataMapper());
        }

        /// <summary>
        /// Two layout types are handled, generic views and tabbed views, and each mapper is
        /// constructed with this instance.
        /// </summary>
        protected virtual void RegisterApplicationViewMappers()
        {
            ApplicationViewMappers.AddApplicationViewMapper<GenericViewInfo, GenericApplicationViewViewModel>(new GenericApplicationViewMapper(this));
            ApplicationViewMappers.AddApplicationViewMapper<TabbedViewInfo, GenericTabbedApplicationViewViewModel>(new TabbedApplicationViewMapper(this));
        }

        /// <summary>
        /// Works recursively: it copies the label and the assigned view id, then builds one child
        /// for each sub-entry. A null Entries leaves the child items unset, while an empty list
        /// sets an empty child list. For example, an entry with two sub-entries, one of which has a
        /// sub-entry of its own, gets a subtree of three nodes.
        /// </summary>
        private static void MapNavigationElement(NavigationElementViewModel viewModelElement, EntryInfo xmlElement)
        {
            viewModelElement.Label = xmlElement.Label;
            viewModelElement.ApplicationViewId = xmlElement.AssignedApplicationViewId;
            if (xmlElement.Entries != null)
            {
                List<NavigationElementViewModel> viewModelElementsList = new List<NavigationElementViewModel>();
                foreach (EntryInfo subXmlElement in xmlElement.Entries)
                {
                    NavigationElementViewModel viewModelSubElement = new NavigationElementViewModel();
                    MapNavigationElement(viewModelSubElement, subXmlElement);
                    viewModelElementsList.Add(viewModelSubElement);
                }
                viewModelElement.SetChildItems(viewModelElementsList);
            }
        }

        /// <summary>
        /// Returns null rather than an empty array when there are no top-level entries; a non-empty
        /// result keeps the XML order.
        /// </summary>
        private NavigationElementViewModel[] MapNavigationElements(NavigationAreaInfo navigationAreaInfo)
        {
            List<NavigationElementViewModel> viewModelElementsList = new List<NavigationElementViewModel>();

            if (navigationAreaInfo.Entries != null && navigationAreaInfo.Entries.Count > 0)
            {
                foreach (EntryInfo xmlElement in navigationAreaInfo.Entries)
                {
                    NavigationElementViewModel viewModelElement = new NavigationElementViewModel();
                    MapNavigationElement(viewModelElement, xmlElement);

                    viewModelElementsList.Add(viewModelElement);
                }
            }

            if (viewModelElementsList.Count > 0)
                return viewModelElementsList.ToArray();

            return null;
        }

        /// <summary>
        /// Backing fields for the lazily created lookups; each stays null until its property is
        /// first read.
        /// </summary>
        ControlMappersLookup _controlMappers;
        ApplicationViewMappersLookup _applicationViewMappers;
    }
}
