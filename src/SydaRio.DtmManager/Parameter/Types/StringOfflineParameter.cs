namespace SydaRio.DtmManager.Parameter.Types
{
    /// <summary>
    /// A string parameter; a value shorter than <see cref="MinimumLength"/> or longer than <see cref="MaximumLength"/> is invalid.
    /// </summary>
    public class StringOfflineParameter : ValueParameter<string>
    {
        public StringOfflineParameter(string id)
            : base(id, string.Empty)
        {
            MaximumLength = int.MaxValue;
        }

        public int MinimumLength { get; set; }

        public int MaximumLength { get; set; }

        public void SetValue(string value)
        {
            Value = value;
        }

        protected override bool IsValueValid()
        {
            var length = (Value ?? string.Empty).Length;
            return length >= MinimumLength && length <= MaximumLength;
        }
    }
}
