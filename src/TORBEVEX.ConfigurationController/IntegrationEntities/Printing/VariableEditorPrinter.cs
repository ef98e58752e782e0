namespace TORBEVEX.ConfigurationController.IntegrationEntities.Printing
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Xml.Linq;
    using TORBEVEX.UtilityLib;
    using TORBEVEX.VariableEditor.DataModel;

    internal class VariableEditorPrinter
    {
        private const string VariableEditorNlsPrefix =
            @"VARIABLE_EDITOR_TABBAR_TITLE_";

        private readonly DocumentationBuilder _builder;

        public VariableEditorPrinter(DocumentationBuilder builder)
        {
            _builder = builder;
        }

        /// <summary>
        /// A missing controlType attribute counts as not a variable editor rather than an error.
        /// </summary>
        public static bool IsVariablesEditorPages(XElement controlData)
        {
            if ((controlData.Attribute("controlType") != null) &&
                controlData.Attribute("controlType").Value == "VariableEditor")
            {
                return true;
            }

            return false;
        }

        public void PrintVariableEditor(XElement controlDataContainer, XElement parent)
        {
            // "dataSource" is a wrapper of the actual control data, extract it
            IEnumerable<VariablePageInfo> variablePageInfos = ExtractVariablePageInfos(controlDataContainer);

            string variableEditorPageTitleResourceId;   // NLS resource id
            string variableEditorPageTitle;             // NLS resource string
            foreach (VariablePageInfo pageInfo in variablePageInfos)
            {
                // create nls resource id
                variableEditorPageTitleResourceId = VariableEditorNlsPrefix +
                    VariablePageInfo.PageNames[(int)pageInfo.PageType];

                // create page title by using variable type e.g. Inputs, Outputs or Memory
                variableEditorPageTitle = LanguageProxy.LanguageSupport.GetNlsString(variableEditorPageTitleResourceId);

                // Each page opens its own variables section, which must be closed with
                // EndDocumentVariables before the next page starts.
                _builder.BeginDocumentVariables(variableEditorPageTitle);

                // print out variables.
                AddVariables(pageInfo.Variables);

                _builder.EndDocumentVariables(parent);
            }
        }

        /// <summary>
        /// Extract variable information included in the control data.
        /// </summary>
        /// <param name="controlDataContainer">control data container</param>
        /// <returns>enumeration of variable page info.</returns>
        private static IEnumerable<VariablePageInfo> ExtractVariablePageInfos(XElement controlDataContainer)
        {
            XElement actualControlData = ExtractActualControlData(controlDataContainer);
            // The unwrapped root element must deserialize as a list of VariablePageInfo; any other
            // shape fails here.
            return (List<VariablePageInfo>)FxmXmlSerializer.Deserialize(typeof(List<VariablePageInfo>), actualControlData.ToString());
        }

        /// <summary>
        /// Though a control data is set by FDT Object, the real data is included as XML string in the data source.
        /// </summary>
        /// <param name="controlData">tag which include actual data</param>
        /// <returns>unwrapped data</returns>
        private static XElement ExtractActualControlData(XElement controlData)
        {
            // Throws if the dataSource attribute is missing or holds text that is not well-formed
            // XML.
            string dataSource = controlData.Attribute("dataSource").Value;
            var doc = XDocument.Parse(dataSource);
            XElement actualData = doc.Root;
            return actualData;
        }

        private void AddVariables(IEnumerable<VariableInfo> variableInfos)
        {
            foreach (VariableInfo variableInfo in variableInfos)
            {
                _builder.AddDocumentVariable(variableInfo.Name, CreateVariableDescription(variableInfo), variableInfo.Comment);
            }
        }

        /// <summary>
        /// Create a variable description to be printed
        /// </summary>
        /// <param name="variableInfo">VariableInfo object</param>
        /// <returns>Variable description</returns>
        private string CreateVariableDescription(VariableInfo variableInfo)
        {
            string variableDescription = variableInfo.Type.ToString();
            // The invariant culture keeps the printed numbers the same whatever the user's locale.
            string arrayCount = variableInfo.ArrayCount.ToString(CultureInfo.InvariantCulture);
            string offset = variableInfo.Offset.ToString(CultureInfo.InvariantCulture);
            // An array count of zero means a scalar, so no brackets are added.
            if (arrayCount != @"0")
            {
                variableDescription += "[" + arrayCount + "]";
            }

            // For example, type Int with array count 4 and offset 12 gives "Int[4]@12"; with array
            // count 0 it gives "Int@12".
            variableDescription += "@";
            variableDescription += offset;

            return variableDescription;
        }
    }
}
