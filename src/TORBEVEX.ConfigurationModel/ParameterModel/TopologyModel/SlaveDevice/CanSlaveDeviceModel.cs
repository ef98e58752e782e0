namespace TORBEVEX.ConfigurationModel.ParameterModel.TopologyModel.SlaveDevice
{
    /// <summary>
    /// A CANopen slave of the module's CAN head bus, as the CAN configuration import creates it.
    /// </summary>
    public class CanSlaveDeviceModel : SlaveDeviceModel
    {
        public CanSlaveDeviceModel(string id)
            : base(id)
        {
        }
    }
}
