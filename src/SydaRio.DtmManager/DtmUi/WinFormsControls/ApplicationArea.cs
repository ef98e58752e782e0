/*
 * Shows one WinForms control for the current view of an application-area view model, creating each
 * view's control on first need through the UiManager found for this control and caching it by view
 * model. Changing the current view only toggles visibility among cached controls. A change to the
 * view list, or to all properties, disposes the cache so controls are rebuilt; releasing
 * unsubscribes and disposes every cached view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// Shows the current view of the application area; each view is built once, when it first becomes current.
    /// </summary>
    public class ApplicationArea : UserControl, IDtmUiArea<ApplicationAreaViewModel>
    {
        /// <summary>
        /// Cache of created view controls keyed by view model; its controls are children of this
        /// area and are disposed in DisposeViews.
        /// </summary>
        private readonly Dictionary<ApplicationViewBaseViewModel, Control> _views = new Dictionary<ApplicationViewBaseViewModel, Control>();

        public ApplicationAreaViewModel ViewModelElement { get; private set; }

        public void AttachViewModelElement(ApplicationAreaViewModel viewModelElement)
        {
            if (viewModelElement == null)
            {
                throw new ArgumentNullException(nameof(viewModelElement));
            }

            // Releasing first unsubscribes from any earlier model and disposes its views.
            ReleaseViewModelElement();
            ViewModelElement = viewModelElement;
            ViewModelElement.PropertyChanged += HandleViewModelPropertyChanged;
            ShowCurrentView();
        }

        public void ReleaseViewModelElement()
        {
            if (ViewModelElement != null)
            {
                ViewModelElement.PropertyChanged -= HandleViewModelPropertyChanged;
                DisposeViews();
                ViewModelElement = null;
            }
        }

        private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A new list of views can leave view models in the cache that no longer exist, so all
            // cached controls are disposed before the current one is shown.
            if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == "ApplicationViews")
            {
                DisposeViews();
                ShowCurrentView();
            }
            else if (e.PropertyName == "CurrentViewId")
            {
                ShowCurrentView();
            }
        }

        private void ShowCurrentView()
        {
            ApplicationViewBaseViewModel current = ViewModelElement.FindCurrentView();
            // A current view already in the cache is reused; when there is no current view, the
            // loop below hides every cached control.
            if (current != null && !_views.ContainsKey(current))
            {
                // When no UiManager is found or it returns no control, nothing is cached, so a
                // later call tries again.
                Control view = UiManager.FindFor(this)?.CreateApplicationView(current);
                if (view != null)
                {
                    view.Dock = DockStyle.Fill;
                    // Added hidden; the loop below makes just the current view visible, including
                    // one created here.
                    view.Visible = false;
                    Controls.Add(view);
                    _views[current] = view;
                }
            }

            foreach (KeyValuePair<ApplicationViewBaseViewModel, Control> pair in _views)
            {
                pair.Value.Visible = pair.Key == current;
            }
        }

        private void DisposeViews()
        {
            foreach (Control view in _views.Values)
            {
                view.Dispose();
            }

            _views.Clear();
        }
    }
}
