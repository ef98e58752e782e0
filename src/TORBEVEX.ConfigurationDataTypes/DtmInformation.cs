namespace TORBEVEX.ConfigurationDataTypes
{
    /// <summary>
    /// The DTM's identity: Id is the DTM system tag, Tag the user tag.
    /// </summary>
    public class DtmInformation
    {
        public string Id { get; private set; }

        public string Tag { get; private set; }

        public string Descriptor { get; private set; }

        public string Protocol { get; private set; }

        public void SetId(string id)
        {
            Id = id;
        }

        public void SetTag(string tag)
        {
            Tag = tag;
        }

        public void SetDescriptor(string descriptor)
        {
            Descriptor = descriptor;
        }

        public void SetProtocol(string protocol)
        {
            Protocol = protocol;
        }
    }
}
