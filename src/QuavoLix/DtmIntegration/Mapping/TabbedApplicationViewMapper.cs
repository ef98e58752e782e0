/*
 * Builds a tabbed application view model whose tabs are sub-views created by other mappers. For
 * each child layout in TabbedViews, the shared ViewModelMapper registry picks a mapper by the
 * child's runtime type. The resulting view models are handed to the tabbed view in layout order.
 */
using System.Collections.Generic;
using SydaRio.DtmManager.DtmUi.ViewModel;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;

namespace QuavoLix.DtmIntegration.Mapping
{
    /// <seealso cref="QuavoLix.DtmIntegration.Mapping.ApplicationViewDataMapper{TORBEVEX.UtilityLib.XmlEntities.FdtControls.TabbedViewInfo, SydaRio.DtmManager.DtmUi.ViewModel.GenericTabbedApplicationViewViewModel}" />
    internal class TabbedApplicationViewMapper : ApplicationViewDataMapper<TabbedViewInfo, GenericTabbedApplicationViewViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TabbedApplicationViewMapper"/> class.
        /// </summary>
        /// <param name="viewModelMapper">The view model mapper.</param>
        public TabbedApplicationViewMapper(ViewModelMapper viewModelMapper) : base(viewModelMapper)
        {

        }

        /// <summary>
        /// Creates the view model.
        /// </summary>
        /// <param name="layoutInfo">The layout information.</param>
        /// <param name="applicationAreaInfo">The application area information.</param>
        /// <returns></returns>
        public override GenericTabbedApplicationViewViewModel CreateViewModel(TabbedViewInfo layoutInfo, ApplicationAreaInfo applicationAreaInfo)
        {
            var applicationView = new GenericTabbedApplicationViewViewModel {ApplicationViewId = layoutInfo.ViewId};

            var applicationViews = new List<ApplicationViewBaseViewModel>();

            foreach (var view in layoutInfo.TabbedViews)
            {
                // Children can be of different layout types, so a mapper is looked up separately
                // for each one.
                var applicationViewDataMapper = ViewModelMapper.ApplicationViewMappers.GetByLayoutType(view.GetType());

                // Children with no registered mapper are skipped silently, so the tab list can be
                // shorter than TabbedViews.
                if (applicationViewDataMapper != null)
                {
                    // Every sub-view receives the same applicationAreaInfo that was passed in
                    // here.
                    var uiSubView = applicationViewDataMapper.CreateViewModel(view, applicationAreaInfo);
                    applicationViews.Add(uiSubView);
                }
            }

            // The collected list is set once after the loop and may be empty.
            applicationView.SetApplicationViews(applicationViews);
            return applicationView;
        }
    }
}
