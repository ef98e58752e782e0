using System.Collections.Generic;
using TORBEVEX.ConfigurationDataTypes;

namespace QuavoLix.Controls.SeAccessControlList
{
    /// <summary>
    /// This class represents a selectable subnet state choice.
    /// </summary>
    public class SubnetChoice
    {
        /// <summary>
        /// The different values which can be selected for the subnet.
        /// </summary>
        private static readonly List<SubnetChoice> possibleChoices = new List<SubnetChoice>()
        {
            new SubnetChoice(NlsProvider.GetInstance().GetNlsString("SUBNET_YES"), SubnetState.In_subnet),
            new SubnetChoice(NlsProvider.GetInstance().GetNlsString("SUBNET_NO"), SubnetState.Out_of_subnet)
        };

        public string Name { get; private set; }
        public SubnetState Value { get; private set; }

       /// <summary>
       /// Constructor.
       /// </summary>
       /// <param name="name">The name of the choice to display. Is retrieved from Nls Provider.</param>
       /// <param name="value">The subnet state of this choice.</param>
       public SubnetChoice(string name, SubnetState value)
        {
            Name = name;
            Value = value;
        }

        /// <summary>
        /// Returns a list of possible choices the subnet state can have.
        /// </summary>
        /// <returns>The choices, <see cref="SubnetChoice"/></returns>
        public static List<SubnetChoice> GetSubnetChoices()
        {
            // Returns the shared list itself rather than a copy, so changes made by a caller
            // affect all users.
            return possibleChoices;
        }
    }
}
