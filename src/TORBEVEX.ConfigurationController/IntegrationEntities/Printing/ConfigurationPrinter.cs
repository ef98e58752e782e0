/*
 * Builds a printable documentation XML of the configuration by walking the UI layout that the UI
 * connector describes. GetDocumentationXml parses the layout, keeps the first and last root nodes
 * as the application and navigation areas, and walks the navigation tree. Each entry opens a
 * section, prints its page controls, recurses into the tabs of a matching tabbed container and
 * into nested Entry elements, then closes the section in its parent. The builder and both area
 * elements are fields that GetDocumentationXml resets on each call, so every other method relies
 * on it having run first.
 */
using System.Xml.Linq;
using System.Xml.XPath;
using TORBEVEX.ConfigurationController.IntegrationEntities.UI;
using System.Linq;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.Printing
{
    public class ConfigurationPrinter
    {
        #region Fields

        private readonly UiConnectorProxy _uiConnectorProxy;
        /// <summary>
        /// Set by GetDocumentationXml from the root's first node; the tabbed-container lookups
        /// start their XPath queries from it.
        /// </summary>
        private XElement _applicationAreaXmlElement;
        private XElement _navigationAreaXmlElement;
        private DocumentationBuilder _builder;

        #endregion // Fields


        #region Constructors

        public ConfigurationPrinter(UiConnectorProxy uiConnectorProxy)
        {
            _uiConnectorProxy = uiConnectorProxy;
        }

        #endregion // Constructors


        #region Methods

        public string GetDocumentationXml(string configFilePath, string dtmTag)
        {
            // A new builder is created per call, so output from earlier calls is not mixed into
            // this document.
            _builder = new DocumentationBuilder(configFilePath,
                LanguageProxy.LanguageSupport.GetNlsString("PRINTING_CONFIGURATION_TITLE"), dtmTag);

            XElement parent = _builder.BeginDocument(LanguageProxy.LanguageSupport.GetNlsString("PRINTING_PARAMETERS_TITLE"));

            string layoutDescription = _uiConnectorProxy.GetLayoutDescription();
            XDocument layoutDescriptionXml = XDocument.Parse(layoutDescription);
            // When the root has a single child node, FirstNode and LastNode are the same and both
            // areas point at one element; a node that is not an element yields null through the as
            // cast.
            _applicationAreaXmlElement = layoutDescriptionXml.Root.FirstNode as XElement;
            _navigationAreaXmlElement = layoutDescriptionXml.Root.LastNode as XElement;

            TraverseNavigationArea(_navigationAreaXmlElement, parent);

            // Closes the document only after the traversal, because every top-level section was
            // nested under parent.
            _builder.EndDocument(parent);

            return _builder.ToString();
        }

        /// <summary>
        /// Move through navigationArea layoutDescriptionXml.
        /// </summary>
        /// <param name="navigationAreaXElement">Navigation area of Search result each entry in view layoutDescriptionXml.</param>
        private void TraverseNavigationArea(XElement navigationAreaXElement, XElement parent)
        {
            // Takes every child element regardless of its name, whereas nested levels below accept
            // only Entry elements.
            var levelEntries = navigationAreaXElement.Elements();
            string assignedApplicationViewId;
            foreach (XElement levelEntry in levelEntries)
            {
                string label = GetLabelAndAssignedView(levelEntry, out assignedApplicationViewId);
                CreateDocumentationForSingleView(label, assignedApplicationViewId, levelEntry, parent);
            }
        }

        private void CreateDocumentationForSingleView(string sectionName, string assignedApplicationViewId, XElement levelEntry, XElement parent)
        {
            XElement sectionElement = _builder.BeginDocumentVariables(sectionName);

            string uiPageData = _uiConnectorProxy.GetViewData(assignedApplicationViewId); //empty views (e.g. Diagnose in IO_Mapping) are not found
            bool emptyView = string.IsNullOrEmpty(uiPageData);
            // A tabbed container's own page is left to HandleTabs.
            bool tabContainerEntry = IsTabContainer(assignedApplicationViewId);

            if (!emptyView && !tabContainerEntry)
            {
                PrintSingleUiPage(uiPageData, sectionElement);
            }

            HandleApplicationAreaSubnodes(assignedApplicationViewId, sectionElement);
            HandleNavigationAreaSubnodes(levelEntry, sectionElement);

            // Nested entry and tab sections are added while this section is open, and it is closed
            // into the caller's parent only after them, so the output nests like the navigation
            // tree.
            _builder.EndDocumentVariables(parent);
        }

        private bool IsTabContainer(string assignedApplicationViewId)
        {
            return GetTabContainer(assignedApplicationViewId) != null;
        }

        private XElement GetTabContainer(string assignedApplicationViewId)
        {
            // The leading // searches the whole layout document that contains the application
            // area, and XPathSelectElement returns the first match or null.
            string xpath = "//TabbedContainer[@viewId='" + assignedApplicationViewId + "']";
            XElement tabContainer = _applicationAreaXmlElement.XPathSelectElement(xpath);
            return tabContainer;
        }

        private void HandleNavigationAreaSubnodes(XElement levelEntry, XElement sectionElement)
        {
            // Only Entry children count here; each recursion goes one level deeper, so sections
            // nest as deep as the navigation tree.
            foreach (XElement entry in levelEntry.Elements("Entry"))
            {
                string assignedApplicationViewId;
                string label = GetLabelAndAssignedView(entry, out assignedApplicationViewId);

                CreateDocumentationForSingleView(label, assignedApplicationViewId, entry, sectionElement);
            }
        }

        private void HandleApplicationAreaSubnodes(string assignedApplicationViewId, XElement sectionElement)
        {
            // Looks for Entry elements anywhere in the layout document whose viewId attribute
            // equals this view id; tabs are expanded only when none exist.
            string xpath = "//Entry[@viewId='" + assignedApplicationViewId + "']";
            var navigationAreaEntries = _navigationAreaXmlElement.XPathSelectElements(xpath);
            bool hasNavigationAreaEntries = navigationAreaEntries.Any();

            if (!hasNavigationAreaEntries)
            {
                XElement tabContainer = GetTabContainer(assignedApplicationViewId);
                if (tabContainer != null)
                {
                    HandleTabs(assignedApplicationViewId, sectionElement, tabContainer);
                }
            }
        }

        private void HandleTabs(string assignedParentApplicationViewId, XElement sectionElement, XElement tabEntries)
        {
            // Each GenericView child is one tab, and a tab whose view is itself a tabbed container
            // recurses through CreateDocumentationForSingleView.
            foreach (XElement tabEntry in tabEntries.Elements("GenericView"))
            {
                // Both label and viewId are required, because a missing attribute makes .Value
                // throw NullReferenceException.
                string label = tabEntry.Attribute("label").Value;
                string assignedTabApplicationViewId = tabEntry.Attribute("viewId").Value;

                // A tab that shows the parent's own view gets no section of its own (its view is the
                // tab container again); its page data, which the parent skipped as a tab container's,
                // is printed into the parent section.
                bool alreadyContainedInNavigationArea = assignedTabApplicationViewId == assignedParentApplicationViewId;
                if (!alreadyContainedInNavigationArea)
                {
                    CreateDocumentationForSingleView(label, assignedTabApplicationViewId, tabEntry, sectionElement);
                }
                else
                {
                    string uiPageData = _uiConnectorProxy.GetViewData(assignedTabApplicationViewId);
                    if (!string.IsNullOrEmpty(uiPageData))
                    {
                        PrintSingleUiPage(uiPageData, sectionElement);
                    }
                }
            }
        }

        /// <summary>
        /// Prints the controls of a single view.
        /// </summary>
        /// <param name="viewData">View data of the page.</param>
        private void PrintSingleUiPage(string viewData, XElement parentElement)
        {
            XDocument viewXml = XDocument.Parse(viewData);

            foreach (XElement controlData in viewXml.Root.Elements("ControlData"))
            {
                // The checks run in order, so a control recognized as a variable editor page is
                // never tested as an access control list.
                bool isVariablesEditorPage = VariableEditorPrinter.IsVariablesEditorPages(controlData);

                if (isVariablesEditorPage)
                {
                    // A fresh printer is made per control, and all of them write through the
                    // shared builder into parentElement.
                    var variablesPrinter = new VariableEditorPrinter(_builder);
                    variablesPrinter.PrintVariableEditor(controlData, parentElement);
                }
                else if (AccessControlListPrinter.IsAccessControlList(controlData))
                {
                    var accessControlListPrinter = new AccessControlListPrinter(_builder);
                    accessControlListPrinter.PrintAccessControlList(controlData, parentElement);
                }
                else
                {
                    // Controls that carry a dataSource attribute and are neither editor pages nor
                    // access lists are skipped; only the rest print as label/value pairs.
                    bool isVariable = controlData.Attribute("dataSource") == null;
                    if (isVariable)
                    {
                        PrintParameter(controlData);
                    }
                }
            }
        }

        private void PrintParameter(XElement controlData)
        {
            string parameterName = controlData.Attribute("label").Value;
            // printValue supplies the value written next to the label, and like label it must be
            // present or this throws.
            string parameterValue = controlData.Attribute("printValue").Value;
            _builder.AddDocumentVariable(parameterName, parameterValue);
        }

        /// <summary>
        /// Used for navigation entries, which name their view in assignedApplicationViewId rather
        /// than in the viewId attribute that tabs use.
        /// </summary>
        private static string GetLabelAndAssignedView(XElement entry, out string assignedApplicationViewId)
        {
            string label = entry.Attribute("label").Value;
            assignedApplicationViewId = entry.Attribute("assignedApplicationViewId").Value;

            return label;
        }

        #endregion // Methods
    }
}
