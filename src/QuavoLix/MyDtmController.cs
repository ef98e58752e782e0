/*
 * Connects a DTM to its UI. User edits from controls, address lists and the variable editor are
 * pushed into the DTM's configuration data access. After each change, view data XML is pulled back
 * and UpdateViewData deserializes it and maps it onto the view models. GetLayoutFromDtm rebuilds
 * the layout from the DTM's layout description, and OnUpdateUi dispatches update reasons to
 * relayouts, view data refreshes or enabling and disabling the UI. Apply, cancel and OK go through
 * the same data access and may ask the DTM to close the UI; a flag keeps that request from being
 * sent again after one succeeds.
 */
using System;
using TORBEVEX.ConfigurationDataTypes;
using TORBEVEX.UtilityLib;
using QuavoLix.Controls.SeAccessControlList;
using QuavoLix.Controls.SeVariableEditor;
using QuavoLix.DtmIntegration;
using QuavoLix.DtmIntegration.Mapping;
using QuavoLix.Exceptions;
using QuavoLix.FdtActiveX;
using TORBEVEX.VariableEditor.UI;
using TORBEVEX.VariableEditor.DataModel;
using SydaRio.DtmManager.DtmUi.ViewModel;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;

using Interop.dtmMANAGERSatellite_01;
using Jigfdt.Fdt100;
using TORBEVEX.UtilityLib.XmlEntities.SeControls;
using TORBEVEXInterfacesLib;

namespace QuavoLix
{
    // ReSharper restore ClassNeverInstantiated.Global

    /// <summary>
	/// DtmController handling the connection between the DTM and its UI.
	/// </summary>
    // ReSharper disable ClassNeverInstantiated.Global
    class MyDtmController : DtmController
    {
        #region UI Update Reasons
        /// <summary>
        /// Reason codes compared with UpdateUiArgs.Reason in OnUpdateUi; the other codes are tested
        /// there as literal numbers.
        /// </summary>
        private const int UpdateReasonLoadLayout = 130;
        private const int UpdateReasonUpdateViewData = 100;
        #endregion

        #region Private Fields
        // ReSharper restore ClassNeverInstantiated.Global

        private readonly UICtrl _uiControl;
        /// <summary>
        /// Set only after a CloseRequest call returns without throwing, so later close attempts are
        /// skipped; a failed request leaves it false, so a later call can try again.
        /// </summary>
        private bool _closingUi;
        /// <summary>
        /// Remembers Discard's close verdict from CancelChanges, so IsUiClosable closes without
        /// keeping data.
        /// </summary>
        private bool _cancelAndClose;
        #endregion

        public MyDtmController(IDtm dtm, DtmUiViewModel viewModel, ViewModelMapper viewModelMapper, TextResources textResources, string invokeId, UICtrl uiControl) 
            : base(dtm, viewModel, viewModelMapper, textResources)
        {
            InvokeId = invokeId;
            // Both interfaces come from casting the DTM, so each is null when the DTM does not
            // implement it; OnlineHelp is checked for null before use in
            // OnVariableEditorHelpRequest.
            ParameterAccess = Dtm as IFXMConfigDataAccess;
            OnlineHelp = Dtm as IOnlineHelp;
            _uiControl = uiControl;
        }

        #region Public Properties
        public string InvokeId { get; private set; }
        protected IFXMConfigDataAccess ParameterAccess { get; private set; }
        protected IOnlineHelp OnlineHelp { get; private set; }
        #endregion

        public void ApplyChanges()
        {
            // Commits first, then refreshes every view whose state is not None so the UI shows the
            // values after applying. A tabbed view is refreshed through each of its inner views
            // rather than its own id.
            ParameterAccess.Apply();
            foreach (ApplicationViewBaseViewModel applicationView in ViewModel.ApplicationArea.ApplicationViews)
            {
                if (applicationView.State != ParameterState.None )
                {
                    TabbedApplicationViewViewModel tabbedApplicationView = applicationView as TabbedApplicationViewViewModel;
                    if (tabbedApplicationView == null)
                    {
                        string viewDataXml = ParameterAccess.GetViewData(applicationView.ApplicationViewId);
                        UpdateViewData(viewDataXml);
                    }
                    else
                    {
                        foreach (ApplicationViewBaseViewModel innerView in tabbedApplicationView.ApplicationViews)
                        {
                            string viewDataXml = ParameterAccess.GetViewData(innerView.ApplicationViewId);
                            UpdateViewData(viewDataXml);
                        }
                    }
                    
                }
            }
        }

        public void CancelChanges()
        {
            bool canClose = false;
            // Discard reports through the ref flag whether the UI may close; that verdict is both
            // remembered for IsUiClosable and used to decide the close request.
            ParameterAccess.Discard(ref canClose);
            _cancelAndClose = canClose;
            CloseUi(canClose);
        }

        private void CloseUi(bool canClose)
        {
            // Nothing happens when the DTM lacks IDTMBaseServices or closing is not allowed; a
            // failing request is logged at Info level and not rethrown.
            IDTMBaseServices baseService = Dtm as IDTMBaseServices;
            if (baseService != null )
            {
                if (canClose && !_closingUi)
                {
                    try
                    {
                        baseService.CloseRequest(InvokeId);
                        _closingUi = true;
                    }
                    catch (Exception ex)
                    {
                        if (ViewModel != null && ViewModel.LogService != null)
                        {
                            ViewModel.LogService.LogMessage(LogLevel.Info,
                                                            "MyDtmController.CloseUI", ex.ToString());
                        }
                    }
                }
            }
        }

        public void OnOk()
        {
            // OK always applies and then requests closing, unlike CancelChanges, which closes only
            // if Discard allows it.
            ParameterAccess.Apply();
            CloseUi(true);
        }

        #region Overrides of DtmController

        public override bool IsUiClosable()
        {
            // Pending edits in the focused control are pushed first, so the parameter state
            // checked below includes them.
            UpdateFocusedControlValue();
            
            // After a cancel that allowed closing, data is closed without keeping it. Otherwise
            // Valid closes and keeps data, Invalid discards first and closes without keeping, and
            // None does nothing. The UI is always reported as closable.
            if (_cancelAndClose)
            {
                ParameterAccess.Close(false);
            }
            else
            {
                switch (ViewModel.StatusArea.ParameterState)
                {
                    case ParameterState.None:
                        break;
                    case ParameterState.Valid:
                        ParameterAccess.Close(true);
                        break;
                    case ParameterState.Invalid:
                        CancelChanges();
                        ParameterAccess.Close(false);
                        break;
                }
            }
            return true;
        }

        private void UpdateFocusedControlValue()
        {
            System.Windows.Forms.Control activeControl = _uiControl.GetFocusedFdtControl();
            if (activeControl != null)
            {
                // Moving focus forward from the focused control, among tab stops and wrapping
                // around, makes WinForms raise that control's leave and validation events before
                // the state is read.
                _uiControl.SelectNextControl(activeControl, true, true, false, true);
            }
        }

        protected override void OnSecurityDataChanged(SeAuthedAddressListViewModel controlViewModel)
        {
            // Controls not placed directly in an application view are ignored, since every call
            // below needs the view id.
            ApplicationViewBaseViewModel parent = controlViewModel.Parent as ApplicationViewBaseViewModel;
            if (parent == null)
            {
                return;
            }
            AuthedAddressDataChangedEventArgs eventArg = controlViewModel.AuthedAddressDataChangedEventArg;
            string dataSource = FxmXmlSerializer.Serialize(eventArg.AddressesInfo);
            // Add and Delete pass the serialized address info as the parameter data, while Edit
            // writes it as the value of the parameter named by the control. Any other action
            // writes nothing but still refreshes the view.
            switch (eventArg.Action)
            {
                case AccessControlActionId.Add:
                    ParameterAccess.AddEngineeringParameter(parent.ApplicationViewId, dataSource);
                    break;
                case AccessControlActionId.Delete:
                    ParameterAccess.DeleteEngineeringParameter(parent.ApplicationViewId, dataSource);
                    break;
                case AccessControlActionId.Edit:
                    ParameterAccess.SetEngineeringValue(parent.ApplicationViewId, controlViewModel.Name, dataSource);
                    break;
            }
            string viewDataXml = ParameterAccess.GetViewData(parent.ApplicationViewId);
            UpdateViewData(viewDataXml);
        }

        protected override void OnVariableEditorValueChanged(SeVariableEditorViewModel seVariableEditorViewModel)
        {
            VariableDataChangedEventArgs eventArg = seVariableEditorViewModel.VariableDataChangedEventArg;
            // The changed page is serialized and sent under the editor's slave id; an action not
            // listed still leads to the refresh below.
            string xmlString = FxmXmlSerializer.Serialize(eventArg.PageInfo);
            switch (eventArg.Action)
            {
                case ActionIds.Add:
                    ParameterAccess.AddVariables(seVariableEditorViewModel.SlaveId, xmlString);
                    break;
                case ActionIds.Edit:
                    ParameterAccess.EditVariables(seVariableEditorViewModel.SlaveId, xmlString);
                    break;
                case ActionIds.Delete:
                    ParameterAccess.DeleteVariables(seVariableEditorViewModel.SlaveId, xmlString);
                    break;
                case ActionIds.EditDefaultRootName: 
                    ParameterAccess.EditDefaultRootName(seVariableEditorViewModel.SlaveId, xmlString);
                    break;
            }
            
            // Only the page of the changed type is reloaded, with the page type passed as its
            // integer value.
            string viewDataXml = ParameterAccess.GetVariablesInfoByPage(seVariableEditorViewModel.SlaveId, (int) eventArg.PageInfo.PageType);
            UpdateViewData(viewDataXml);
        }

        protected override void OnVariableEditorHelpRequest(SeVariableEditorViewModel seVariableEditorViewModel)
        {
            OnlineHelpRequestedEventArgs requestedEventArgs = seVariableEditorViewModel.OnlineHelpRequestedEventArgs;
            if (OnlineHelp != null)
            {
                // The help context id string is converted with Convert.ToUInt32, which throws if
                // the text is not an unsigned number.
                OnlineHelp.DisplayHelp(Convert.ToUInt32(requestedEventArgs.HelpContextId));
            }
        }

        protected override void OnControlValueChanged(ParameterControlViewModel parameterControlViewModel)
        {
            // Invalid values are not written to the DTM. The control's Tag serves as the parameter
            // id both for writing its string value and for re-reading only that parameter's
            // description.
            if (parameterControlViewModel.Valid )
            {
                ApplicationViewBaseViewModel parent = parameterControlViewModel.Parent as ApplicationViewBaseViewModel;
                if (parent == null)
                {
                    return;
                }
                ParameterAccess.SetEngineeringValue(parent.ApplicationViewId,parameterControlViewModel.Tag,parameterControlViewModel.ConvertValueToString());
                string viewDataXml = ParameterAccess.GetParameterDescription(parent.ApplicationViewId, parameterControlViewModel.Tag);
                UpdateViewData(viewDataXml);
            }
        }

        protected override bool OnUpdateUi(UpdateUiArgs args)
        {
            // Reasons handled by the base class end here with true.
            if (base.OnUpdateUi(args))
            {
                return true;
            }

            if (args.Reason == UpdateReasonUpdateViewData)
            {
                // For this reason the details are used only when they are a string, but the reason
                // counts as handled either way.
                if (args.Details != null && args.Details is string)
                {
                    UpdateViewData(args.Details.ToString());
                }
                return true;
            }
            if (args.Reason == UpdateReasonLoadLayout)
            {
                // The current view id is taken before the layout is rebuilt, so RestoreView can
                // return to the same view if it still exists.
                string currentViewId = ViewModel.ApplicationArea.CurrentViewId;
                GetLayoutFromDtm();
                RestoreView(currentViewId);
                return true;
            }

            // From here each code is tested in its own if, and the method returns false
            // afterwards, unlike the two reasons above that return true.
            if (args.Reason == 108)
            {
                _uiControl.EnableUi(false);
            }

            // Rebuilds the layout, selects the first navigation node and then re-enables the UI
            // that the reason just above disables.
            if (args.Reason == 109)
            {
                GetLayoutFromDtm();
                _uiControl.SelectFirstNode();
                _uiControl.EnableUi(true);
            }

            // For these reasons the text of the details is handed to UpdateViewData as view data
            // XML.
            if (args.Reason == 110 || args.Reason == 113 || args.Reason == 114)
            {
                UpdateViewData(args.Details.ToString());
            }

            // The next reasons each reload fixed views by id; 112 refreshes ViewIpDhcp and then
            // ViewEthernetIo in turn.
            if (args.Reason == 116)
            {
                string viewDataXml = ParameterAccess.GetViewData("ViewSnmp");
                UpdateViewData(viewDataXml);
            }

            if (args.Reason == 115)
            {
                string viewDataXml = ParameterAccess.GetViewData("ViewNtpClientConfiguration");
                UpdateViewData(viewDataXml);
            }

            if (args.Reason == 111)
            {
                string viewDataXml = ParameterAccess.GetViewData("ViewEthernetIo");
                UpdateViewData(viewDataXml);
            }

            if (args.Reason == 112)
            {
                string viewDataXml = ParameterAccess.GetViewData("ViewIpDhcp");
                UpdateViewData(viewDataXml);
                viewDataXml = ParameterAccess.GetViewData("ViewEthernetIo");
                UpdateViewData(viewDataXml);
            }

            return false;
        }

        private void RestoreView(string currentViewId)
        {
            // Reselects the remembered view if it is still among the application views; otherwise
            // activates the first navigation root, if one exists and is not null.
            bool found = false;
            foreach (ApplicationViewBaseViewModel applicationView in ViewModel.ApplicationArea.ApplicationViews)
            {
                if (applicationView.ApplicationViewId == currentViewId)
                {
                    ViewModel.ApplicationArea.CurrentViewId = currentViewId;
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                if (ViewModel.Navigation.RootElements.Count > 0)
                {
                    NavigationElementViewModel rootElement = ViewModel.Navigation.RootElements[0];
                    if (rootElement != null)
                    {
                        rootElement.Activate();
                    }
                }
            }
        }

        public override void UpdateViewData(string viewDataXml)
        {
            // Empty input and view data without control data are skipped silently. XML that fails
            // to deserialize is logged as a warning and rethrown as
            // InvalidControlDataXmlException.
            if (string.IsNullOrEmpty(viewDataXml))
            {
                return;
            }
            XmlEntityDeserializer deserializer = new XmlEntityDeserializer();
            ViewDataInfo viewData;
            try
            {
                 viewData = deserializer.ReadViewDataInfo(viewDataXml);
            }
            catch (InvalidOperationException ex)
            {
                if (ViewModel != null && ViewModel.LogService != null)
                {
                    ViewModel.LogService.LogMessage(LogLevel.Warn, "DtmController.UpdateViewData", ex.ToString());
                }
                throw new InvalidControlDataXmlException(ex);
            }
            if (viewData == null ||viewData.ControlData == null)
            {
                return;
            }
            // Control data is mapped only once an application area exists.
            if (ViewModel.ApplicationArea != null)
            {
                ViewModelMapper.MapControlData(viewData.ControlData);
            }
        }

        protected override void GetLayoutFromDtm()
        {
            try
            {
                // The flag is set for the whole rebuild and cleared in finally, so it is reset on
                // the early returns and also when an exception escapes.
                UpdatingFromDtm = true;
                var baseService = Dtm as IDTMBaseServices;
                // The layout is read only when the DTM implements IDTMBaseServices, and an empty
                // layout description leaves the current view models unchanged.
                if (baseService == null)
                    return;

                string layoutXml = ParameterAccess.GetLayoutDescription();
                if (string.IsNullOrEmpty(layoutXml))
                {
                    return;
                }
                XmlEntityDeserializer deserializer = new XmlEntityDeserializer();
                UiLayoutDescriptionInfo uiLayout;
                try
                {
                    uiLayout = deserializer.ReadUiLayoutDescriptionInfo(layoutXml);
                }
                catch (InvalidOperationException ex)
                {
                    if (ViewModel != null && ViewModel.LogService != null)
                    {
                        ViewModel.LogService.LogMessage(LogLevel.Warn, "DtmController.GetLayoutFromDtm", ex.ToString());
                    }
                    throw new InvalidLayoutXmlException(ex);
                }
                // Navigation and application area view models are created only for the parts
                // present in the layout.
                if (uiLayout.NavigationArea != null)
                {
                    ViewModelMapper.CreateNavigationViewModel(uiLayout.NavigationArea);
                }
                if (uiLayout.ApplicationArea != null)
                {
                    ViewModelMapper.CreateApplicationAreaViewModel(uiLayout.ApplicationArea);
                }
            }
            finally
            {
                UpdatingFromDtm = false;
            }
        }

        protected override void OnNavigationElementActivated(NavigationElementActivatedEventArgs e)
        {
            // Loads data for the current view only: a plain view by its own id, a tabbed view
            // through each inner view. The loop stops after the first match.
            foreach (ApplicationViewBaseViewModel viewBase in ViewModel.ApplicationArea.ApplicationViews)
            {
                if (viewBase.ApplicationViewId == ViewModel.ApplicationArea.CurrentViewId)
                {
                        TabbedApplicationViewViewModel tabbedApplicationView = viewBase as TabbedApplicationViewViewModel;
                        if (tabbedApplicationView == null)
                        {
                            string viewDataXml = ParameterAccess.GetViewData(viewBase.ApplicationViewId);
                            UpdateViewData(viewDataXml);
                            break;
                        }
                        foreach (ApplicationViewBaseViewModel innerView in tabbedApplicationView.ApplicationViews)
                        {
                            string viewDataXml = ParameterAccess.GetViewData(innerView.ApplicationViewId);
                            UpdateViewData(viewDataXml);
                        }
                        break;
                }
            }
        }

        public void GetTabbedApplicationViewData(string viewId)
        {
            string viewDataXml = ParameterAccess.GetViewData(viewId);
            // Unlike the other callers, this one catches the deserialization exception from
            // UpdateViewData and only logs it, so one bad view does not propagate.
            try
            {
                if (!string.IsNullOrEmpty(viewDataXml))
                {
                    UpdateViewData(viewDataXml);
                }
            }
            catch (InvalidControlDataXmlException ex)
            {
                if (ViewModel != null && ViewModel.LogService != null)
                {
                    ViewModel.LogService.LogMessage(LogLevel.Warn, "MyDtmController.GetAllViewDataFromDtm", ex.ToString());
                }
            }
        }

        public void OnActionControlClicked(int actionId, string tag)
        {
            ApplicationViewBaseViewModel currentView = ViewModel.ApplicationArea.FindCurrentView();
            // A tabbed view sends the action to its active inner view; otherwise it goes to the
            // current view, together with the control's tag and action id.
            if (currentView is TabbedApplicationViewViewModel )
            {
                TabbedApplicationViewViewModel tabbedApplicationView = currentView as TabbedApplicationViewViewModel;
                ParameterAccess.TriggerAction(tabbedApplicationView.ActiveViewId, tag, actionId);
            }
            else
            {
                ParameterAccess.TriggerAction(ViewModel.ApplicationArea.CurrentViewId, tag, actionId);
            }
        }
        #endregion
    }
    // ReSharper disable ClassNeverInstantiated.Global
}
