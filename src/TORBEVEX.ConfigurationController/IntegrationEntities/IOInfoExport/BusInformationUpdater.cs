using TORBEVEX.Interop.Interfaces;
using System.Collections.Generic;
using System.Linq;
using TORBEVEX.CipDatatypes;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.IOInfoExport
{
    /// <summary>
    /// Mirrors the given connections and assembly members into the shared bus information store.
    /// Initialize must be called first.
    /// </summary>
    public class BusInformationUpdater
    {
        IEipBusInformation _eipBusInformation;

        /// <summary>
        /// Initializes instance with a handle to shared bus information structure.
        /// </summary>
        /// <param name="eipBusInformation"></param>
        public void Initialize(IEipBusInformation eipBusInformation)
        {
            _eipBusInformation = eipBusInformation;
        }

        /// <summary>
        /// Updates provided bus entities.
        /// </summary>
        /// <param name="connections"></param>
        /// <param name="assemblies"></param>
        public void UpdateBusInformation(List<FxmCipConnection> connections, List<FxmAssembly> assemblies)
        {
            // Both stores are cleared before adding, so each call replaces the previous contents.
            // Passing empty lists leaves the store empty.
            _eipBusInformation.ClearConnections();
            _eipBusInformation.ClearAssemblyMemberDefinitions();

            // A null list throws here after the store has already been cleared.
            AddCipConnections(connections);
            CreateAssemblyMemberDefinitions(assemblies);
        }

        /// <summary>
        /// Adds CIP connections.
        /// </summary>
        /// <param name="connections"></param>
        private void AddCipConnections(List<FxmCipConnection> connections)
        {
            connections.ForEach(connection =>
            {
                _eipBusInformation.AddCurrentCipConnection(connection);
            });
        }

        /// <summary>
        /// Adds the definitions of all members of the given assemblies.
        /// </summary>
        /// <param name="assemblies"></param>
        private void CreateAssemblyMemberDefinitions(IEnumerable<FxmAssembly> assemblies)
        {
            // Members of all assemblies are flattened in order. Duplicates are passed through
            // unchanged.
            foreach (var assemblyMemberDefinition in assemblies.SelectMany(assembly => assembly.Members))
                _eipBusInformation.AddAssemblyMemberDefinition(assemblyMemberDefinition.Definition);
        }
    }
}
