using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// The navigation tree.
    /// </summary>
    public class NavigationViewModel : ViewModelElement
    {
        private ReadOnlyCollection<NavigationElementViewModel> _rootElements = new List<NavigationElementViewModel>().AsReadOnly();

        public event EventHandler<NavigationElementActivatedEventArgs> NavigationElementActivated;

        /// <summary>
        /// The top-level elements; empty, never null.
        /// </summary>
        public ReadOnlyCollection<NavigationElementViewModel> RootElements => _rootElements;

        /// <summary>
        /// Replaces the top-level elements; null clears them.
        /// </summary>
        public void SetRootElements(NavigationElementViewModel[] rootElements)
        {
            _rootElements = Adopt(rootElements);
            InvokePropertyChanged(nameof(RootElements));
        }

        /// <summary>
        /// With the root's AutoNavigate, makes the element's view current; then raises NavigationElementActivated.
        /// </summary>
        internal void OnElementActivated(NavigationElementViewModel element)
        {
            DtmUiViewModel root = FindAncestor<DtmUiViewModel>();
            if (root != null && root.AutoNavigate && root.ApplicationArea != null && !string.IsNullOrEmpty(element.ApplicationViewId))
            {
                root.ApplicationArea.CurrentViewId = element.ApplicationViewId;
            }

            NavigationElementActivated?.Invoke(this, new NavigationElementActivatedEventArgs(element));
        }
    }
}
