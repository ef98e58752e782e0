using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// Builds the WinForms controls and views of a host control from its registered templates, chosen by the
    /// view model's type (or its nearest registered base type). The areas inside the host find it through their parents.
    /// </summary>
    public class UiManager : IDisposable
    {
        private static readonly Dictionary<Control, UiManager> Managers = new Dictionary<Control, UiManager>();

        private readonly Control _host;
        private readonly ILogService _logService;
        private readonly Dictionary<Type, Func<ControlViewModel, ApplicationView, Control>> _controlTemplates =
            new Dictionary<Type, Func<ControlViewModel, ApplicationView, Control>>();
        private readonly Dictionary<Type, Func<ApplicationViewBaseViewModel, Control>> _viewTemplates =
            new Dictionary<Type, Func<ApplicationViewBaseViewModel, Control>>();

        public UiManager(Control host, OnlineHelpProvider helpProvider, ILogService logService, string assemblyDirectory)
        {
            _host = host;
            _logService = logService;
            HelpProvider = helpProvider;
            AssemblyDirectory = assemblyDirectory;
            Managers[host] = this;
        }

        internal OnlineHelpProvider HelpProvider { get; }

        /// <summary>
        /// Directory relative image paths are resolved against.
        /// </summary>
        internal string AssemblyDirectory { get; }

        /// <summary>
        /// Renders view models of type TVm with controls of type TCtrl (replacing an earlier registration).
        /// </summary>
        public void RegisterControlTemplate<TVm, TCtrl>(WinFormsControlTemplate<TVm, TCtrl> template)
            where TVm : ControlViewModel
            where TCtrl : Control, IDtmUiArea<TVm>, new()
        {
            _controlTemplates[typeof(TVm)] = (viewModel, view) => template.CreateControl((TVm)viewModel, view);
        }

        /// <summary>
        /// Renders application views of type TVm with views of type TView (replacing an earlier registration).
        /// </summary>
        public void RegisterApplicationViewTemplate<TVm, TView>(WinFormsApplicationViewTemplate<TVm, TView> template)
            where TVm : ApplicationViewBaseViewModel
            where TView : ApplicationView, IDtmUiArea<TVm>, new()
        {
            _viewTemplates[typeof(TVm)] = viewModel => template.CreateView((TVm)viewModel, this);
        }

        public void Dispose()
        {
            Managers.Remove(_host);

            _controlTemplates.Clear();
            _viewTemplates.Clear();
        }

        /// <summary>
        /// The manager of the nearest host among the control and its parents, or null.
        /// </summary>
        internal static UiManager FindFor(Control control)
        {
            for (Control current = control; current != null; current = current.Parent)
            {
                if (Managers.TryGetValue(current, out UiManager manager))
                {
                    return manager;
                }
            }

            return null;
        }

        /// <summary>
        /// Asks the help provider of the control's host for help (F1, Help button); false when there is none.
        /// </summary>
        internal static bool RequestHelp(Control control)
        {
            OnlineHelpProvider helpProvider = FindFor(control)?.HelpProvider;
            helpProvider?.RequestHelp();
            return helpProvider != null;
        }

        /// <summary>
        /// The attached control for the view model, or null (logged) when no template fits.
        /// </summary>
        internal Control CreateControl(ControlViewModel viewModel, ApplicationView view)
        {
            return FindTemplate(_controlTemplates, viewModel)?.Invoke(viewModel, view);
        }

        /// <summary>
        /// The attached view for the view model, or null (logged) when no template fits.
        /// </summary>
        internal Control CreateApplicationView(ApplicationViewBaseViewModel viewModel)
        {
            return FindTemplate(_viewTemplates, viewModel)?.Invoke(viewModel);
        }

        private T FindTemplate<T>(Dictionary<Type, T> templates, object viewModel) where T : class
        {
            for (Type type = viewModel.GetType(); type != null; type = type.BaseType)
            {
                if (templates.TryGetValue(type, out T template))
                {
                    return template;
                }
            }

            _logService?.LogMessage(LogLevel.Warn, "UiManager", "No template is registered for " + viewModel.GetType().FullName + ".");
            return null;
        }
    }
}
