using System.Collections.Generic;
using TORBEVEX.CipDatatypes;

namespace TORBEVEX.ConfigurationDataTypes
{
    /// <summary>
    /// The current CIP connections of the module and whether the CXM parameters changed since the CET last read them.
    /// </summary>
    public class CipProcessData
    {
        public List<FxmCipConnection> CipConnections { get; private set; } = new List<FxmCipConnection>();

        public bool CxmParametersChanged { get; set; }

        public void SetConnections(List<FxmCipConnection> connections)
        {
            CipConnections = connections ?? new List<FxmCipConnection>();
        }
    }
}
