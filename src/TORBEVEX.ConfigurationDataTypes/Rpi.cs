namespace TORBEVEX.ConfigurationDataTypes
{
    /// <summary>
    /// A requested packet interval in ms with its default and limits; IsT2O tells the direction (target to originator).
    /// </summary>
    public class Rpi
    {
        public int Value { get; set; }

        public int DefaultValue { get; set; }

        public int MinValue { get; set; }

        public int MaxValue { get; set; }

        public bool IsT2O { get; set; }
    }
}
