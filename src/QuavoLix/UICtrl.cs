/*
 * Hosts a DTM user interface as a COM-visible ActiveX WinForms control and connects the four
 * docked areas from the designer to a DtmUiViewModel through a controller. OnInitialize runs the
 * setup in a fixed order: log service and view model, frame registration, controller, UiManager,
 * DTM callback registration (which sets the lock flag), status and action area setup, view model
 * attachment, template registration, and first-node selection, with the CET handler created last.
 * Host updates arrive through IUpdateUI and are passed synchronously through
 * SynchronizationContext to the controller. Button clicks and action controls go to
 * MyDtmController, and ParameterState changes in the status area drive the tooltip text and
 * whether Ok and Apply are enabled. OnPrepareToRelease undoes the setup and disposes the control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Permissions;

using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;
using Interop.dtmMANAGERSatellite_01;
using TORBEVEXInterfacesLib;
using QuavoLix.DtmIntegration;
using SE.Cet.InterfacesHandler;
using QuavoLix.FdtActiveX;

using Jigfdt.Fdt100;

using ZallanexInterface;
using ZallanexElectric.Cet.FrameDtm;
using QuavoLix.Controls.SeComboBox;
using QuavoLix.Controls.SeText;
using QuavoLix.Controls.SeBitEnumerated;
using QuavoLix.Controls.SeNumericUpDown;
using QuavoLix.Controls.SeVariableEditor;
using QuavoLix.Controls.SeDeviceList;
using QuavoLix.Controls.SeAccessControlList;

namespace QuavoLix
{
    /// <summary>
    /// DTM UI control class
    /// </summary>
    [ComVisible(true), ProgId(MyProgId), Guid(MyGuid)]
    public partial class UICtrl : FdtActiveXImpl, IUpdateUI, IUiServiceForCetInterfaces, ICetDtmActiveX, ICetPropertyServer, ICetEventable
    {
        /// <summary>
        /// The Guid and ProgId attributes on the class use these constants. MyProgId is also passed
        /// to the base constructor and to the log service, so changing it changes both the COM
        /// identity and the log source name.
        /// </summary>
        private const string MyGuid = "dd4d339d-689a-4d4d-b093-b2d320062616";
        private const string MyProgId = "QuavoLix.UICtrl";

        /// <summary>
        /// user32 GetFocus returns the handle of the window that has keyboard focus for the calling
        /// thread's message queue, or zero when there is none. GetFocusedFdtControl relies on this.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern IntPtr GetFocus();

        /// <summary>
        /// Constructor used by COM.
        /// </summary>
        public UICtrl() :
            base(MyProgId)
        {
            // instantiate component controls
            this.InitializeComponent();
        }

        #region Interface implementation : IUpdateUI
        /// <summary>
        /// IUpdateUI interface member.
        /// </summary>
        void IUpdateUI.UpdateUI(int reason, object details)
        {
            // Send runs SynchronizedUpdateUi on the context's thread and blocks the caller until
            // it returns. Reason and details are wrapped in one UpdateUiArgs because the callback
            // takes a single object. The callback catches controller exceptions, so they never
            // reach the host through Send.
            SynchronizationContext.Send(SynchronizedUpdateUi, new UpdateUiArgs(reason, details));
        }
        #endregion

        #region IUiServiceForCetInterfaces interface
        /// <summary>
        /// Handles an event sent by an external OCX.
        /// </summary>
        /// <param name="sourceId">The ID of the source that the event must addressed to.</param>
        /// <param name="eventId">The ID of the event to be raised</param>
        /// <param name="value">The value of the raised event</param>
        /// <returns>Event handling status</returns>
        public int Event(string sourceId, string eventId, string value)
        {
            // Works only once OnInitialize has reached its last step, because that step assigns
            // the handler. If any earlier step throws, the handler field stays null.
            return _cetDtmActiveXHandler.Event(sourceId, eventId, value);
        }

        /// <summary>
        /// Gets the value of a property.
        /// </summary>
        /// <param name="propId">The ID of the property</param>
        /// <param name="value">The value of the property</param>
        /// <returns>Property handling status</returns>
        public int GetProperty(string propId, out string value)
        {
            // The handler both fills the out value and supplies the status code, and this method
            // returns them unchanged.
            return _cetDtmActiveXHandler.GetProperty(propId, out value);
        }
        #endregion

        #region ICetPropertyServer interface
        /// <summary>
        /// The handler receives the target ID, this control's ProgId and the callback target. Its
        /// status code is returned as is.
        /// </summary>
        public int Subscribe(string targetId, string propId, ICetEventable target)
        {
            return _cetDtmActiveXHandler.Subscribe(targetId, ProgId, target);
        }

        /// <summary>
        /// Matches Subscribe, so a subscription is removed using the same target ID and ProgId that
        /// Subscribe passed.
        /// </summary>
        public int Unsubscribe(string targetId, string propId)
        {
            return _cetDtmActiveXHandler.Unsubscribe(targetId, ProgId);
        }
        #endregion

        #region Interactions with the outside world

        /// <summary>
        /// The action area is docked to the bottom, and the application area fills the remaining
        /// space. Hiding the action area therefore gives its 48 pixels of height to the application
        /// area instead of leaving a gap.
        /// </summary>
        public void SetActionAreaVisibleState(bool isVisible)
        {
            _actionArea.Visible = isVisible;
        }

        /// <summary>
        /// With the designer sizes, the fill area is 623 − 70 − 48 − 25 = 480 pixels high. Hiding
        /// the 70-pixel identification strip at the top grows it to 550.
        /// </summary>
        public void SetIdentificationVisibleState(bool isVisible)
        {
            _identificationArea.Visible = isVisible;
        }

        /// <summary>
        /// The status bar is 25 pixels high and docked at the very bottom. Hiding it lets the
        /// action area move down and the fill area grow by that amount.
        /// </summary>
        public void SetStatusBarVisibleState(bool isVisible)
        {
            _statusArea.Visible = isVisible;
        }

        /// <summary>
        /// Reads only the status area's ParameterState. Changed and ChangedAndErrorsDetected count
        /// as dirty, while Unchanged, Offline and any other value give false. Ok and Apply are
        /// enabled only for Changed, so a dirty state with errors still leaves those buttons
        /// disabled.
        /// </summary>
        public bool IsDirty()
        {
            return ((_dtmController.ViewModel.StatusArea.ParameterState == ParameterState.Changed)
                     || (_dtmController.ViewModel.StatusArea.ParameterState == ParameterState.ChangedAndErrorsDetected));
        }

        /// <summary>
        /// Only navigation, application and action areas are toggled. The identification and status
        /// areas stay as they are, so status text stays readable while input is blocked.
        /// </summary>
        public void EnableUi(bool enabled)
        {
            _advancedApplicationArea.NavigationArea.Enabled = enabled;
            _advancedApplicationArea.ApplicationArea.Enabled = enabled;
            _actionArea.Enabled = enabled;
        }

        /// <summary>
        /// FromChildHandle walks up the parent windows of the focused handle until it reaches a
        /// WinForms control. Focus inside a native child window therefore still maps to its hosting
        /// control. The result is null when no window has focus on this thread or when no control
        /// owns the handle.
        /// </summary>
        public Control GetFocusedFdtControl()
        {
            Control ctrl = null;

            IntPtr hControlInFocus = GetFocus();
            if (hControlInFocus != IntPtr.Zero)
            {
                ctrl = Control.FromChildHandle(hControlInFocus);
            }
            return ctrl;
        }

        #endregion

        #region Methods defined in FdtActiveXImpl
        /// <summary>
        /// The base class asks this before closing, and the controller alone decides the answer.
        /// </summary>
        protected override bool IsUiClosable()
        {
            return _dtmController.IsUiClosable();
        }

        /// <summary>
        /// The order is required. The view model must exist before anything logs, the controller is
        /// needed for translated texts in the area setup, RegisterDtm sets the flag that
        /// ConfigureStatusArea reads, templates need the UiManager, and the first node can be
        /// selected only after the view model is attached.
        /// </summary>
        protected override void OnInitialize()
        {
            // Any exception stops the remaining steps and is only logged, not rethrown. The
            // control is then left partly set up, for example without a CET handler.
            try
            {
                // set nls dll from provided client service
                NlsProvider.GetInstance().SetNlsSource(Dtm as IDTMBaseServices);

                // The log service is created at Debug level with MyProgId as its source and is
                // then handed to the view model. Every later catch block logs through it.
                LogService logService = CreateLogService();
                CreateViewModel(logService);

                // Register this DTM to unity as an active X.
                RegisterActiveXtoUnity();

                // The controller gets the DTM, the view model and the base class's InvokeId, so it
                // must be created after CreateViewModel and before any TranslateText call.
                CreateDtmController();

                // assign ui manager to this form
                _uiManager = new UiManager(this, ViewModel.HelpProvider, ViewModel.LogService, Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));

                // Sets _dataSetLocked from the DTM's reply. That flag must be known before
                // ConfigureStatusArea chooses the data source shown.
                RegisterDtm();

                // Set initial user interface layout
                _dtmController.InitializeLayoutFromDtm();

                // Both configure calls use _dtmController.TranslateText, so they depend on
                // CreateDtmController having run.
                ConfigureStatusArea();
                ConfigureActionArea();

                // Integrate modeltype
                AttachViewModel();
                // Views and control templates are registered after the view model is attached and
                // before the DTM info update and node selection.
                RegisterViews();
                RegisterViewControls();
                // The controller refreshes its DTM info first, and then the PrivateDialogEnabled
                // value from its view model is copied onward. Reversing the two lines would copy a
                // value from before the refresh.
                _dtmController.UpdateDtmInfo();
                DtmInfoProxy.PrivateDialogEnabled = _dtmController.ViewModel.PrivateDialogEnabled;

                // Set initial selection in navigation area
                SelectFirstNode();

                // Created only after every other step succeeded. Until then, the CET interface
                // methods have no handler to forward to.
                _cetDtmActiveXHandler = new CetDtmActiveXHandler(this);
            }
            catch (Exception e)
            {
                // Both parts of the check are needed because the exception may come from a step
                // before the view model or its log service exist.
                if ((ViewModel != null) &&
                   (ViewModel.LogService != null))
                {
                    ViewModel.LogService.LogMessage(LogLevel.Error, "UICtrl.OnInitialize", e.ToString());
                }
            }
        }

        /// <summary>
        /// The link demand requires the immediate caller to hold UI permission for all windows. The
        /// first SelectNextControl call moves on from the active control, counts only tab stops,
        /// includes nested children and wraps around. If that finds nothing, the search restarts
        /// from the beginning without wrapping. The result is true if either call moved the focus.
        /// </summary>
        [UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
        protected override bool ProcessTabKey(bool forward)
        {
            return (SelectNextControl(ActiveControl, forward, true, true, true)) ||
                    SelectNextControl(null, forward, true, true, false);
        }

        /// <summary>
        /// Undoes OnInitialize. The areas are released from the view model first, then the event
        /// handlers are removed, the UiManager is disposed and the references are cleared.
        /// UnregisterDtm and Dispose run even when initialization never created a view model.
        /// </summary>
        protected override void OnPrepareToRelease()
        {
            if (ViewModel != null)
            {
                ReleaseViewModel();

                // Unregister event handler
                ViewModel.ActionArea.StandardButtonActivated -= new EventHandler<StandardButtonActivatedEventArgs>(HandleActionAreaStandardButtonActivated);
                // Removing with a new delegate instance works because delegate removal compares
                // the target and method, not the object identity.
                ViewModel.StatusArea.PropertyChanged -= new PropertyChangedEventHandler(HandleStatusAreaPropertyChanged);
                ViewModel.ActionControlClicked -= new EventHandler<ActionControlClickedEventArgs>(HandleViewModelActionControlClicked);

                if (_uiManager != null)
                {
                    // The UiManager is disposed and cleared here so that nothing holds it after
                    // release.
                    _uiManager.Dispose();
                    _uiManager = null;
                }
                // Clearing the controller makes SynchronizedUpdateUi skip any update that arrives
                // during or after release.
                _dtmController = null;
                // The help handler has to be removed before ViewModel is cleared, because the
                // HelpProvider is reached only through it.
                ViewModel.HelpProvider.HelpRequest -= new EventHandler<OnlineHelpRequestedEventArgs>(HandleHelpRequest);
                ViewModel = null;
            }
            UnregisterDtm();

            // Dispose runs the designer's Dispose, which disposes the components container and
            // then the base control.
            Dispose();
        }

        #endregion Methods defined in FdtActiveXImpl

        #region Misc private code

        /// <summary>
        /// Null before OnInitialize and after OnPrepareToRelease. The handlers and catch blocks
        /// check it before use.
        /// </summary>
        public DtmUiViewModel ViewModel { get; private set; }

        /// <summary>
        /// Subscribes to help requests and action control clicks here, and OnPrepareToRelease
        /// unsubscribes both. The two Auto flags are set before any area is attached.
        /// </summary>
        private void CreateViewModel(LogService logService)
        {
            ViewModel = new DtmUiViewModel();
            ViewModel.LogService = logService;
            ViewModel.HelpProvider.HelpRequest += new EventHandler<OnlineHelpRequestedEventArgs>(HandleHelpRequest);
            ViewModel.AutoNavigate = true;
            ViewModel.AutoSetNavigationElementStates = true;
            ViewModel.ActionControlClicked += new EventHandler<ActionControlClickedEventArgs>(HandleViewModelActionControlClicked);
        }

        /// <summary>
        /// A single TextResources instance is shared by the mapper and the controller, so both
        /// translate text from the same source.
        /// </summary>
        private void CreateDtmController()
        {
            TextResources textResources = new TextResources(Dtm, ViewModel.LogService);
            MyViewModelMapper viewModelMapper = new MyViewModelMapper(ViewModel, textResources);
            _dtmController = new MyDtmController(Dtm, ViewModel, viewModelMapper, textResources, InvokeId, this);
        }

        private LogService CreateLogService()
        {
            LogService logService = new LogService();
            logService.Initialize(LogLevel.Debug, MyProgId);
            return logService;
        }

        /// <summary>
        /// Synchronized update function
        /// </summary>
        /// <param name="args">Update arguments</param>
        private void SynchronizedUpdateUi(object args)
        {
            // The cast always holds, because IUpdateUI.UpdateUI is the only sender and it always
            // passes an UpdateUiArgs.
            UpdateUiArgs param = (UpdateUiArgs)args;
            // The check skips updates that arrive before the controller exists or after release
            // has cleared it.
            if (_dtmController != null)
            {
                // The error is logged and swallowed so that the host's blocking Send call returns
                // normally.
                try
                {
                    _dtmController.UpdateUi(param);
                }
                catch (Exception ex)
                {
                    if ((ViewModel != null) && (ViewModel.LogService != null))
                        ViewModel.LogService.LogMessage(LogLevel.Error, "UICtrl.SynchronizedUpdateUi", ex.ToString());
                }
            }
        }

        /// <summary>
        /// Attach UI control to ViewModel.
        /// </summary>
        private void AttachViewModel()
        {
            // Precondition: CreateViewModel must have run first. Calling this earlier throws
            // instead of binding nothing.
            if (ViewModel == null)
            {
                throw new InvalidOperationException("The ViewModel property has not been initialized before the call to AttachViewModel().");
            }

            // Each area is bound only if its view model element exists. A null element leaves that
            // WinForms area unbound rather than failing.
            if (ViewModel.ApplicationArea != null)
            {
                _advancedApplicationArea.ApplicationArea.AttachViewModelElement(ViewModel.ApplicationArea);
            }
            if (ViewModel.Navigation != null)
            {
                _advancedApplicationArea.NavigationArea.AttachViewModelElement(ViewModel.Navigation);
            }
            if (ViewModel.ActionArea != null)
            {
                _actionArea.AttachViewModelElement(ViewModel.ActionArea);
            }
            if (ViewModel.StatusArea != null)
            {
                _statusArea.AttachViewModelElement(ViewModel.StatusArea);
            }
            if (ViewModel.IdentificationArea != null)
            {
                _identificationArea.AttachViewModelElement(ViewModel.IdentificationArea);
            }

            // Register to events of UI control
            ViewModel.PropertyChanged += new PropertyChangedEventHandler(HandleViewModelPropertyChanged);
            // Subscribed after the initial binding. From then on, replacing an element raises
            // Changing, which releases the old binding, and then Changed, which attaches the new
            // element.
            ViewModel.PropertyChanging += new EventHandler<ViewModelElementPropertyChangingEventArgs>(HandleViewModelPropertyChanging);
        }

        /// <summary>
        /// Release ViewModel.
        /// </summary>
        private void ReleaseViewModel()
        {
            // Detach view model events
            ViewModel.PropertyChanged -= new PropertyChangedEventHandler(HandleViewModelPropertyChanged);
            // Handlers are detached before the areas are released, so a property change during
            // release cannot attach an area again.
            ViewModel.PropertyChanging -= new EventHandler<ViewModelElementPropertyChangingEventArgs>(HandleViewModelPropertyChanging);

            // Each of the five areas attached in AttachViewModel is released here, including the
            // identification area.
            _identificationArea.ReleaseViewModelElement();
            _actionArea.ReleaseViewModelElement();
            _statusArea.ReleaseViewModelElement();
            _advancedApplicationArea.NavigationArea.ReleaseViewModelElement();
            _advancedApplicationArea.ApplicationArea.ReleaseViewModelElement();
        }

        /// <summary>
        /// Configures action area.
        /// </summary>
        private void ConfigureActionArea()
        {
            // The buttons are built in the order Ok, Cancel, Apply. Ok and Apply start disabled,
            // and UpdateActionArea enables them once ParameterState becomes Changed. Cancel keeps
            // its default state and is never changed later.
            List<ActionAreaStandardButtonViewModel> standardButtons = new List<ActionAreaStandardButtonViewModel>();
            ActionAreaStandardButtonViewModel standardButton;

            // OK
            standardButton = new ActionAreaStandardButtonViewModel()
            {
                Text = _dtmController.TranslateText(DefaultStrings.BTN_TEXT_OK),
                ButtonId = StandardActionButtonId.Ok,
                Enabled = false,
            };
            standardButtons.Add(standardButton);
            // Cancel
            standardButton = new ActionAreaStandardButtonViewModel()
            {
                Text = _dtmController.TranslateText(DefaultStrings.BTN_TEXT_CANCEL),
                ButtonId = StandardActionButtonId.Cancel,
            };
            standardButtons.Add(standardButton);
            // Apply
            standardButton = new ActionAreaStandardButtonViewModel()
            {
                Text = _dtmController.TranslateText(DefaultStrings.BTN_TEXT_APPLY),
                ButtonId = StandardActionButtonId.Apply,
                Enabled = false,
            };
            standardButtons.Add(standardButton);

            // Set standard button
            ViewModel.ActionArea.ShowHelpButton = true;
            // The button list is set before the handler is added, so setting up the buttons cannot
            // trigger the handler.
            ViewModel.ActionArea.SetStandardButtons(standardButtons);
            // OnPrepareToRelease removes this handler.
            ViewModel.ActionArea.StandardButtonActivated += new EventHandler<StandardButtonActivatedEventArgs>(HandleActionAreaStandardButtonActivated);
        }

        /// <summary>
        /// Configure the Ui elements in the status area.
        /// </summary>
        private void ConfigureStatusArea()
        {
            // The flag comes from RegisterDtm and picks both the data source and its text. If
            // RegisterDtm could not run or threw, the flag keeps its default false and the else
            // branch applies.
            if (_dataSetLocked)
            {
                ViewModel.StatusArea.DataSource = DataSource.Server;
                ViewModel.StatusArea.DataSourceText = _dtmController.TranslateText(DefaultStrings.SB_TEXT_DATASET);
            }
            else
            {
                ViewModel.StatusArea.DataSource = DataSource.Archive;
                ViewModel.StatusArea.DataSourceText = _dtmController.TranslateText(DefaultStrings.SB_TEXT_DATASET_LOCKED);
            }

            ViewModel.StatusArea.DeviceDiagnosisStateVisible = false;
            ViewModel.StatusArea.DirectMode = false;
            ViewModel.StatusArea.DirectModeText = string.Empty;
            ViewModel.AutoSetStatusAreaState = true;
            // Subscribed after the initial settings. Because no change event has fired yet for the
            // starting ParameterState, the next lines set the tooltip directly.
            ViewModel.StatusArea.PropertyChanged += new PropertyChangedEventHandler(HandleStatusAreaPropertyChanged);

            SetParameterStateTooltiptext();
            ViewModel.StatusArea.UserInfoVisible = false;
        }

        /// <summary>
        /// Register DTM for callbacks.
        /// </summary>
        private void RegisterDtm()
        {
            // If the DTM does not implement IDTMBaseServices, nothing is registered and
            // _dataSetLocked stays false.
            IDTMBaseServices dtmServices = Dtm as IDTMBaseServices;
            if (dtmServices != null)
            {
                // The registration's return value becomes _dataSetLocked. If the call throws, the
                // error is logged and the flag keeps its previous value.
                try
                {
                    // Register UI dialog to make callbacks an viewing a different parameter set.
                    _dataSetLocked = dtmServices.RegisterActiveXControl(ProgId, InvokeId, this, true);
                }
                catch (Exception ex)
                {
                    if ((ViewModel != null) &&
                       (ViewModel.LogService != null))
                    {
                        ViewModel.LogService.LogMessage(LogLevel.Error, "UICtrl.RegisterDtm", ex.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Figures available view control templates.
        /// </summary>
        private void RegisterViewControls()
        {
            // Each call pairs one control view model type with the WinForms control type the
            // UiManager is to use for it. The first group uses the library's Fdt controls.
            _uiManager.RegisterControlTemplate<TextControlViewModel, FdtTextControl>(new WinFormsControlTemplate<TextControlViewModel, FdtTextControl>());
            _uiManager.RegisterControlTemplate<ComboBoxControlViewModel, FdtComboBoxControl>(new WinFormsControlTemplate<ComboBoxControlViewModel, FdtComboBoxControl>());
            _uiManager.RegisterControlTemplate<StaticTextControlViewModel, FdtStaticTextControl>(new WinFormsControlTemplate<StaticTextControlViewModel, FdtStaticTextControl>());
            _uiManager.RegisterControlTemplate<CaptionControlViewModel, FdtCaptionControl>(new WinFormsControlTemplate<CaptionControlViewModel, FdtCaptionControl>());
            _uiManager.RegisterControlTemplate<BitEnumeratedControlViewModel, FdtBitEnumeratedControl>(new WinFormsControlTemplate<BitEnumeratedControlViewModel, FdtBitEnumeratedControl>());
            _uiManager.RegisterControlTemplate<ImageControlViewModel, FdtImageControl>(new WinFormsControlTemplate<ImageControlViewModel, FdtImageControl>());
            _uiManager.RegisterControlTemplate<OptionControlViewModel, FdtOptionControl>(new WinFormsControlTemplate<OptionControlViewModel, FdtOptionControl>());
            _uiManager.RegisterControlTemplate<PackedAsciiControlViewModel, FdtPackedAsciiControl>(new WinFormsControlTemplate<PackedAsciiControlViewModel, FdtPackedAsciiControl>());
            _uiManager.RegisterControlTemplate<ButtonControlViewModel, FdtButtonControl>(new WinFormsControlTemplate<ButtonControlViewModel, FdtButtonControl>());
            _uiManager.RegisterControlTemplate<IpAddressControlViewModel, FdtIpAddressControl>(new WinFormsControlTemplate<IpAddressControlViewModel, FdtIpAddressControl>());
            // This second group registers the project's own Se controls from the QuavoLix.Controls
            // namespaces.
            _uiManager.RegisterControlTemplate<SeTextControlViewModel, SeTextControl>(new WinFormsControlTemplate<SeTextControlViewModel, SeTextControl>());
            _uiManager.RegisterControlTemplate<SeBitEnumeratedControlViewModel, SeBitEnumeratedControl>(new WinFormsControlTemplate<SeBitEnumeratedControlViewModel, SeBitEnumeratedControl>());
            _uiManager.RegisterControlTemplate<SeNumericUpDownControlViewModel, SeNumericUpDownControl>(new WinFormsControlTemplate<SeNumericUpDownControlViewModel, SeNumericUpDownControl>());
            _uiManager.RegisterControlTemplate<SeEditableComboBoxControlViewModel, SeEditableComboBoxControl>(new WinFormsControlTemplate<SeEditableComboBoxControlViewModel, SeEditableComboBoxControl>());
            _uiManager.RegisterControlTemplate<SeComboBoxControlViewModel, SeComboBoxControl>(new WinFormsControlTemplate<SeComboBoxControlViewModel, SeComboBoxControl>());
            _uiManager.RegisterControlTemplate<SeVariableEditorViewModel, SeVariableEditor>(new WinFormsControlTemplate<SeVariableEditorViewModel, SeVariableEditor>());
            _uiManager.RegisterControlTemplate<SeDeviceListViewModel, SeDeviceList>(new WinFormsControlTemplate<SeDeviceListViewModel, SeDeviceList>());
            _uiManager.RegisterControlTemplate<SeAuthedAddressListViewModel, SeAuthedAddressesControl>(new WinFormsControlTemplate<SeAuthedAddressListViewModel, SeAuthedAddressesControl>());

        }

        /// <summary>
        /// Figures available view control templates.
        /// </summary>
        private void RegisterViews()
        {
            // Two application view types are registered, a plain one and a tabbed one, each paired
            // with its WinForms view.
            _uiManager.RegisterApplicationViewTemplate<GenericApplicationViewViewModel, GenericApplicationView>(new WinFormsApplicationViewTemplate<GenericApplicationViewViewModel, GenericApplicationView>());
            _uiManager.RegisterApplicationViewTemplate<GenericTabbedApplicationViewViewModel, GenericTabbedApplicationView>(new WinFormsApplicationViewTemplate<GenericTabbedApplicationViewViewModel, GenericTabbedApplicationView>());
        }

        /// <summary>
        /// Selection of the first node.
        /// </summary>
        public void SelectFirstNode()
        {
            // rootSelected holds the first node with a view found by a depth-first search. root
            // holds the first root element as a fallback.
            NavigationElementViewModel rootSelected = null;
            NavigationElementViewModel root = null;

            // Select first view in navigation id view model tree
            if ((ViewModel.Navigation != null) && (ViewModel.Navigation.RootElements.Count > 0))
            {
                // Roots are tried in order, and the loop stops at the first hit. Example: with
                // roots A, which has no view but has a child A1 that does, and B, which has a
                // view, the method selects A1.
                foreach (NavigationElementViewModel rootElement in ViewModel.Navigation.RootElements)
                {
                    if (root == null)
                    {
                        root = rootElement;
                    }

                    rootSelected = GetFirstNodeWithView(rootElement);
                    if (rootSelected != null)
                    {
                        break;
                    }
                }
            }

            // If no node anywhere has a view, the first root is used even though its
            // ApplicationViewId is empty.
            if (rootSelected != null)
            {
                // The current view ID is set before Activate is called on the node.
                ViewModel.ApplicationArea.CurrentViewId = rootSelected.ApplicationViewId;

                rootSelected.Activate();
            }
            else if (root != null)
            {
                ViewModel.ApplicationArea.CurrentViewId = root.ApplicationViewId;

                root.Activate();
            }

            // Set focus: If no node is available, a control in the application area gets the focus
            _advancedApplicationArea.NavigationArea.Focus();
        }

        /// <summary>
        /// A depth-first, pre-order search. It returns the element itself if its ApplicationViewId
        /// is non-empty, otherwise the first match among its children in order. It returns null for
        /// a null element or for a subtree without views.
        /// </summary>
        private NavigationElementViewModel GetFirstNodeWithView(NavigationElementViewModel navigationElement)
        {
            NavigationElementViewModel retVal = null;

            // Valid Navigation element required
            if (navigationElement != null)
            {
                // Is view available for navigation element
                if (!string.IsNullOrEmpty(navigationElement.ApplicationViewId))
                {
                    retVal = navigationElement;
                }
                else
                {
                    // Check child nodes
                    foreach (NavigationElementViewModel child in navigationElement.ChildItems)
                    {
                        retVal = GetFirstNodeWithView(child);
                        if (retVal != null)
                        {
                            break;
                        }
                    }
                }
            }
            return retVal;
        }
        #endregion Misc private code

        #region Private Methods
        /// <summary>
        /// Unregister DTM for callbacks.
        /// </summary>
        private void UnregisterDtm()
        {
            // Uses the same InvokeId and flag as the registration in RegisterDtm. It is skipped
            // when the DTM lacks IDTMBaseServices.
            IDTMBaseServices dtmServices = Dtm as IDTMBaseServices;
            if (dtmServices != null)
            {
                dtmServices.UnregisterActiveXControl(InvokeId, true);
            }
        }

        /// <summary>
        /// A standard button is pressed: call the corresponding command of the controller
        /// </summary>
        /// <param name="sender">Standard arguments: sender</param>
        /// <param name="e">Standard arguments: event arguments</param>
        private void HandleActionAreaStandardButtonActivated(object sender, StandardButtonActivatedEventArgs e)
        {
            // CreateDtmController always creates a MyDtmController, so the cast matches the object
            // assigned there.
            MyDtmController dtmController = (MyDtmController)_dtmController;
            // Only the three configured button IDs are handled. Any other ID falls to default and
            // does nothing.
            switch (e.Id)
            {
                case StandardActionButtonId.Apply:
                    dtmController.ApplyChanges();
                    break;
                case StandardActionButtonId.Cancel:
                    dtmController.CancelChanges();
                    break;
                case StandardActionButtonId.Ok:
                    dtmController.OnOk();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// OnlineHelpRequest event, that is raised by the view model when pressing the Online Help button (needed by the method).
        /// </summary>
        /// <param name="sender">Standard arguments: sender</param>
        /// <param name="e">Standard arguments: event arguments</param>
        private void HandleHelpRequest(object sender, OnlineHelpRequestedEventArgs e)
        {
            // Help is shown only when the DTM implements IOnlineHelp. Convert.ToUInt32 throws for
            // a negative or out-of-range context ID.
            IOnlineHelp onlineHelpService = Dtm as IOnlineHelp;
            if (onlineHelpService != null)
            {
                onlineHelpService.DisplayHelp(Convert.ToUInt32(e.HelpContextId));
            }
        }

        /// <summary>
        /// Handles change of the status area.
        /// </summary>
        /// <param name="sender">Standard arguments: sender</param>
        /// <param name="e">Standard arguments: event arguments</param>
        private void HandleStatusAreaPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Synchronizes the internal parameter state with the displayed one.
            if (e.PropertyName == "ParameterState")
            {
                // The tooltip text is updated first, and then the Ok and Apply enabled state is
                // brought in line with the new ParameterState.
                SetParameterStateTooltiptext();
                UpdateActionArea();
            }
        }

        /// <summary>
        /// Example: Changed enables Ok and Apply, while ChangedAndErrorsDetected, Unchanged or
        /// Offline disable both. Cancel is never touched here.
        /// </summary>
        private void UpdateActionArea()
        {
            foreach (ActionAreaStandardButtonViewModel standardbtn in ViewModel.ActionArea.StandardButtons)
            {
                if (standardbtn.ButtonId == StandardActionButtonId.Apply || standardbtn.ButtonId == StandardActionButtonId.Ok)
                {
                    // Reads the same status value on each loop pass, so Ok and Apply always end up
                    // with the same enabled state.
                    ParameterState buttonState = ViewModel.StatusArea.ParameterState;
                    if (buttonState == ParameterState.Changed)
                    {
                        standardbtn.Enabled = true;
                    }
                    else
                    {
                        standardbtn.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Set the tooltiptext corresponding to the parameter state: edit/changed/unchanged.
        /// </summary>
        private void SetParameterStateTooltiptext()
        {
            // Each known parameter state is mapped to a translated text. Any value without a case
            // clears the tooltip.
            switch (ViewModel.StatusArea.ParameterState)
            {
                case ParameterState.Offline:
                    ViewModel.StatusArea.ParameterStateText = _dtmController.TranslateText(28);
                    break;
                case ParameterState.ChangedAndErrorsDetected:
                    ViewModel.StatusArea.ParameterStateText = _dtmController.TranslateText(DefaultStrings.ICON_TOOLTIP_PARAMSTATE_INVALIDVALUE);
                    break;
                case ParameterState.Changed:
                    ViewModel.StatusArea.ParameterStateText = _dtmController.TranslateText(DefaultStrings.ICON_TOOLTIP_PARAMSTATE_VALIDMODIFIED);
                    break;
                case ParameterState.Unchanged:
                    ViewModel.StatusArea.ParameterStateText = _dtmController.TranslateText(38);
                    break;
                default:
                    ViewModel.StatusArea.ParameterStateText = string.Empty;
                    break;
            }
        }

        /// <summary>
        /// Manage the actions on controls trigered in the main user interface.
        /// </summary>
        /// <param name="sender">Standard arguments: sender</param>
        /// <param name="e">Standard arguments: event arguments</param>
        private void HandleViewModelActionControlClicked(object sender, ActionControlClickedEventArgs e)
        {
            // Uses an as-cast with a null check, so clicks that arrive after release has cleared
            // the controller are ignored.
            MyDtmController dtmController = _dtmController as MyDtmController;
            if (dtmController != null)
            {
                dtmController.OnActionControlClicked(e.ActionId, e.Tag);
            }
        }

        /// <summary>
        /// Handles the change of the view model.
        /// </summary>
        /// <param name="sender">Standard arguments: sender</param>
        /// <param name="e">Standard arguments: event arguments</param>
        private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // By INotifyPropertyChanged convention, a null or empty property name means all
            // properties changed, so all four areas are attached again.
            if (string.IsNullOrEmpty(e.PropertyName) || (e.PropertyName == "ApplicationArea"))
            {
                _advancedApplicationArea.ApplicationArea.AttachViewModelElement(ViewModel.ApplicationArea);
            }
            if (string.IsNullOrEmpty(e.PropertyName) || (e.PropertyName == "Navigation"))
            {
                _advancedApplicationArea.NavigationArea.AttachViewModelElement(ViewModel.Navigation);
            }
            if (string.IsNullOrEmpty(e.PropertyName) || (e.PropertyName == "ActionArea"))
            {
                _actionArea.AttachViewModelElement(ViewModel.ActionArea);
            }
            if (string.IsNullOrEmpty(e.PropertyName) || (e.PropertyName == "StatusArea"))
            {
                _statusArea.AttachViewModelElement(ViewModel.StatusArea);
            }
        }

        /// <summary>
        /// Handles the changing of the view model.
        /// </summary>
        /// <param name="sender">Standard arguments: sender</param>
        /// <param name="e">Standard arguments: event arguments</param>
        private void HandleViewModelPropertyChanging(object sender, ViewModelElementPropertyChangingEventArgs e)
        {
            // Mirrors HandleViewModelPropertyChanged. An empty name releases all four areas before
            // the view model replaces their elements.
            if (string.IsNullOrEmpty(e.PropertyName) || (e.PropertyName == "ApplicationArea"))
            {
                _advancedApplicationArea.ApplicationArea.ReleaseViewModelElement();
            }
            if (string.IsNullOrEmpty(e.PropertyName) || (e.PropertyName == "Navigation"))
            {
                _advancedApplicationArea.NavigationArea.ReleaseViewModelElement();
            }
            if (string.IsNullOrEmpty(e.PropertyName) || (e.PropertyName == "ActionArea"))
            {
                _actionArea.ReleaseViewModelElement();
            }
            if (string.IsNullOrEmpty(e.PropertyName) || (e.PropertyName == "StatusArea"))
            {
                _statusArea.ReleaseViewModelElement();
            }
        }

        private void HandleTabbedApplicationViewPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Asks the CET frame, reached through ICetDtmCore, for an ActiveX presenter for this
        /// control, passing the DTM's ID and this control. If the DTM lacks ICetDtmCore or the
        /// frame is null, it does nothing.
        /// </summary>
        private void RegisterActiveXtoUnity()
        {
            try
            {
                ICetDtmCore dtmObject = Dtm as ICetDtmCore;

                if (dtmObject != null)
                {
                    try
                    {
                        ICetFrame pFrame = dtmObject.GetCetFrame();

                        if (pFrame != null)
                        {
                            string cctId = dtmObject.GetDtmID();
                            string correctedActiveXProgId;
                            ICetFrameActiveXPresenter pUnityFrame;

                            pFrame.GetActiveXPresenter(cctId, "2", this, out correctedActiveXProgId, out pUnityFrame);

                        }
                    }
                    catch (System.Runtime.InteropServices.COMException e)
                    {
                        // Only COM errors are wrapped here. The outer catch logs this wrapper
                        // along with any other exception.
                        throw new Exception("Could't access ICetDtmCore.", e);
                    }
                }
            }
            catch (Exception ex)
            {
                // This logs through ViewModel, so the method depends on CreateViewModel having run
                // before it in OnInitialize.
                ViewModel.LogService.LogMessage(LogLevel.Error, "RegisterActiveXtoUnity", ex.ToString());
            }

        }

        #endregion Private Methods

        #region Private Fields

        /// <summary>
        /// Handling of the ActiveX event exchange.
        /// </summary>
        private CetDtmActiveXHandler _cetDtmActiveXHandler;

        /// <summary>
        /// Is provided data container being exclusively locked?
        /// </summary>
        private bool _dataSetLocked;

        /// <summary>
        /// Controller (in the meaning of MVC, here use as an adapter between DTM's model and the UI)
        /// </summary>
        private DtmController _dtmController;
        /// <summary>
        /// Created in OnInitialize after the controller, and disposed and cleared in
        /// OnPrepareToRelease.
        /// </summary>
        private UiManager _uiManager;

        #endregion Private Fields
     }
}
