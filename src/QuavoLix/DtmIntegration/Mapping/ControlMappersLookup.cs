using System;
using System.Collections.Generic;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace QuavoLix.DtmIntegration.Mapping
{
    /// <summary>
    ///      Maps control objects to view model elements by looking up based on types.
    /// </summary>
    internal class ControlMappersLookup
    {
        readonly Dictionary<Type, IViewModelControlMapper> _indexedByLayoutModelType = new Dictionary<Type, IViewModelControlMapper>();
        readonly Dictionary<Type, IViewModelControlMapper> _indexedByViewModelType = new Dictionary<Type, IViewModelControlMapper>();

        /// <summary>
        ///     Add a control mapper to the collection
        /// </summary>
        public void AddControlMapper<TLayoutInfo, TControlInfo, TViewModel>(ViewModelControlMapper<TLayoutInfo, TControlInfo, TViewModel> controlMapper)
            where TLayoutInfo : FdtControlInfo
            where TControlInfo : ControlDataInfo
            where TViewModel : ControlViewModel
        {
            // Dictionary.Add throws on a duplicate key, so each layout type and each view model
            // type may be registered only once; a failure on the second Add leaves the first entry
            // in place.
            _indexedByLayoutModelType.Add(typeof(TLayoutInfo), controlMapper);
            _indexedByViewModelType.Add(typeof(TViewModel), controlMapper);
        }

        /// <summary>
        ///     Gets the appropriate <see cref="IViewModelControlMapper"/> by looking up the layout type in its internal collection.
        /// </summary>
        /// <param name="layoutType">
        ///     The type of the <see cref="FdtControlInfo"/> that the <see cref="IViewModelControlMapper"/> maps.
        /// </param>
        /// <returns>
        ///     The resulting <see cref="IViewModelControlMapper"/>.
        /// </returns>
        public IViewModelControlMapper GetByLayoutType(Type layoutType)
        {
            // An unregistered type yields null rather than an exception, so callers must check the
            // result.
            if (_indexedByLayoutModelType.ContainsKey(layoutType))
            {
                return _indexedByLayoutModelType[layoutType];
            }
            return null;
        }

        /// <summary>
        ///     Gets the appropriate <see cref="IViewModelControlMapper"/> by looking up the view model type in its internal collection.
        /// </summary>
        /// <param name="viewModelType">
        ///     The type of the <see cref="ControlViewModel"/> that the <see cref="IViewModelControlMapper"/> maps.
        /// </param>
        /// <returns>
        ///     The resulting <see cref="IViewModelControlMapper"/>.
        /// </returns>
        public IViewModelControlMapper GetByViewModelType(Type viewModelType)
        {
            // Lookup is by exact type; a derived view model type does not match its base type's
            // mapper.
            if (_indexedByViewModelType.ContainsKey(viewModelType))
            {
                return _indexedByViewModelType[viewModelType];
            }
            return null;
        }
    }
}
