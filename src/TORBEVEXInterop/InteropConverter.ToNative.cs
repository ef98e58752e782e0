using System.Globalization;
using Fdt.Dtm.Cip.EtherNetIP;
using Fdt.Dtm.Network.Cip.ConnectionParams;
using TORBEVEX.CipDatatypes;
using TORBEVEX.Exceptions;

namespace TORBEVEXInterop
{
    /// <summary>
    /// The BinHex decoding and the converters from the managed (FDT2) forms to the native (FDT1) structs. The strings
    /// a converter puts into a native struct belong to it; the caller disposes the struct after the native call.
    /// </summary>
    public partial class InteropConverter
    {
        /// <summary>The text of a string a native call returned (the caller owns it); releases the string.</summary>
        internal static unsafe string FromOwnedBstrToSystemString(_bstr_t ownedBstr)
        {
            try
            {
                return FromBstrToSystemString(&ownedBstr);
            }
            finally
            {
                ownedBstr.Dispose();
            }
        }

        /// <summary>
        /// BinHex text: two hex digits (either case) a byte, the high digit first.
        /// </summary>
        private static unsafe byte[] FromBinHexBstrToByteArray(_bstr_t* binHexBstr)
        {
            string text = FromBstrToSystemString(binHexBstr);
            if ((text.Length % 2) != 0)
            {
                throw new FxmException("The specified BinHex string is invalid!");
            }

            byte[] bytes = new byte[text.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                if (!byte.TryParse(text.Substring(2 * i, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out bytes[i]))
                {
                    throw new FxmException("The specified BinHex string is invalid!");
                }
            }

            return bytes;
        }

        /// <summary>
        /// The revision text ("2.005") gives the major and minor revision. A text without a dot throws FxmException; parts that
        /// are no byte numbers throw byte.Parse's FormatException ("1.2.3") or OverflowException ("256.1").
        /// </summary>
        public static unsafe void FromFdt2ToFdt1(EtherNetIPDeviceScanInfo deviceScanInfo, CIPDeviceIdentity* deviceIdentity)
        {
            GetRevisionMajorAndMinor(deviceScanInfo.Revision, &deviceIdentity->MajorRevision, &deviceIdentity->MinorRevision);
            deviceIdentity->VendorId = deviceScanInfo.VendorId;
            deviceIdentity->DeviceType = deviceScanInfo.DeviceType;
            deviceIdentity->ProductCode = deviceScanInfo.ProductCode;
            deviceIdentity->ProductName = new _bstr_t(deviceScanInfo.ProductName);
        }

        public static unsafe void FromFdt2ToFdt1(FxmCipFormat format, CIPFormat* cipFormat)
        {
            cipFormat->Mode = (int)format.Mode;
            cipFormat->IdReference = new _bstr_t(format.IdReference);
        }

        public static unsafe void FromFdt2ToFdt1(FxmCipSize size, CIPSize* cipSize)
        {
            cipSize->Mode = (int)size.Mode;
            cipSize->Constant = size.Constant;
            cipSize->ParameterReference = new _bstr_t(size.ParameterReference);
        }

        public static unsafe void FromFdt2ToFdt1(TriggerAndTransportMask mask, TriggerAndTransport* triggerAndTransport)
        {
            triggerAndTransport->TransportClasses = (byte)mask.SupportedTransportClasses;
            triggerAndTransport->ProductionTrigger = (byte)mask.SupportedProductionTrigger;
            triggerAndTransport->IsServer = mask.IsServer;
            triggerAndTransport->ApplicationType = (byte)mask.SupportedApplicationType;
        }

        public static unsafe void FromFdt2ToFdt1(FxmConnectionParameters parameters, Originator2TargetParameters* o2tParameters)
        {
            o2tParameters->FixedSizeSupported = parameters.FixedSizeSupported;
            o2tParameters->VariableSizeSupported = parameters.VariableSizeSupported;
            o2tParameters->RealTimeTransferFormat = (int)parameters.SupportedRealTimeTransferFormat;
            o2tParameters->ConnectionTypes = (int)parameters.SupportedConnectionTypes;
            o2tParameters->ConnectionPriorities = (int)parameters.SupportedConnectionPriorities;
            o2tParameters->Rpi = parameters.Rpi;
            FromFdt2ToFdt1(parameters.Size, &o2tParameters->Size);
            FromFdt2ToFdt1(parameters.Format, &o2tParameters->Format);
        }

        /// <summary>
        /// Both directions share one native layout.
        /// </summary>
        public static unsafe void FromFdt2ToFdt1(FxmConnectionParameters parameters, Target2OriginatorParameters* t2oParameters)
        {
            FromFdt2ToFdt1(parameters, (Originator2TargetParameters*)t2oParameters);
        }

        public static unsafe void FromFdt2ToFdt1(FxmAssemblyMemberDefinition definition, AssemblyMemberDefinition* memberDefinition)
        {
            memberDefinition->Identifier = new _bstr_t(definition.Identifier);
            memberDefinition->Tag = new _bstr_t(definition.Tag);
            memberDefinition->DataType = (int)definition.DataType;
            memberDefinition->BitLength = definition.BitLength;
            memberDefinition->Comment = new _bstr_t(definition.Comment);
        }
    }
}
