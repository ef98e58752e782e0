/*
 * Describes one signal read from the CAN configuration XML and derives the values the import needs
 * from it: bit offset, byte and bit size, array element count, and the matching variable and CIP
 * data types. Each derived property looks up its answer by the DataType string in a table rebuilt
 * on every call, so the properties depend only on the deserialized fields and can be read in any
 * order. They differ on an unknown type: ByteSize returns 0 and ArrayElementCount falls back to
 * the length, while VariableType and FdtCipDataType throw FxmException.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using TORBEVEX.CipDatatypes;
using TORBEVEX.Exceptions;
using TORBEVEX.VariableEditor.DataModel;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.CANConfigurationImport.XmlSerializableTypes
{
    public class Signal
    {
        [XmlAttribute("tag", DataType = "string")]
        public string Tag;

        /// <summary>
        /// Counted in bytes, since BitPosition multiplies it by 8.
        /// </summary>
        [XmlAttribute("position", DataType = "unsignedInt")]
        public uint Position;

        [XmlAttribute("descriptor", DataType = "string")]
        public string Descriptor;

        [XmlAttribute("dataType", DataType = "NCName")]
        public string DataType;

        /// <summary>
        /// Stays 0 when the attribute is absent, and the size properties treat 0 as a single
        /// element rather than an empty array.
        /// </summary>
        [XmlAttribute("arrayOrStringLength", DataType = "unsignedShort")]
        public ushort ArrayOrStringLength;

        [XmlAttribute("comment", DataType = "string")]
        public string Comment;

        [XmlAttribute("unit", DataType = "string")]
        public string Unit;

        /// <summary>
        /// Matched as repeated BoolSignal child elements placed directly inside the signal, with no
        /// wrapping element.
        /// </summary>
        [XmlElement("BoolSignal")]
        public BoolSignal[] BoolSignals;

        /// <summary>
        /// Turns the byte offset into a bit offset; for example, position 3 gives bit 24.
        /// </summary>
        public uint BitPosition => Position * 8;

        public uint ByteSize
        {
            get
            {
                var sizesOfDataTypesInByte = new Dictionary<string, uint>
                    {
                        {"Unsigned8", 1},
                        {"Unsigned16", 2},
                        {"Unsigned24", 3},
                        {"Unsigned32", 4},
                        {"Unsigned40", 5},
                        {"Unsigned48", 6},
                        {"Unsigned56", 7},
                        {"Unsigned64", 8},
                        {"Integer8", 1},
                        {"Integer16", 2},
                        {"Integer24", 3},
                        {"Integer32", 4},
                        {"Integer40", 5},
                        {"Integer48", 6},
                        {"Integer56", 7},
                        {"Integer64", 8},
                        {"Real32", 4},
                        {"Real64", 8},
                        {"VisibleString", 1},
                        {"OctetString", 1},
                        {"UnicodeString", 2},
                        {"TimeOfDay", 4},
                        {"TimeDifference", 2}
                    };

                // A DataType missing from the table leaves byteSize at 0, so an unknown type
                // yields size 0 here instead of the exception VariableType raises; a null DataType
                // makes TryGetValue throw ArgumentNullException.
                uint byteSize;
                var isFound = sizesOfDataTypesInByte.TryGetValue(DataType, out byteSize);
                if (isFound)
                {
                    // The size is the per-element size times the count: Unsigned16 with length 10
                    // gives 20 bytes, VisibleString with length 12 gives 12, and Real32 with
                    // length 0 stays 4.
                    byteSize = ArrayOrStringLength != 0
                        ? byteSize * ArrayOrStringLength
                        : byteSize;
                }
                return byteSize;
            }
        }
        /// <summary>
        /// For example, Integer24 gives 3 bytes and so 24 bits, while an unknown type gives 0.
        /// </summary>
        public uint BitSize => ByteSize * 8;

        public VarTypes VariableType
        {
            get
            {
                // Types wider than 32 bits, Real64 included, map to BYTE, and ArrayElementCount
                // then supplies their byte count; for example, Integer48 becomes six BYTE
                // elements.
                var variableTypes = new Dictionary<string, VarTypes>
                    {
                        {"Unsigned8", VarTypes.BYTE},
                        {"Unsigned16", VarTypes.WORD},
                        {"Unsigned24", VarTypes.DWORD},
                        {"Unsigned32", VarTypes.DWORD},
                        {"Unsigned40", VarTypes.BYTE},
                        {"Unsigned48", VarTypes.BYTE},
                        {"Unsigned56", VarTypes.BYTE},
                        {"Unsigned64", VarTypes.BYTE},
                        {"Integer8", VarTypes.BYTE},
                        {"Integer16", VarTypes.INTEGER},
                        {"Integer24", VarTypes.DINTEGER},
                        {"Integer32", VarTypes.DINTEGER},
                        {"Integer40", VarTypes.BYTE},
                        {"Integer48", VarTypes.BYTE},
                        {"Integer56", VarTypes.BYTE},
                        {"Integer64", VarTypes.BYTE},
                        {"Real32", VarTypes.REAL},
                        {"Real64", VarTypes.BYTE},
                        {"VisibleString", VarTypes.VARX},
                        {"OctetString", VarTypes.BYTE},
                        {"UnicodeString", VarTypes.WORD},
                        {"TimeOfDay", VarTypes.DATE}, //not accurate
                        {"TimeDifference", VarTypes.WORD},
                    };

                VarTypes variableType;
                var isFound = variableTypes.TryGetValue(DataType, out variableType);
                // Unknown types raise FxmException naming the type instead of falling back to a
                // default.
                if (!isFound)
                {
                    throw new FxmException(string.Format("Not supported signal data type: {0}!", DataType));
                }
                return variableType;
            }
        }

        public FxmCipDatatype FdtCipDataType
        {
            get
            {
                // Keyed by the same 23 type names as the VariableType and ByteSize tables, so a
                // type accepted there is accepted here too.
                var cipDataTypes = new Dictionary<string, FxmCipDatatype>
                    {
                        {"Unsigned8", FxmCipDatatype.FXM_CIP_USINT},
                        {"Unsigned16", FxmCipDatatype.FXM_CIP_USINT},
                        {"Unsigned24", FxmCipDatatype.FXM_CIP_USINT},
                        {"Unsigned32", FxmCipDatatype.FXM_CIP_USINT},
                        {"Unsigned40", FxmCipDatatype.FXM_CIP_USINT},
                        {"Unsigned48", FxmCipDatatype.FXM_CIP_USINT},
                        {"Unsigned56", FxmCipDatatype.FXM_CIP_USINT},
                        {"Unsigned64", FxmCipDatatype.FXM_CIP_USINT},
                        {"Integer8", FxmCipDatatype.FXM_CIP_SINT},
                        {"Integer16", FxmCipDatatype.FXM_CIP_INT},
                        {"Integer24", FxmCipDatatype.FXM_CIP_INT},
                        {"Integer32", FxmCipDatatype.FXM_CIP_INT},
                        {"Integer40", FxmCipDatatype.FXM_CIP_INT},
                        {"Integer48", FxmCipDatatype.FXM_CIP_INT},
                        {"Integer56", FxmCipDatatype.FXM_CIP_INT},
                        {"Integer64", FxmCipDatatype.FXM_CIP_INT},
                        {"Real32", FxmCipDatatype.FXM_CIP_REAL},
                        {"Real64", FxmCipDatatype.FXM_CIP_LREAL},
                        {"VisibleString", FxmCipDatatype.FXM_CIP_STRING},
                        {"OctetString", FxmCipDatatype.FXM_CIP_STRING2},
                        {"UnicodeString", FxmCipDatatype.FXM_CIP_STRING2},
                        {"TimeOfDay", FxmCipDatatype.FXM_CIP_RTCTIME}, //not accurate
                        {"TimeDifference", FxmCipDatatype.FXM_CIP_USINT},
                    };

                FxmCipDatatype cipDataType;
                var isFound = cipDataTypes.TryGetValue(DataType, out cipDataType);
                // Follows the same failure rule as VariableType: an unknown type throws rather
                // than defaulting.
                if (!isFound)
                {
                    throw new FxmException(string.Format("Not supported signal data type: {0}!", DataType));
                }
                return cipDataType;
            }
        }

        public uint ArrayElementCount
        {
            get
            {
                // Lists the 40- to 64-bit types and Real64 by their byte count, plus OctetString
                // and UnicodeString at one element per unit of length.
                var sizesOfMultiSignalByteArrays = new Dictionary<string, uint>
                    {
                        {"Unsigned40", 5},
                        {"Unsigned48", 6},
                        {"Unsigned56", 7},
                        {"Unsigned64", 8},
                        {"Integer40", 5},
                        {"Integer48", 6},
                        {"Integer56", 7},
                        {"Integer64", 8},
                        {"Real64", 8},
                        {"OctetString", 1},
                        {"UnicodeString", 1}
                    };

                uint byteSize;
                var isFound = sizesOfMultiSignalByteArrays.TryGetValue(DataType, out byteSize);
                if (isFound)
                {
                    // For example, Unsigned64 with length 3 gives 24 elements, Integer40 with
                    // length 0 gives 5, and UnicodeString with length 10 gives 10.
                    byteSize = ArrayOrStringLength != 0
                        ? byteSize * ArrayOrStringLength
                        : byteSize;
                }
                else
                {
                    // Every other type counts only its array length, so a scalar Unsigned16 with
                    // length 0 gives 0 elements and VisibleString with length 12 gives 12; unknown
                    // types also land here without an error.
                    byteSize = ArrayOrStringLength;
                }
                return byteSize;
            }
        } 

        /// <summary>
        /// False both when no BoolSignal element was read and the array is null, and when the array
        /// is empty.
        /// </summary>
        public bool HasBoolSignal => BoolSignals != null && BoolSignals.Length > 0;
    }
}
