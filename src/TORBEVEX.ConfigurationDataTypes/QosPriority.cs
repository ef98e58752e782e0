namespace TORBEVEX.ConfigurationDataTypes
{
    /// <summary>
    /// QoS priority of I/O traffic, by the DSCP value of its class.
    /// </summary>
    public enum QosPriority : uint
    {
        High = 43,
        Schedule = 47,
        Urgent = 55
    }
}
