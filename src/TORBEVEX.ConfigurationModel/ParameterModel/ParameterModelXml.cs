using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Groups;
using SydaRio.DtmManager.Parameter.Rules;
using SydaRio.DtmManager.Parameter.Types;

namespace TORBEVEX.ConfigurationModel.ParameterModel
{
    /// <summary>
    /// The plain XML of a parameter model: its committed parameters (type and every public settable property) and
    /// its group tree. Loading puts such XML into the working copy with no rule running: groups and parameters the
    /// model lacks are created, child groups and group members the XML lacks are removed, then the model commits.
    /// </summary>
    internal static class ParameterModelXml
    {
        // State of the moment (set by rules), not data of the set.
        private static readonly string[] TransientProperties = { nameof(ParameterCore.IsValid), nameof(ParameterCore.ValidationError) };

        /// <summary>The model's committed state, or null when the model was never committed.</summary>
        public static XElement Save(SydaRio.DtmManager.Parameter.ParameterModel model, string elementName)
        {
            var root = (IParameterGroup)model.GroupAccess;
            if (!root.ParameterIds.Any() && !root.GroupAccess.GetGroups().Any())
            {
                return null;
            }

            return new XElement(
                elementName,
                new XElement("Parameters", model.ParameterAccess.AllParameters.Select(SaveParameter)),
                SaveGroup(root));
        }

        public static void Load(SydaRio.DtmManager.Parameter.ParameterModel model, XElement element)
        {
            if (element == null)
            {
                return;
            }

            var savedParameters = element.Element("Parameters").Elements("Parameter").ToDictionary(parameter => (string)parameter.Attribute("id"));
            var parameters = model.GetWorkingCopy().ParameterAccess.AllParameters.ToDictionary(parameter => parameter.Id);
            var rules = model.EnabledRules;
            model.EnableRules(EnableRulesFlags.Disable);
            try
            {
                LoadGroup(model.GetWorkingCopy(), element.Element("Group"), savedParameters, parameters, new HashSet<string>());
            }
            finally
            {
                model.EnableRules(rules);
            }

            model.CommitChanges();
        }

        private static XElement SaveGroup(IParameterGroup group)
        {
            return new XElement(
                "Group",
                new XAttribute("id", group.Id),
                SaveToken("Label", group.Label),
                group.ParameterIds.Select(id => new XElement("ParameterRef", new XAttribute("id", id))),
                group.GroupAccess.GetGroups().Select(SaveGroup));
        }

        private static void LoadGroup(IParameterGroup group, XElement element, Dictionary<string, XElement> savedParameters, Dictionary<string, IParameter> parameters, HashSet<string> loaded)
        {
            group.Label = LoadToken(element.Element("Label"));
            var ids = element.Elements("ParameterRef").Select(reference => (string)reference.Attribute("id")).ToList();
            group.ParameterIds.Except(ids).ToList().ForEach(group.RemoveParameter);
            foreach (var id in ids)
            {
                if (parameters.TryGetValue(id, out var parameter))
                {
                    group.AddParameter(parameter, false);
                }
                else
                {
                    parameter = group.ParameterAccess.AddParameter(id, (string)savedParameters[id].Attribute("type"));
                    parameters.Add(id, parameter);
                }

                if (loaded.Add(id))
                {
                    LoadProperties(parameter, savedParameters[id]);
                }
            }

            var groupElements = element.Elements("Group").ToList();
            var groupIds = groupElements.Select(groupElement => (string)groupElement.Attribute("id")).ToList();
            group.GroupAccess.GetGroups().Where(child => !groupIds.Contains(child.Id)).ToList().ForEach(child => group.GroupAccess.RemoveGroup(child.Id));
            foreach (var groupElement in groupElements)
            {
                var id = (string)groupElement.Attribute("id");
                var child = group.GroupAccess.GetGroups().FirstOrDefault(existing => existing.Id == id) ?? group.GroupAccess.CreateGroup(group.Id, id);
                LoadGroup(child, groupElement, savedParameters, parameters, loaded);
            }
        }

        private static XElement SaveParameter(IParameter parameter)
        {
            return new XElement(
                "Parameter",
                new XAttribute("id", parameter.Id),
                new XAttribute("type", parameter.GetType().Name),
                PersistedProperties(parameter).Select(property => SaveValue(property.Name, property.GetValue(parameter))));
        }

        private static void LoadProperties(IParameter parameter, XElement element)
        {
            var properties = PersistedProperties(parameter).ToList();
            foreach (var value in element.Elements("Property"))
            {
                var property = properties.FirstOrDefault(candidate => candidate.Name == (string)value.Attribute("name"));
                property?.SetValue(parameter, LoadValue(property.PropertyType, value));
            }
        }

        private static IEnumerable<PropertyInfo> PersistedProperties(IParameter parameter)
        {
            return parameter.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(property => property.CanRead && property.GetSetMethod() != null && property.GetIndexParameters().Length == 0
                    && !TransientProperties.Contains(property.Name));
        }

        private static XElement SaveValue(string name, object value)
        {
            switch (value)
            {
                case null:
                    return null;
                case ResourceToken token:
                    return SaveToken("Property", token, new XAttribute("name", name));
                case ValueLimit limit:
                    return Property(name, limit.Limit?.ToString(CultureInfo.InvariantCulture) ?? string.Empty);
                case List<EnumerationEntry> entries:
                    return new XElement(
                        "Property",
                        new XAttribute("name", name),
                        entries.Select(entry => SaveToken("Entry", entry.Caption, new XAttribute("value", entry.Value), entry.Tag == null ? null : new XAttribute("tag", entry.Tag))));
                case Enum enumValue:
                    return Property(name, Convert.ToInt64(enumValue, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
                case IConvertible convertible:
                    return Property(name, convertible.ToString(CultureInfo.InvariantCulture));
                default:
                    return null;
            }
        }

        private static object LoadValue(Type type, XElement element)
        {
            var text = (string)element.Attribute("value");
            if (type == typeof(ResourceToken))
            {
                return LoadToken(element);
            }

            if (type == typeof(ValueLimit))
            {
                return (ValueLimit)(string.IsNullOrEmpty(text) ? (int?)null : int.Parse(text, CultureInfo.InvariantCulture));
            }

            if (type == typeof(List<EnumerationEntry>))
            {
                return element.Elements("Entry")
                    .Select(entry => new EnumerationEntry((int)entry.Attribute("value"), LoadToken(entry)) { Tag = (string)entry.Attribute("tag") })
                    .ToList();
            }

            return type.IsEnum
                ? Enum.ToObject(type, long.Parse(text, CultureInfo.InvariantCulture))
                : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        private static XElement Property(string name, string value)
        {
            return new XElement("Property", new XAttribute("name", name), new XAttribute("value", value));
        }

        /// <summary>A token as attributes: "constant" for a constant text, else "module" and "token".</summary>
        private static XElement SaveToken(string elementName, ResourceToken token, params object[] content)
        {
            var element = new XElement(elementName, content);
            if (token != null)
            {
                element.Add(token.IsConstant
                    ? new[] { new XAttribute("constant", token.ConstantValue) }
                    : new[] { new XAttribute("module", token.Module ?? string.Empty), new XAttribute("token", token.Token ?? string.Empty) });
            }

            return element;
        }

        private static ResourceToken LoadToken(XElement element)
        {
            var constant = (string)element?.Attribute("constant");
            var token = (string)element?.Attribute("token");
            return constant != null ? new ResourceToken(constant) : token != null ? new ResourceToken((string)element.Attribute("module"), token) : null;
        }
    }
}
