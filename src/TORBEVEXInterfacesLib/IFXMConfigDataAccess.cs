namespace TORBEVEXInterfacesLib
{
    /// <summary>
    /// The configuration data access the DTM object offers its window; the DTM object forwards each call to the
    /// configuration controller's UiConnectorProxy. XML formats are those of the layout and view-data entities.
    /// </summary>
    public interface IFXMConfigDataAccess
    {
        /// <summary>Commits the pending changes.</summary>
        void Apply();

        /// <summary>Drops the pending changes; <paramref name="canClose"/> tells whether the window may close.</summary>
        void Discard(ref bool canClose);

        /// <summary>Ends the window's session, committing the pending changes when <paramref name="canApply"/> is true.</summary>
        void Close(bool canApply);

        /// <summary>The window's layout XML.</summary>
        string GetLayoutDescription();

        /// <summary>The view-data XML of view <paramref name="viewId"/>.</summary>
        string GetViewData(string viewId);

        /// <summary>The view-data XML of one parameter of a view.</summary>
        string GetParameterDescription(string viewId, string parameterId);

        void SetEngineeringValue(string viewId, string parameterId, string value);

        /// <summary>Adds the entries of <paramref name="parameterXml"/> (a serialized address list) to a view's list.</summary>
        void AddEngineeringParameter(string viewId, string parameterXml);

        /// <summary>Removes the entries of <paramref name="parameterXml"/> (a serialized address list) from a view's list.</summary>
        void DeleteEngineeringParameter(string viewId, string parameterXml);

        /// <summary>Runs action <paramref name="actionId"/> of control <paramref name="parameterId"/> (its tag) in a view.</summary>
        void TriggerAction(string viewId, string parameterId, int actionId);

        /// <summary>The variables XML of one page (page type) of a slave device's variable editor.</summary>
        string GetVariablesInfoByPage(string slaveDeviceId, int pageId);

        /// <summary>Adds the variables of <paramref name="variableInfoXml"/> (a serialized variable page) to a slave device.</summary>
        void AddVariables(string slaveDeviceId, string variableInfoXml);

        void EditVariables(string slaveDeviceId, string variableInfoXml);

        void DeleteVariables(string slaveDeviceId, string variableInfoXml);

        /// <summary>Renames the default root of a slave device's variables, as given in <paramref name="variableInfoXml"/>.</summary>
        void EditDefaultRootName(string slaveDeviceId, string variableInfoXml);
    }
}
