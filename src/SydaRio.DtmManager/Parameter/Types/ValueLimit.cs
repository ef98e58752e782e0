namespace SydaRio.DtmManager.Parameter.Types
{
    /// <summary>
    /// An optional integer limit. It is set from an int or an int? (null: no limit) and reads as an int,
    /// which is the open end of the range while no limit is set.
    /// </summary>
    public struct ValueLimit
    {
        private readonly int _openEnd;

        public ValueLimit(int? limit, int openEnd)
        {
            Limit = limit;
            _openEnd = openEnd;
        }

        public int? Limit { get; }

        public static implicit operator ValueLimit(int? limit)
        {
            return new ValueLimit(limit, 0);
        }

        public static implicit operator int(ValueLimit limit)
        {
            return limit.Limit ?? limit._openEnd;
        }
    }
}
