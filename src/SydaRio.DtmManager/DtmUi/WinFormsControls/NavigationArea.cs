/*
 * Mirrors the navigation view model as a fully expanded tree whose nodes are tagged with their
 * element and indexed in _nodes. Selecting a node calls the element's Activate; a
 * NavigationElementActivated event selects the matching node, with _selecting keeping that
 * selection from activating again. RootElements or whole-model changes rebuild the tree, a
 * ChildItems change on any element rebuilds it too, and a Label change renames just one node.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// The navigation tree: selecting a node activates its element; an activated element gets its node selected.
    /// </summary>
    public class NavigationArea : TreeView, IDtmUiArea<NavigationViewModel>
    {
        /// <summary>
        /// Besides finding an element's node, the keys are the elements whose PropertyChanged this
        /// control has subscribed to, so ClearTree can unsubscribe them.
        /// </summary>
        private readonly Dictionary<NavigationElementViewModel, TreeNode> _nodes = new Dictionary<NavigationElementViewModel, TreeNode>();
        private bool _selecting;

        public NavigationArea()
        {
            // Keeps the selected node highlighted when the tree loses focus, so the active element
            // stays visible.
            HideSelection = false;
        }

        public NavigationViewModel ViewModelElement { get; private set; }

        public void AttachViewModelElement(NavigationViewModel viewModelElement)
        {
            if (viewModelElement == null)
            {
                throw new ArgumentNullException(nameof(viewModelElement));
            }

            ReleaseViewModelElement();
            ViewModelElement = viewModelElement;
            ViewModelElement.PropertyChanged += HandleNavigationPropertyChanged;
            ViewModelElement.NavigationElementActivated += HandleNavigationElementActivated;
            BuildTree();
        }

        public void ReleaseViewModelElement()
        {
            if (ViewModelElement != null)
            {
                ViewModelElement.PropertyChanged -= HandleNavigationPropertyChanged;
                ViewModelElement.NavigationElementActivated -= HandleNavigationElementActivated;
                ClearTree();
                ViewModelElement = null;
            }
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            // If Activate leads back to NavigationElementActivated, the node is already selected
            // and that handler does nothing.
            if (!_selecting && e.Node?.Tag is NavigationElementViewModel element)
            {
                element.Activate();
            }
        }

        private void BuildTree()
        {
            // Clearing first removes the handlers added by the previous build before AddNodes adds
            // them again.
            ClearTree();
            BeginUpdate();
            AddNodes(Nodes, ViewModelElement.RootElements);
            ExpandAll();
            EndUpdate();
        }

        private void AddNodes(TreeNodeCollection nodes, IEnumerable<NavigationElementViewModel> elements)
        {
            foreach (NavigationElementViewModel element in elements)
            {
                TreeNode node = new TreeNode(element.Label ?? string.Empty) { Tag = element };
                _nodes[element] = node;
                element.PropertyChanged += HandleElementPropertyChanged;
                nodes.Add(node);
                // Children are added depth first under their parent's node, to any depth.
                AddNodes(node.Nodes, element.ChildItems);
            }
        }

        private void ClearTree()
        {
            foreach (NavigationElementViewModel element in _nodes.Keys)
            {
                element.PropertyChanged -= HandleElementPropertyChanged;
            }

            _nodes.Clear();
            // Any selection change raised while the nodes are removed is kept from activating an
            // element.
            _selecting = true;
            Nodes.Clear();
            _selecting = false;
        }

        private void HandleNavigationPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == "RootElements")
            {
                BuildTree();
            }
        }

        private void HandleElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NavigationElementViewModel element = (NavigationElementViewModel)sender;
            if (e.PropertyName == "ChildItems")
            {
                BuildTree();
            }
            else if ((string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == "Label") && _nodes.TryGetValue(element, out TreeNode node))
            {
                node.Text = element.Label ?? string.Empty;
            }
        }

        private void HandleNavigationElementActivated(object sender, NavigationElementActivatedEventArgs e)
        {
            // Unknown elements, or a node already selected, leave the tree unchanged.
            if (_nodes.TryGetValue(e.Element, out TreeNode node) && SelectedNode != node)
            {
                _selecting = true;
                SelectedNode = node;
                _selecting = false;
            }
        }
    }
}
