namespace SydaRio.DtmManager.Parameter.Groups
{
    /// <summary>
    /// Which groups <see cref="IGroupAccess.GetGroups(GetGroupOptions)"/> returns.
    /// </summary>
    public enum GetGroupOptions
    {
        /// <summary>The direct child groups.</summary>
        All,

        /// <summary>The child groups and, depth first, all groups nested in them.</summary>
        Recursive
    }
}
