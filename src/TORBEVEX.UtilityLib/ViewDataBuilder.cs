using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.TORBEVEXParameters;
using SydaRio.DtmManager.Parameter.Types;
using TORBEVEX.Interop.Interfaces;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;

namespace TORBEVEX.UtilityLib
{
    /// <summary>
    /// Builds the view-data XML of the configuration window: one ControlData per parameter (or data-source control),
    /// with the texts translated through the language support.
    /// </summary>
    public class ViewDataBuilder
    {
        private const string NumericRange = "numericRange";
        private readonly ILanguageSupport _languageSupport;

        public ViewDataBuilder(ILanguageSupport languageSupport)
        {
            _languageSupport = languageSupport;
        }

        /// <summary>The view data of one parameter (the parameter description); none for a null parameter.</summary>
        public string GetViewData(IParameter parameter, bool enabled)
        {
            return GetViewData(new[] { parameter }, enabled);
        }

        public string GetViewData(IEnumerable<IParameter> parameters, bool enabled)
        {
            return FxmXmlSerializer.Serialize(CreateViewData(parameters, enabled));
        }

        /// <summary>The view data of a list control whose data travels as XML in dataSource.</summary>
        public string GetViewData(string tag, string dataSource, bool modified, bool enabled)
        {
            return GetViewData(tag, dataSource, modified, enabled, null, null);
        }

        public string GetViewData(string tag, string dataSource, bool modified, bool enabled, string controlType, string semanticError)
        {
            var viewData = new ViewDataInfo();
            viewData.ControlData.Add(CreateControlData(tag, dataSource, modified, enabled, controlType, semanticError));
            return FxmXmlSerializer.Serialize(viewData);
        }

        /// <summary>The control data of the parameters in their order; null parameters are left out.</summary>
        public ViewDataInfo CreateViewData(IEnumerable<IParameter> parameters, bool enabled)
        {
            var viewData = new ViewDataInfo();
            viewData.ControlData.AddRange(parameters.Where(parameter => parameter != null).Select(parameter => GetControlDataInfo(parameter, enabled)));
            return viewData;
        }

        /// <summary>
        /// The control data of one parameter. The tag is the parameter's alias when it has one (a task group's
        /// parameter appears under its plain name), else its id. The value is the invariant text that
        /// ParameterProvider.SetValue reads back; an enumeration's value and choice tags are the entry values.
        /// </summary>
        public ControlDataInfo GetControlDataInfo(IParameter parameter, bool enabled)
        {
            var core = parameter as ParameterCore;
            var value = parameter.GetProperty<string>((ushort)ParameterPropertyId.Value);
            var controlData = new ControlDataInfo
            {
                Tag = core?.Alias ?? parameter.Id,
                Value = value,
                PrintValue = value,
                Enabled = enabled && (core == null || core.IsEditable) && !(parameter is CetControlOfflineParameter cet && cet.LockedForChange),
                EnabledSpecified = true,
                Modified = parameter.IsDirty,
                ModifiedSpecified = true
            };

            if (core != null)
            {
                controlData.Label = Translate(core.Label);
                controlData.Unit = Translate(core.Unit);
                controlData.Visible = core.Visible;
                controlData.VisibleSpecified = true;

                // An empty error clears the one the window shows.
                controlData.SemanticError = core.IsValid ? string.Empty : Translate(core.ValidationError) ?? string.Empty;
            }

            switch (parameter)
            {
                case IntOfflineParameter intParameter:
                    controlData.Validator = new ValidatorInfo
                    {
                        Type = NumericRange,
                        Min = ((int)intParameter.MinimumValue).ToString(CultureInfo.InvariantCulture),
                        Max = ((int)intParameter.MaximumValue).ToString(CultureInfo.InvariantCulture)
                    };
                    break;
                case StringOfflineParameter stringParameter when stringParameter.MaximumLength != int.MaxValue:
                    controlData.StringLength = stringParameter.MaximumLength;
                    controlData.StringLengthSpecified = true;
                    break;
                case EnumerationOfflineParameter enumeration:
                    controlData.ChoiceCollection = new ChoiceCollectionInfo();
                    controlData.ChoiceCollection.Choices.AddRange(enumeration.Entries.Select(entry => new ChoiceInfo
                    {
                        Tag = entry.Value.ToString(CultureInfo.InvariantCulture),
                        Caption = Translate(entry.Caption)
                    }));
                    controlData.PrintValue = Translate(enumeration.SelectedEntry?.Caption) ?? value;
                    break;
            }

            return controlData;
        }

        /// <summary>The control data of a list control; a null semanticError or controlType is left out.</summary>
        public ControlDataInfo CreateControlData(string tag, string dataSource, bool modified, bool enabled, string controlType, string semanticError)
        {
            return new ControlDataInfo
            {
                Tag = tag,
                DataSource = dataSource,
                Modified = modified,
                ModifiedSpecified = true,
                Enabled = enabled,
                EnabledSpecified = true,
                ControlType = controlType,
                SemanticError = semanticError
            };
        }

        private string Translate(ResourceToken token)
        {
            if (token == null)
            {
                return null;
            }

            return token.IsConstant ? token.ConstantValue : _languageSupport.GetNlsString(token.Token);
        }
    }
}
