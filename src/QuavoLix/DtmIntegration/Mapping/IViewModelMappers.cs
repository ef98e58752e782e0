/*
 * Declares two non-generic mapper contracts. One builds an application view model from a layout
 * and an area description; the other builds a control view model and maps control data onto it.
 * Both work only through base types.
 */
using QuavoLix.Controls.SeAccessControlList;
using QuavoLix.Controls.SeBitEnumerated;
using QuavoLix.Controls.SeComboBox;
using QuavoLix.Controls.SeDeviceList;
using QuavoLix.Controls.SeNumericUpDown;
using QuavoLix.Controls.SeText;
using QuavoLix.Controls.SeVariableEditor;
using SydaRio.DtmManager.DtmUi.ViewModel;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;

namespace QuavoLix.DtmIntegration.Mapping
{
    #region Application View Mappers

    internal interface IApplicationViewDataMapper
    {
        ApplicationViewBaseViewModel CreateViewModel(ViewLayoutInfo layoutInfo,
                                                     ApplicationAreaInfo applicationAreaInfo);
    }

    #endregion

    #region View Model Control Mappers

    internal interface IViewModelControlMapper
    {
        void MapControlData(ControlDataInfo controlDataInfo, ControlViewModel controlViewModel);
        /// <summary>
        /// Returns the base ControlViewModel type, so a caller must cast to reach members of a
        /// specific control.
        /// </summary>
        ControlViewModel CreateViewModel(FdtControlInfo fdtControlInfo);
    }
    #endregion
}
