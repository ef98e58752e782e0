/*
 * Connects a DTM, reached through IDTMBaseServices GetItem/SetItem/GetDTMInfo, to a
 * DtmUiViewModel. Layout and data-set XML are pulled from the DTM, deserialized, and handed to
 * ViewModelMapper to build and fill the view model. Changes to the view model's ApplicationArea
 * and Navigation trigger attaching and detaching handlers on controls and navigation, which route
 * user edits to empty virtual hooks for subclasses. UpdatingFromDtm is raised around DTM-driven
 * updates so those updates are not reported back as user edits. The expected order is
 * construction, then InitializeLayoutFromDtm, which builds the areas and then loads the values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Interop.dtmMANAGERSatellite_01;
using Jigfdt.Fdt100;
using SydaRio.DtmManager.DtmUi.ViewModel;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;
using QuavoLix.Controls.SeAccessControlList;
using QuavoLix.Controls.SeVariableEditor;
using QuavoLix.DtmIntegration.Mapping;
using QuavoLix.Exceptions;
using QuavoLix.FdtActiveX;

namespace QuavoLix.DtmIntegration
{
    internal class DtmController
    {
        /// <summary>
        /// Keys passed to the DTM's GetItem: one returns the data-set XML with control values, the
        /// other returns the layout XML.
        /// </summary>
        protected const string ItemKeyDataSet = "CompleteDataSet";
        protected const string ItemKeyLayoutDesc = "ConfigLayoutDescription";
        private readonly TextResources _textResources;

        /// <summary>
        /// The handlers are subscribed before any area is assigned, so later assignments of
        /// ApplicationArea or Navigation wire up their events. viewModel must not be null, because
        /// it is dereferenced here.
        /// </summary>
        public DtmController(IDtm dtm, DtmUiViewModel viewModel, ViewModelMapper viewModelMapper, TextResources textResources)
        {
            Dtm = dtm;
            _textResources = textResources;
            ViewModel = viewModel;
            ViewModelMapper = viewModelMapper;
            ViewModel.PropertyChanged += HandleViewModelPropertyChanged;
            ViewModel.PropertyChanging += HandleViewModelPropertyChanging;
        }

        public IDtm Dtm { get; private set; }
        public DtmUiViewModel ViewModel { get; private set; }
        protected ViewModelMapper ViewModelMapper { get; private set; }
        /// <summary>
        /// While true, HandleControlPropertyChanged ignores every control change, so values written
        /// by the mapper do not reach the OnXxxChanged hooks.
        /// </summary>
        protected bool UpdatingFromDtm { get; set; }

        /// <summary>
        /// Returns silently when the DTM does not implement IDTMBaseServices. Fetch or parse errors
        /// are logged and swallowed.
        /// </summary>
        public void UpdateDtmInfo()
        {
            var dtmService = Dtm as IDTMBaseServices;
            if (dtmService == null)
            {
                return;
            }

            DtmInfo dtmInfo;
            try
            {
                var dtmStatus = dtmService.GetDTMInfo();
                var deserializer = new XmlEntityDeserializer();
                dtmInfo = deserializer.ReadDtmStatusInfo(dtmStatus);
            }
            catch (Exception exception)
            {
                // LogService may be absent, so every logging site in this class checks it first.
                if (this.ViewModel != null && this.ViewModel.LogService != null)
                {
                    ViewModel.LogService.LogMessage(LogLevel.Error, "DtmController.UpdateDtmInfo", exception.ToString());
                }

                // The exception will not be rethrown because the update is not critical.
                return;
            }

            // Called outside the try block, so exceptions thrown by the mapper propagate to the
            // caller.
            ViewModelMapper.MapDtmStatusInfo(dtmInfo);
        }

        /// <summary>
        /// Replaces any previous areas with fresh ones and starts the status as Inactive before
        /// loading the layout and data.
        /// </summary>
        public void InitializeLayoutFromDtm()
        {
            ViewModel.IdentificationArea = new IdentificationAreaViewModel();
            ViewModel.StatusArea = new StatusAreaViewModel() { ConnectionState = ConnectionState.Inactive, ConnectionStateText = _textResources.TranslateText(TextResources.TextId.Inactive)};
            ViewModel.ActionArea = new ActionAreaViewModel();
            GetLayoutFromDtm();
        }

        public virtual string TranslateText(int textId)
        {
            return _textResources.TranslateText(textId);
        }

        /// <summary>
        /// The finally block resets the flag even if OnUpdateUi throws. The handled/unhandled
        /// result of OnUpdateUi is discarded here.
        /// </summary>
        public void UpdateUi(UpdateUiArgs args)
        {
            try
            {
                UpdatingFromDtm = true;
                OnUpdateUi(args);
            }
            finally
            {
                UpdatingFromDtm = false;
            }
        }

        /// <summary>
        /// Only InvalidOperationException from parsing is logged and rewrapped as
        /// InvalidControlDataXmlException; other exceptions pass through unchanged. This method
        /// does not set UpdatingFromDtm itself; GetLayoutFromDtm has it set when calling through
        /// GetAllViewDataFromDtm.
        /// </summary>
        public virtual void UpdateViewData(string viewDataXml)
        {
            var deserializer = new XmlEntityDeserializer();
            ViewDataInfo viewDataInfo;
            try
            {
                viewDataInfo = deserializer.ReadViewDataInfo(viewDataXml);
            }
            catch (InvalidOperationException exception)
            {
                if (this.ViewModel != null && this.ViewModel.LogService != null)
                {
                    ViewModel.LogService.LogMessage(LogLevel.Error, "DtmController.UpdateViewData", exception.ToString());
                }

                throw new InvalidControlDataXmlException(exception);
            }

            // A null result or one without ControlData is treated as nothing to update.
            if (viewDataInfo == null || viewDataInfo.ControlData == null)
            {
                return;
            }

            // Data arriving before an application area exists is dropped rather than queued.
            if (ViewModel.ApplicationArea != null)
            {
                ViewModelMapper.MapControlData(viewDataInfo.ControlData);
            }
        }

        /// <summary>
        /// The base controller never blocks closing; subclasses can override this.
        /// </summary>
        public virtual bool IsUiClosable()
        {
            return true;
        }

        /// <summary>
        /// Returns null in four cases: no IDTMBaseServices, a DTM exception, a null item, or an
        /// item of another type. For example, if the caller asks for a string but the DTM returns
        /// some other object, a warning is logged and the as-cast yields null.
        /// </summary>
        protected TExpectedResultType GetItemFromDtm<TExpectedResultType>(string itemKey) where TExpectedResultType : class
        {
            var item = GetItemFromDtm(itemKey);
            if (item == null)
            {
                if (this.ViewModel != null && this.ViewModel.LogService != null)
                {
                    ViewModel.LogService.LogMessage(LogLevel.Warning, "DtmController.GetItemFromDtm", "The DTM did not respond to a GetItem request with the key " + itemKey);
                }

                return null;
            }

            var resultType = typeof(TExpectedResultType);
            if (!resultType.IsAssignableFrom(item.GetType()))
            {
                if (this.ViewModel != null && this.ViewModel.LogService != null)
                {
                    var logMessage = "The DTM responded to a GetItem request with the key " + itemKey + " but the result has an unexpected data type.";
                    ViewModel.LogService.LogMessage(LogLevel.Warning, "DtmController.GetItemFromDtm", logMessage);
                }
            }

            return item as TExpectedResultType;
        }

        /// <summary>
        /// The flag stays raised for the whole build, including loading the data set. Empty or
        /// missing layout XML means nothing is built and no data is loaded. A parse error is
        /// rethrown as InvalidLayoutXmlException out of InitializeLayoutFromDtm.
        /// </summary>
        protected virtual void GetLayoutFromDtm()
        {
            try
            {
                UpdatingFromDtm = true;
                var layoutXml = GetItemFromDtm<string>(ItemKeyLayoutDesc);
                if (string.IsNullOrEmpty(layoutXml))
                {
                    return;
                }

                var deserializer = new XmlEntityDeserializer();
                UiLayoutDescriptionInfo layout;
                try
                {
                    layout = deserializer.ReadUiLayoutDescriptionInfo(layoutXml);
                }
                catch (InvalidOperationException exception)
                {
                    if (this.ViewModel != null && this.ViewModel.LogService != null)
                    {
                        ViewModel.LogService.LogMessage(LogLevel.Error, "DtmController.GetLayoutFromDtm", exception.ToString());
                    }

                    throw new InvalidLayoutXmlException(exception);
                }

                // Each area is optional in the layout, and an absent one is simply not created.
                if (layout.NavigationArea != null)
                {
                    ViewModelMapper.CreateNavigationViewModel(layout.NavigationArea);
                }

                if (layout.ApplicationArea != null)
                {
                    ViewModelMapper.CreateApplicationAreaViewModel(layout.ApplicationArea);
                }

                // Runs last because UpdateViewData only maps values once ApplicationArea exists.
                GetAllViewDataFromDtm();
            }
            finally
            {
                UpdatingFromDtm = false;
            }
        }

        /// <summary>
        /// Retrieves all view data from the DTM.
        /// </summary>
        protected void GetAllViewDataFromDtm()
        {
            // Fetched outside the try block; DTM errors are already logged and turned into null by
            // GetItemFromDtm.
            var dataSetXml = GetItemFromDtm<string>(ItemKeyDataSet);
            try
            {
                if (!string.IsNullOrEmpty(dataSetXml))
                {
                    UpdateViewData(dataSetXml);
                }
            }
            catch (InvalidControlDataXmlException exception)
            {
                // Invalid data XML is only logged, so the layout stays in place without values
                // instead of failing initialization.
                if (this.ViewModel != null && this.ViewModel.LogService != null)
                {
                    ViewModel.LogService.LogMessage(LogLevel.Error, "MyDtmController.GetAllViewDataFromDtm", exception.ToString());
                }
            }
        }

        /// <summary>
        /// The change and help hooks below are empty by default and are reached only through
        /// HandleControlPropertyChanged when no DTM update is in progress.
        /// </summary>
        protected virtual void OnControlValueChanged(ParameterControlViewModel parameterControlViewModel)
        {
        }

        protected virtual void OnVariableEditorValueChanged(SeVariableEditorViewModel seVariableEditorViewModel)
        {
        }

        protected virtual void OnVariableEditorHelpRequest(SeVariableEditorViewModel seVariableEditorViewModel)
        {
        }

        protected virtual void OnNavigationElementActivated(NavigationElementActivatedEventArgs e)
        {
        }

        /// <summary>
        /// Handles only FdtDeviceInfoChanged and returns true for it even when Details is missing
        /// or not a string. Returning false lets overrides that call base handle the other reasons.
        /// Parse errors here are not caught.
        /// </summary>
        protected virtual bool OnUpdateUi(UpdateUiArgs args)
        {
            if (args.Reason == UpdateUiArgs.UpdateReason.FdtDeviceInfoChanged)
            {
                var deserializer = new XmlEntityDeserializer();
                if (args.Details != null && args.Details is string)
                {
                    var dtmInfo = deserializer.ReadDtmStatusInfo(args.Details.ToString());
                    ViewModelMapper.MapDtmStatusInfo(dtmInfo);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Arguments are validated before the service check, so a bad key or null value throws even
        /// when the DTM has no IDTMBaseServices. An empty key is also reported as
        /// ArgumentNullException.
        /// </summary>
        protected void SetItemToDtm(string itemKey, object value)
        {
            if (string.IsNullOrEmpty(itemKey))
            {
                throw new ArgumentNullException("itemKey");
            }

            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            var dtmService = Dtm as IDTMBaseServices;
            if (dtmService == null)
            {
                return;
            }

            // DTM failures are logged and swallowed, so callers cannot tell whether the item was
            // stored.
            try
            {
                dtmService.SetItem(itemKey, value);
            }
            catch (Exception exception)
            {
                if (this.ViewModel != null && this.ViewModel.LogService != null)
                {
                    ViewModel.LogService.LogMessage(LogLevel.Warning, "DtmController.SetItemToDtm", exception.ToString());
                }
            }
        }

        private void ConnectToValueChangedEvents(bool connect)
        {
            ConnectToValueChangedEvents(ViewModel.ApplicationArea.ApplicationViews, connect);
        }

        /// <summary>
        /// Only controls of ApplicationViewViewModel are subscribed. Tabbed views are walked
        /// recursively, so tabs nested at any depth are covered. Any other view type is skipped.
        /// </summary>
        private void ConnectToValueChangedEvents(IEnumerable<ApplicationViewBaseViewModel> applicationViews, bool connect)
        {
            foreach (var applicationView in applicationViews)
            {
                if (applicationView is ApplicationViewViewModel)
                {
                    var view = (ApplicationViewViewModel) applicationView;
                    foreach (var control in view.Controls)
                    {
                        if (connect)
                        {
                            control.PropertyChanged += HandleControlPropertyChanged;
                        }
                        else
                        {
                            control.PropertyChanged -= HandleControlPropertyChanged;
                        }
                    }

                    // Skips the tabbed check for a view that has already been handled.
                    continue;
                }

                if (applicationView is TabbedApplicationViewViewModel)
                {
                    var tabView = (TabbedApplicationViewViewModel) applicationView;
                    ConnectToValueChangedEvents(tabView.ApplicationViews, connect);
                }
            }
        }

        /// <summary>
        /// Shared by the typed overload. It turns every DTM exception into a logged warning and a
        /// null result.
        /// </summary>
        private object GetItemFromDtm(string itemKey)
        {
            var dtmService = Dtm as IDTMBaseServices;
            if (dtmService == null)
            {
                return null;
            }

            try
            {
                return dtmService.GetItem(itemKey);
            }
            catch (Exception exception)
            {
                if (this.ViewModel != null && this.ViewModel.LogService != null)
                {
                    ViewModel.LogService.LogMessage(LogLevel.Warning, "DtmController.GetItemFromDtm", exception.ToString());
                }
            }

            return null;
        }

        /// <summary>
        /// The property-name checks are independent: each fires only when both the name and the
        /// sender type match.
        /// </summary>
        private void HandleControlPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (UpdatingFromDtm)
            {
                return;
            }

            if (args.PropertyName == "Value" && sender is ParameterControlViewModel)
            {
                var controlViewModel = (ParameterControlViewModel) sender;
                OnControlValueChanged(controlViewModel);
            }
            if (args.PropertyName == "VariableDataChangedEventArg" && sender is SeVariableEditorViewModel)
            {
                var variableEditorViewModel = (SeVariableEditorViewModel)sender;
                OnVariableEditorValueChanged(variableEditorViewModel);
            }
            if (args.PropertyName == "HelpRequestEventArg" && sender is SeVariableEditorViewModel)
            {
                var variableEditorViewModel = (SeVariableEditorViewModel)sender;
                OnVariableEditorHelpRequest(variableEditorViewModel);
            }
            if (args.PropertyName == "AuthedAddressDataChangedEventArg" && sender is SeAuthedAddressListViewModel)
            {
                var controlViewModel = (SeAuthedAddressListViewModel)sender;
                OnSecurityDataChanged(controlViewModel);
            }
        }

        protected virtual void OnSecurityDataChanged(SeAuthedAddressListViewModel controlViewModel)
        {
        }

        private void HandleNavigationElementActivated(object sender, NavigationElementActivatedEventArgs e)
        {
            OnNavigationElementActivated(e);
        }

        /// <summary>
        /// An empty property name means that all properties changed, so both areas are re-wired.
        /// The matching PropertyChanging handler detaches from the old instances first; without it,
        /// controls of a replaced area would keep calling the hooks and handlers would be attached
        /// twice.
        /// </summary>
        private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var allProperties = string.IsNullOrEmpty(e.PropertyName);
            if (allProperties || e.PropertyName == "ApplicationArea")
            {
                ConnectToValueChangedEvents(true);
            }

            if (allProperties || e.PropertyName == "Navigation")
            {
                ViewModel.Navigation.NavigationElementActivated += HandleNavigationElementActivated;
            }
        }

        /// <summary>
        /// The null checks cover the first assignment, when there is no previous area or navigation
        /// to detach from.
        /// </summary>
        private void HandleViewModelPropertyChanging(object sender, ViewModelElementPropertyChangingEventArgs e)
        {
            var allProperties = string.IsNullOrEmpty(e.PropertyName);
            
            if (allProperties || e.PropertyName == "ApplicationArea")
            {
                if (ViewModel.ApplicationArea != null)
                {
                    ConnectToValueChangedEvents(false);
                }
            }

            if ( allProperties || e.PropertyName == "Navigation")
            {
                if (ViewModel.Navigation != null)
                {
                   ViewModel.Navigation.NavigationElementActivated -= HandleNavigationElementActivated;
                }
            }
        }
    }
}
