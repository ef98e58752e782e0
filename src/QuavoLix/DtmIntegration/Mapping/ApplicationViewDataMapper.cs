using SydaRio.DtmManager.DtmUi.ViewModel;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;
using System.Collections.Generic;

namespace QuavoLix.DtmIntegration.Mapping
{
    /// <summary>
    /// Generic mapper between layout info object and view model. Takes a custom converter object as constructor parameter which
    /// handles the conversion of single parameters.
    /// </summary>
    /// <typeparam name="TLayoutInfo">The layout info object.</typeparam>
    /// <typeparam name="TViewModel">The target view model.</typeparam>
    abstract class ApplicationViewDataMapper<TLayoutInfo, TViewModel> : IApplicationViewDataMapper
        where TLayoutInfo : ViewLayoutInfo
        where TViewModel : ApplicationViewBaseViewModel
    {
        /// <summary>
        /// Initializes a new instance of the ApplicationViewDataMapper.
        /// </summary>
        /// <param name="viewModelMapper">The viewModelMapper used to map Application Area Control Collection.</param>
        protected ApplicationViewDataMapper(ViewModelMapper viewModelMapper)
        {
            ViewModelMapper = viewModelMapper;
        }

        /// <summary>
        /// Gets the view model mapper
        /// </summary>
        protected ViewModelMapper ViewModelMapper { get; private set; }

        /// <summary>
        /// Creates the view model object.
        /// </summary>
        /// <param name="layoutInfo">The layout info object.</param>
        /// <returns>The view model object.</returns>
        public abstract TViewModel CreateViewModel(TLayoutInfo layoutInfo, ApplicationAreaInfo applicationAreaInfo);

        /// <summary>
        /// Creates the view model object.
        /// </summary>
        /// <param name="layoutInfo">The layout info object.</param>
        /// <returns>The view model object.</returns>
        ApplicationViewBaseViewModel IApplicationViewDataMapper.CreateViewModel(ViewLayoutInfo layoutInfo, ApplicationAreaInfo applicationAreaInfo)
        {
            // The cast throws InvalidCastException if the lookup hands this mapper a layout of a
            // different type.
            return CreateViewModel((TLayoutInfo)layoutInfo, applicationAreaInfo);
        }

        /// <summary>
        /// Maps the FDT controls.
        /// </summary>
        /// <param name="applicationViewViewModel">The view model.</param>
        /// <param name="viewLayoutInfo">The view layout info object.</param>
        /// <param name="applicationAreaInfo">Application Area Configuration.</param>
        protected void MapFdtControls(ApplicationViewViewModel applicationViewViewModel, GenericViewInfo viewLayoutInfo, ApplicationAreaInfo applicationAreaInfo)
        {
            // SetControls always receives a list, which is empty when the view has no FDT
            // controls.
            List<ControlViewModel> controls = new List<ControlViewModel>();

            if (null != viewLayoutInfo.FdtControls)
            {
                ControlViewModel viewModel;

                foreach (FdtControlInfo fdtControlInfo in viewLayoutInfo.FdtControls)
                {
                    viewModel = MapFdtControl(fdtControlInfo);

                    // Controls with no registered mapper are skipped silently instead of failing
                    // the whole view.
                    if(null != viewModel)
                    {
                        ParameterControlViewModel parameterViewModel = viewModel as ParameterControlViewModel;
                        if (parameterViewModel != null)
                        {
                            // The icon-tooltip setting of the application area applies only to
                            // parameter controls.
                            parameterViewModel.EnableIconTooltip = applicationAreaInfo.EnableIconTooltip;
                        }
                        controls.Add(viewModel);
                    }           
                }
            }

            applicationViewViewModel.SetControls(controls);
        }

        /// <summary>
        /// Maps a single FDT control to its view model.
        /// </summary>
        /// <param name="fdtControlInfo">The layout info of the control.</param>
        /// <returns>The converted view model.</returns>
        protected ControlViewModel MapFdtControl(FdtControlInfo fdtControlInfo)
        {
            ControlViewModel viewModel = null;
            
            // Mappers are looked up by the exact runtime type of the control info.
            IViewModelControlMapper mapper = ViewModelMapper.ControlMappers.GetByLayoutType(fdtControlInfo.GetType());

            if (null != mapper)
            {
                viewModel = mapper.CreateViewModel(fdtControlInfo);
            }

            return viewModel;
        }
    }
}
