using SydaRio.DtmManager.DtmUi.ViewModel;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;
using System;
using System.Collections.Generic;

namespace QuavoLix.DtmIntegration.Mapping
{
    /// <summary>
    /// ViewLayoutInfo object to ViewModel mapper lookup by layout type.
    /// </summary>
    class ApplicationViewMappersLookup
    {
        private readonly Dictionary<Type, IApplicationViewDataMapper> _mappers;

        /// <summary>
        /// Initializes a new instance of ApplicationViewMappersLookup.
        /// </summary>
        public ApplicationViewMappersLookup()
        {
            _mappers = new Dictionary<Type, IApplicationViewDataMapper>();
        }

        /// <summary>
        /// Adds application view mapper.
        /// </summary>
        /// <typeparam name="TLayoutInfo">The layout info.</typeparam>
        /// <typeparam name="TViewModel">The view model to map data to.</typeparam>
        /// <param name="mapper">The mapper to use.</param>
        public void AddApplicationViewMapper<TLayoutInfo, TViewModel>(ApplicationViewDataMapper<TLayoutInfo, TViewModel> mapper)
            where TLayoutInfo : ViewLayoutInfo
            where TViewModel : ApplicationViewBaseViewModel
        {
            // Dictionary.Add throws if a mapper for the same layout type is already registered, so
            // each layout type can have only one mapper.
            _mappers.Add(typeof(TLayoutInfo), mapper);
        }

        /// <summary>
        /// Finds the mapper by the layout type.
        /// </summary>
        /// <param name="layoutType">Type of the layout.</param>
        /// <returns>The mapper object.</returns>
        public IApplicationViewDataMapper GetByLayoutType(Type layoutType)
        {
            // The lookup uses the exact runtime type, so a derived layout type does not match its
            // base type's mapper. An unknown type returns null.
            if (_mappers.ContainsKey(layoutType))
            {
                return _mappers[layoutType];
            }

            return null;
        }
    }
}
