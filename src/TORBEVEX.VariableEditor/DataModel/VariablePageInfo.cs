using System.Collections.Generic;

namespace TORBEVEX.VariableEditor.DataModel
{
    /// <summary>
    /// One variable page of a slave device as exchanged with the window and the CAN import.
    /// </summary>
    public class VariablePageInfo
    {
        /// <summary>The pages' upper-case names by page type (NLS keys, new variables' names); ToString of the aliased enum is not stable.</summary>
        internal static readonly string[] PageNames = { "INPUT", "INPUTBIT", "OUTPUT", "OUTPUTBIT" };

        public VariablePageType PageType { get; set; }

        /// <summary>The size of the device's IO data the page covers, in bytes.</summary>
        public uint TotalSize { get; set; }

        /// <summary>The root of the names the editor gives new variables of the page.</summary>
        public string DefaultRootName { get; set; }

        public List<VariableInfo> Variables { get; set; } = new List<VariableInfo>();

        /// <summary>True for the pages of single bits (InputBit, OutputBit).</summary>
        internal static bool IsBitPage(VariablePageType pageType)
        {
            return pageType == VariablePageType.InputBit || pageType == VariablePageType.OutputBit;
        }
    }
}
