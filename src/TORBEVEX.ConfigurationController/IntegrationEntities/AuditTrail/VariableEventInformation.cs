/*
 * Holds one variable's name and its values before and after a change, all as strings.
 */
namespace TORBEVEX.ConfigurationController.IntegrationEntities.AuditTrail
{
  public class VariableEventInformation
  {
    public string VariableName { get; set; }

    public string ChangedFrom { get; set; }

    public string ChangedTo { get; set; }
  }
}
