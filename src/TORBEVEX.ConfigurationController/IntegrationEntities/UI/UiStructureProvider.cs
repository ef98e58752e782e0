/*
 * Builds the UI layout description string by combining a fixed structure with one derived from the
 * topology. One LayoutDescriptionBuilder is filled in sequence: first the navigation area is
 * opened and filled, then the application area. Within each area, the static provider's entries
 * are written before the dynamic provider's.
 */
using TORBEVEX.ConfigurationController.IntegrationEntities.UI.Structure;
using TORBEVEX.ConfigurationModel.ParameterModel.TopologyModel;
using TORBEVEX.UtilityLib;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.UI
{
    internal class UiStructureProvider
    {
        private readonly DynamicUiStructureProvider _dynamicStructureProvider;
        private readonly StaticUiStructureProvider _staticStructureProvider = new StaticUiStructureProvider();

        public UiStructureProvider(ITopology topology)
        {
            _dynamicStructureProvider = new DynamicUiStructureProvider(topology);
        }

        public string GetLayoutDescription()
        {
            var layoutDescriptionBuilder = new LayoutDescriptionBuilder();

            // The builder is written in sequence, so swapping these two calls would change the
            // order of the areas in the output.
            CreateNavigationArea( ref layoutDescriptionBuilder );
            CreateApplicationArea( ref layoutDescriptionBuilder );

            return layoutDescriptionBuilder.ToString();
        }

        private void CreateApplicationArea( ref LayoutDescriptionBuilder descriptionBuilder )
        {
            descriptionBuilder.BeginApplicationArea();

            _staticStructureProvider.AddApplicationArea( ref descriptionBuilder );
            _dynamicStructureProvider.AddApplicationArea( ref descriptionBuilder );
        }

        private void CreateNavigationArea( ref LayoutDescriptionBuilder descriptionBuilder )
        {
            descriptionBuilder.BeginNavigationArea( false );
            
            _staticStructureProvider.AddNavigationArea( ref descriptionBuilder );
            _dynamicStructureProvider.AddNavigationArea( ref descriptionBuilder );
        }
    }
}
