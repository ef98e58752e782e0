/*
 * Holds one node of a parameter tree: its own parameters, its child groups, and lookups that
 * search every depth below it. A model keeps two trees. In the working tree the groups carry the
 * model; in the committed tree they carry null. Twin links each group to its counterpart in the
 * other tree. Commit copies a working group onto its twin, creating the twin on first use. Undo
 * copies a committed group back onto the same working objects. IsDirty compares the two trees
 * through these twin links. Group lookups check direct children before descending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.ParameterAccess;
using SydaRio.DtmManager.Parameter.TORBEVEXParameters;
using SydaRio.DtmManager.Parameter.Types;

namespace SydaRio.DtmManager.Parameter.Groups
{
    /// <summary>
    /// A group of a model: its parameters, its child groups, and access to both. A model has two trees of these,
    /// the working copy and the committed copy; each group and parameter is linked to its twin in the other tree.
    /// </summary>
    public class ParameterGroupCore : IParameterGroup, IParameterAccess, IGroupAccess
    {
        /// <summary>
        /// Keyed by short class name, so "IntOfflineParameter" resolves here; any name outside
        /// these eight types is rejected.
        /// </summary>
        private static readonly Dictionary<string, Type> ParameterTypes = new[]
        {
            typeof(IntOfflineParameter), typeof(UIntOfflineParameter), typeof(BoolOfflineParameter), typeof(StringOfflineParameter),
            typeof(EnumerationOfflineParameter), typeof(CetControlOfflineParameter), typeof(AuthedAddressOfflineParameter),
            typeof(ConfigVariableOfflineParameter)
        }.ToDictionary(type => type.Name);

        // Null on the committed side: parameters added there run no rules and are never dirty.
        private readonly ParameterModel _model;
        /// <summary>
        /// Not readonly because Commit and Undo replace a twin's lists wholesale.
        /// </summary>
        private List<ParameterCore> _parameters = new List<ParameterCore>();
        private List<ParameterGroupCore> _groups = new List<ParameterGroupCore>();

        internal ParameterGroupCore(ParameterModel model, string id, ResourceToken label)
        {
            _model = model;
            Id = id;
            Label = label;
        }

        public string Id { get; }

        public ResourceToken Label { get; set; }

        public IParameterAccess ParameterAccess => this;

        public IGroupAccess GroupAccess => this;

        public IEnumerable<string> ParameterIds => _parameters.Select(parameter => parameter.Id).ToList();

        public IEnumerable<IParameter> AllParameters => CollectParameters();

        /// <summary>
        /// A working group is dirty when it has no twin yet, when its members differ in order or
        /// identity from the working twins of the committed members, or when any member is dirty.
        /// For example, one parameter added after a commit makes the lists differ in length, so
        /// SequenceEqual fails.
        /// </summary>
        public bool IsDirty => _model != null
            && (Twin == null
                || !_parameters.SequenceEqual(Twin._parameters.Select(committed => committed.Twin))
                || !_groups.SequenceEqual(Twin._groups.Select(committed => committed.Twin))
                || _parameters.Any(parameter => parameter.IsDirty)
                || _groups.Any(group => group.IsDirty));

        internal ParameterGroupCore Twin { get; set; }

        public void AddParameter(IParameter parameter)
        {
            AddParameter(parameter, false);
        }

        public void AddParameter(IParameter parameter, bool replaceExisting)
        {
            // Only ParameterCore instances can be added; any other IParameter makes this cast
            // throw.
            var core = (ParameterCore)parameter;
            var index = _parameters.FindIndex(existing => existing.Id == core.Id);
            if (index >= 0 && !replaceExisting)
            {
                // A duplicate id without replacement changes nothing, and the new parameter is not
                // attached.
                return;
            }

            if (_model != null)
            {
                // Only working-side groups attach the parameter to the model; committed groups
                // leave it detached.
                core.AttachTo(_model);
            }

            if (index >= 0)
            {
                // A replacement keeps the old parameter's position.
                _parameters[index] = core;
            }
            else
            {
                _parameters.Add(core);
            }
        }

        public IParameter AddParameter(string id, string parameterTypeName)
        {
            if (!ParameterTypes.TryGetValue(parameterTypeName, out var type))
            {
                throw new ArgumentException($"Unknown parameter type '{parameterTypeName}'.", nameof(parameterTypeName));
            }

            // The type is constructed with the id as its only argument, and the result replaces
            // any parameter with the same id.
            var parameter = (ParameterCore)Activator.CreateInstance(type, id);
            AddParameter(parameter, true);
            return parameter;
        }

        public void RemoveParameter(string id)
        {
            // Also removes it from every group below, since one parameter may sit in several
            // groups.
            _parameters.RemoveAll(parameter => parameter.Id == id);
            _groups.ForEach(group => group.RemoveParameter(id));
        }

        public IParameter GetParameter(string id)
        {
            // An id match anywhere in the tree wins; aliases are checked only when no id matches.
            return EnumerateParameters().FirstOrDefault(parameter => parameter.Id == id)
                ?? EnumerateParameters().FirstOrDefault(parameter => parameter.Alias != null && parameter.Alias == id);
        }

        public IParameterGroup GetGroup(string id)
        {
            return FindGroup(id);
        }

        public IEnumerable<IParameterGroup> GetGroups()
        {
            return _groups.ToList();
        }

        public IEnumerable<IParameterGroup> GetGroups(GetGroupOptions options)
        {
            // Each child is followed by its whole subtree: children A (holding A1) and B give A,
            // A1, B.
            return options == GetGroupOptions.Recursive
                ? _groups.SelectMany(group => new[] { group }.Concat(group.GetGroups(GetGroupOptions.Recursive))).ToList()
                : GetGroups();
        }

        public IParameterGroup CreateGroup(string parentGroupId, string groupId)
        {
            // Passing this group's own Id adds the new group directly here; the new group gets a
            // null label.
            var parent = parentGroupId == Id ? this : FindGroup(parentGroupId);
            if (parent == null)
            {
                throw new ArgumentException($"No group '{parentGroupId}' in group '{Id}'.", nameof(parentGroupId));
            }

            return parent.AddGroup(groupId, null);
        }

        public void RemoveGroup(string id)
        {
            // Only direct children are removed when any match; the search goes deeper only when
            // none matched at this level.
            if (_groups.RemoveAll(group => group.Id == id) == 0)
            {
                _groups.ForEach(group => group.RemoveGroup(id));
            }
        }

        internal ParameterGroupCore AddGroup(string id, ResourceToken label)
        {
            // The child inherits this group's model, so it lands on the same side, working or
            // committed.
            var group = new ParameterGroupCore(_model, id, label);
            _groups.Add(group);
            return group;
        }

        internal List<ParameterCore> CollectParameters()
        {
            // Distinct keeps the first occurrence of a parameter that appears in several groups.
            return EnumerateParameters().Distinct().ToList();
        }

        /// <summary>Makes the committed twin of this working group equal to it, creating the twin the first time.</summary>
        internal ParameterGroupCore Commit()
        {
            if (Twin == null)
            {
                // The twin gets no model and links back, so both sides can reach each other.
                Twin = new ParameterGroupCore(null, Id, Label) { Twin = this };
            }

            Twin.Label = Label;
            // The lists are rebuilt, so members removed from the working group also leave the
            // committed one.
            Twin._parameters = _parameters.Select(parameter => parameter.Commit()).ToList();
            Twin._groups = _groups.Select(group => group.Commit()).ToList();
            return Twin;
        }

        /// <summary>Makes the working twin of this committed group equal to it again: same members, same values.</summary>
        internal ParameterGroupCore Undo()
        {
            Twin.Label = Label;
            // Only committed parameters that have a working twin are restored, and the rebuilt
            // list drops any parameter added since the commit.
            Twin._parameters = _parameters.Where(parameter => parameter.Twin != null).Select(parameter => parameter.Restore()).ToList();
            Twin._groups = _groups.Select(group => group.Undo()).ToList();
            return Twin;
        }

        /// <summary>The group's own parameters, then those of its child groups, depth first; a parameter in several groups comes again.</summary>
        private IEnumerable<ParameterCore> EnumerateParameters()
        {
            // Lazy, so every call walks the tree again.
            return _parameters.Concat(_groups.SelectMany(group => group.EnumerateParameters()));
        }

        private ParameterGroupCore FindGroup(string id)
        {
            // Checks direct children first, then returns the first match found while walking each
            // subtree in order.
            return _groups.FirstOrDefault(group => group.Id == id)
                ?? _groups.Select(group => group.FindGroup(id)).FirstOrDefault(found => found != null);
        }
    }
}
