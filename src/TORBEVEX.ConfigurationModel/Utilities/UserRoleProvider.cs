using System;
using TORBEVEX.Interop.Interfaces;
using TORBEVEX.UtilityLib;
using TORBEVEX.UtilityLib.XmlEntities.FdtControls;

namespace TORBEVEX.ConfigurationModel.Utilities
{
    /// <summary>
    /// The role of the frame's current user, read from the user level of the frame's DTM information each time.
    /// FDT user levels map as follows: planningEngineer, administrator and oemService are Developer (they edit
    /// the settings pages); observer, operator and maintenance are Commissioning (they edit the IO variables).
    /// A missing or unknown level counts as planningEngineer, the frame's engineering user.
    /// </summary>
    public class UserRoleProvider
    {
        private static readonly string[] CommissioningLevels = { "Observer", "Operator", "Maintenance" };

        private readonly IDtmInfoProvider _dtmInfoProvider;

        public UserRoleProvider(IDtmInfoProvider dtmInfoProvider)
        {
            _dtmInfoProvider = dtmInfoProvider;
        }

        public UserRole GetUserRole()
        {
            var dtmInfo = FxmXmlSerializer.Deserialize(typeof(DtmInfo), _dtmInfoProvider.GetDtmInfo()) as DtmInfo;
            var userLevel = dtmInfo?.UserLevel ?? string.Empty;
            return Array.Exists(CommissioningLevels, level => string.Equals(level, userLevel, StringComparison.OrdinalIgnoreCase))
                ? UserRole.Commissioning
                : UserRole.Developer;
        }
    }
}
