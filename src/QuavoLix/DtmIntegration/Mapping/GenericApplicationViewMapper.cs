/*
 * Turns a generic view layout description into its view model. It copies the view settings and
 * then maps the view's controls through the base class, using the mapper passed to the
 * constructor.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;


namespace QuavoLix.DtmIntegration.Mapping
{
    internal class GenericApplicationViewMapper : ApplicationViewDataMapper<GenericViewInfo, GenericApplicationViewViewModel>
    {
        public GenericApplicationViewMapper(ViewModelMapper viewModelMapper) : base(viewModelMapper)
        {
        }

        public override GenericApplicationViewViewModel CreateViewModel(GenericViewInfo layoutInfo,
                                                                        ApplicationAreaInfo applicationAreaInfo)
        {
            // Enum.Parse here is case-sensitive, so the LayoutManager text must match a member
            // name exactly; an unknown name throws ArgumentException and null throws
            // ArgumentNullException, both before any control is mapped.
            var genericViewViewModel = new GenericApplicationViewViewModel
            {
                ApplicationViewId = layoutInfo.ViewId,
                AutoSizeLabels = layoutInfo.AutoSizeLabelWidths,
                HelpContextId = layoutInfo.HelpContextId,
                Label = layoutInfo.Label,
                LayoutManager = (LayoutManager) (System.Enum.Parse(typeof (LayoutManager), layoutInfo.LayoutManager)),
                VerticalDivider = layoutInfo.VerticalDivider
            };
			
            // Controls are mapped only after the view model is fully set up, and are added to it.
            MapFdtControls(genericViewViewModel, layoutInfo, applicationAreaInfo);

            return genericViewViewModel;
        }

    }
}
