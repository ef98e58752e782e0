namespace TORBEVEX.UtilityLib
{
    /// <summary>
    /// How a generic view places its controls: by their x/y location or row by row. Written to the layout XML by name.
    /// </summary>
    public enum LayoutManager
    {
        Absolute,
        Relative
    }
}
