namespace TORBEVEX.VariableEditor.DataModel
{
    /// <summary>
    /// The four variable pages of a slave device, numbered 0 to 3 as the window sends them (pageId): input
    /// (byte/word) variables, input bits, output variables, output bits. The other names are the callers'
    /// spellings of the same pages (A100 to A400 in page order). The name a page is written with in XML is the
    /// first one (Input, InputBit, Output, OutputBit); ToString of a value may give any of its names.
    /// </summary>
    public enum VariablePageType
    {
        Input = 0,
        InputBit = 1,
        Output = 2,
        OutputBit = 3,

        InputByte = Input,
        InputVariable = Input,
        Input8Bit = Input,
        VariablePageTypeA100 = Input,

        BitInput = InputBit,
        InputBitVariable = InputBit,
        Input16Bit = InputBit,
        VariablePageTypeA200 = InputBit,

        OutputByte = Output,
        OutputVariable = Output,
        Output8Bit = Output,
        VariablePageTypeA300 = Output,

        BitOutput = OutputBit,
        OutputBitVariable = OutputBit,
        Output16Bit = OutputBit,
        VariablePageTypeA400 = OutputBit
    }
}
