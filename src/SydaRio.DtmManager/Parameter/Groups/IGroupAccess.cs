using System.Collections.Generic;

namespace SydaRio.DtmManager.Parameter.Groups
{
    /// <summary>
    /// Finds, creates and removes the groups below a group.
    /// </summary>
    public interface IGroupAccess
    {
        /// <summary>The group with this id at any depth below, or null.</summary>
        IParameterGroup GetGroup(string id);

        /// <summary>The direct child groups.</summary>
        IEnumerable<IParameterGroup> GetGroups();

        IEnumerable<IParameterGroup> GetGroups(GetGroupOptions options);

        /// <summary>Creates a group under the group <paramref name="parentGroupId"/> (this group or one at any depth below).</summary>
        IParameterGroup CreateGroup(string parentGroupId, string groupId);

        /// <summary>Removes the group with this id at any depth below.</summary>
        void RemoveGroup(string id);
    }
}
