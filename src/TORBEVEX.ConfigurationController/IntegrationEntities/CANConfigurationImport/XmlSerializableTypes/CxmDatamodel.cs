/*
 * Maps CAN import XML attributes onto objects: a bus configuration that keeps the baud rate as raw
 * text, and a one-bit boolean signal. The boolean signal's absolute bit and byte positions come
 * from its ContainerSignal, which must be set before BitPosition or Position is read.
 */
using System;
using System.Xml.Serialization;
using TORBEVEX.CipDatatypes;
using TORBEVEX.Exceptions;
using TORBEVEX.VariableEditor.DataModel;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.CANConfigurationImport.XmlSerializableTypes
{
    public class CxmBusConfiguration
    {
        [XmlAttribute("baudRate", DataType = "string")]
        public string BaudRate;
    }

    public class BoolSignal
    {
        [XmlAttribute("tag", DataType = "string")]
        public string Tag;

        [XmlAttribute("descriptor", DataType = "string")]
        public string Descriptor;

        [XmlAttribute("bitOffset", DataType = "unsignedShort")]
        public ushort BitOffset;

        [XmlAttribute("comment", DataType = "string")]
        public string Comment;

        public Signal ContainerSignal { get; set; }

        public uint BitSize => 1;

        public VarTypes VariableType => VarTypes.Boolean;

        public FxmCipDatatype FdtCipDataType => FxmCipDatatype.BOOL;

        /// <summary>
        /// Uses only BitOffset, not the container's start, so it equals BitPosition % 8 only when
        /// the container starts on a byte boundary; e.g. BitOffset 10 gives 2.
        /// </summary>
        public uint BitPositionInByte => (BitOffset % 8u);

        public uint BitPosition
        {
            get
            {
                if (ContainerSignal == null) throw new FxmException("The BoolSignal's container Signal has not been specified!");
                // Absolute bit is the container's start bit plus the offset; e.g. a container at
                // bit 16 with BitOffset 3 gives 19.
                return (ContainerSignal.BitPosition + BitOffset);
            }
        }

        /// <summary>
        /// Integer division gives the byte index, so bit 19 is byte 2; it throws like BitPosition
        /// when no container is set.
        /// </summary>
        public uint Position => (BitPosition/8);
    }
}
