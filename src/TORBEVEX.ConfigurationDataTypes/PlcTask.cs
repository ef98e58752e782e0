namespace TORBEVEX.ConfigurationDataTypes
{
    /// <summary>
    /// The PLC task that drives the CIP connections: period, watchdog and hold-up time in ms, and the two RPIs.
    /// </summary>
    public class PlcTask
    {
        public string Name { get; set; }

        public PlcTaskType Type { get; set; }

        public bool IsCyclic { get; set; }

        public ushort Period { get; set; }

        public ushort WatchDog { get; set; }

        public ushort Holduptime { get; set; }

        public Rpi RpiT2O { get; set; }

        public Rpi RpiO2T { get; set; }
    }
}
