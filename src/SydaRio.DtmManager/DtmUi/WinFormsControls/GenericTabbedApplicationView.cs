/*
 * Turns each inner view model of ApplicationViews into a tab page holding the view UiManager
 * creates for it, and keeps the selected tab and ActiveViewId in step in both directions. A change
 * to ApplicationViews, or to all properties, rebuilds the pages; a change to ActiveViewId only
 * reselects; a tab the user picks writes its ApplicationViewId back. The _updating flag keeps the
 * selection changes made while pages are added from writing to the view model.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// Shows one tab per inner view; the selected tab and ActiveViewId follow each other.
    /// </summary>
    public class GenericTabbedApplicationView : ApplicationView, IDtmUiArea<GenericTabbedApplicationViewViewModel>
    {
        private readonly TabControl _tabControl = new TabControl { Dock = DockStyle.Fill };
        private bool _updating;

        public GenericTabbedApplicationView()
        {
            Controls.Add(_tabControl);
            _tabControl.SelectedIndexChanged += HandleSelectedIndexChanged;
        }

        public GenericTabbedApplicationViewViewModel ViewModelElement { get; private set; }

        public void AttachViewModelElement(GenericTabbedApplicationViewViewModel viewModelElement)
        {
            if (viewModelElement == null)
            {
                throw new ArgumentNullException(nameof(viewModelElement));
            }

            ReleaseViewModelElement();
            ViewModelElement = viewModelElement;
            ViewModelElement.PropertyChanged += HandleViewModelPropertyChanged;
            BuildTabs();
        }

        public void ReleaseViewModelElement()
        {
            if (ViewModelElement != null)
            {
                ViewModelElement.PropertyChanged -= HandleViewModelPropertyChanged;
                Utility.DisposeChildControls(_tabControl);
                ViewModelElement = null;
            }
        }

        private void BuildTabs()
        {
            _updating = true;
            foreach (ApplicationViewBaseViewModel innerView in ViewModelElement.ApplicationViews)
            {
                // Tag keeps the inner view model, which SelectActiveTab and
                // HandleSelectedIndexChanged read back.
                TabPage page = new TabPage(innerView.Label ?? string.Empty) { Tag = innerView };
                Control view = UiManager?.CreateApplicationView(innerView);
                // A page is still added when no view is created, so every inner view has a tab.
                if (view != null)
                {
                    view.Dock = DockStyle.Fill;
                    page.Controls.Add(view);
                }

                _tabControl.TabPages.Add(page);
            }

            SelectActiveTab();
            _updating = false;
        }

        private void SelectActiveTab()
        {
            foreach (TabPage page in _tabControl.TabPages)
            {
                // No match leaves the selection as it is; if several pages match, the last one
                // wins.
                if (((ApplicationViewBaseViewModel)page.Tag).ApplicationViewId == ViewModelElement.ActiveViewId)
                {
                    _tabControl.SelectedTab = page;
                }
            }
        }

        private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == "ApplicationViews")
            {
                Utility.DisposeChildControls(_tabControl);
                BuildTabs();
            }
            else if (e.PropertyName == "ActiveViewId")
            {
                // Not guarded by _updating, so this selection change also runs
                // HandleSelectedIndexChanged, which stores the same id again.
                SelectActiveTab();
            }
        }

        private void HandleSelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedTab is null once all pages are gone, which this pattern skips.
            if (!_updating && ViewModelElement != null && _tabControl.SelectedTab?.Tag is ApplicationViewBaseViewModel view)
            {
                ViewModelElement.ActiveViewId = view.ApplicationViewId;
            }
        }
    }
}
