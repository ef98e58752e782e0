/*
 * Converts imported device descriptions into DeviceIoInfo objects, with one per device and in the
 * same order as the input. Each result carries a header (address, names, version, input and output
 * sizes) and variable pages built from the device's input and output signals. Sizes are the byte
 * span from the lowest signal start to the highest signal end. Signals that contain boolean
 * sub-signals also get bit pages, with one BOOL variable per sub-signal.
 */
using System.Collections.Generic;
using System.Linq;
using TORBEVEX.ConfigurationController.IntegrationEntities.CANConfigurationImport.XmlSerializableTypes;
using TORBEVEX.ConfigurationModel.ParameterModel.TopologyModel.SlaveDevice;
using TORBEVEX.VariableEditor.DataModel;
using DeviceInfo = TORBEVEX.ConfigurationModel.ParameterModel.TopologyModel.SlaveDevice.DeviceInfo;
namespace TORBEVEX.ConfigurationController.IntegrationEntities.CANConfigurationImport
{
    public class TopologyAndSlaveIoCreator
    {
        /// <summary>
        /// ToList evaluates every device right away, so the returned list does not depend on the
        /// input sequence being read again.
        /// </summary>
        public IList<DeviceIoInfo> CreateTopologyAndSlaveIos(IEnumerable<Device> slaveDevices)
        {
            return slaveDevices.Select(item => CreateDeviceIoInfo(item)).ToList();            
        }

        private DeviceIoInfo CreateDeviceIoInfo(Device device)
        {
            var deviceInfo = CreateDeviceInfo(device);
            return new DeviceIoInfo
            {
                DeviceInfo = deviceInfo,
                VariablePageInfos = CreateVariablePageInfos(device)
            };
        }

        private TORBEVEX.ConfigurationModel.ParameterModel.TopologyModel.SlaveDevice.DeviceInfo CreateDeviceInfo(Device device)
        {
            // The drop number becomes the device address, and the name updater is passed as null.
            return new TORBEVEX.ConfigurationModel.ParameterModel.TopologyModel.SlaveDevice.DeviceInfo((IDeviceNameUpdater)null)
            {
                Address = (uint)device.TopologicalInfo.DropNumber,
                DeviceName = device.Tag,
                Vendor = device.VendorName,
                PartNumber = device.PartNumber,
                DeviceType = device.ProductName,
                Version = device.RevisionNumber,
                Id = device.Id,
                InputSize = CalculateVariablesTotalSize(device.Ios.Input),
                OutputSize = CalculateVariablesTotalSize(device.Ios.Output)
            };
        }

        /// <summary>
        /// The span runs from the lowest start byte to the highest end byte. For example, signals
        /// at Position 2 with size 4 and at Position 10 with size 2 give 12 - 2 = 10. Gaps between
        /// signals are counted, but bytes before the first signal are not, and a null or empty
        /// array gives 0.
        /// </summary>
        private uint CalculateVariablesTotalSize(Signal[] signals)
        {
            if (signals == null || signals.Length == 0)
            {
                return 0;
            }
            var minByte = signals.Min(item => CalculateVariableFirstBytePosition(item));
            var maxByte = signals.Max(item => CalculateVariableLastBytePosition(item));
            return maxByte - minByte;
        }

        private uint CalculateVariableLastBytePosition(Signal signal)
        {
            // This is the exclusive end, which is one byte past the last byte the signal occupies.
            return signal.Position + signal.ByteSize;
        }

        private uint CalculateVariableFirstBytePosition(Signal signal)
        {
            return signal.Position;
        }

        /// <summary>
        /// Pages are added in a fixed order: input, bit input, output, bit output. Word pages are
        /// always built, even with no signals, and then hold an empty list and a size of 0.
        /// </summary>
        private List<VariablePageInfo> CreateVariablePageInfos(Device device)
        {
            var pageInfos = new List<VariablePageInfo>();
            var inputPage = CreateVariablePageInfo(VariablePageType.Input, device.Ios.Input);
            if (inputPage != null)
            {
                pageInfos.Add(inputPage);
            }
            var inputBitPage = CreateBitVariablePageInfo(VariablePageType.BitInput, device.Ios.Input);
            if (inputBitPage != null)
            {
                pageInfos.Add(inputBitPage);
            }
            var outputPage = CreateVariablePageInfo(VariablePageType.Output, device.Ios.Output);
            if (outputPage != null)
            {
                pageInfos.Add(outputPage);
            }
            var outputBitPage = CreateBitVariablePageInfo(VariablePageType.BitOutput, device.Ios.Output);
            if (outputBitPage != null)
            {
                pageInfos.Add(outputBitPage);
            }
            return pageInfos;
        }

        private VariablePageInfo CreateVariablePageInfo(VariablePageType pageType, Signal[] signals)
        {
            return new VariablePageInfo
            {
                PageType = pageType,
                Variables = CreateVariableList(signals),
                TotalSize = CalculateVariablesTotalSize(signals)
            };
        }

        /// <summary>
        /// Returns null for any page type other than BitInput or BitOutput. Its TotalSize is the
        /// span of the whole signal array, the same as the matching word page.
        /// </summary>
        private VariablePageInfo CreateBitVariablePageInfo(VariablePageType pageType, Signal[] signals)
        {
            if (pageType != VariablePageType.BitInput && pageType != VariablePageType.BitOutput)
            {
                return null;
            }
            return new VariablePageInfo
            {
                PageType = pageType,
                Variables = CreateBitVariableList(signals),
                TotalSize = CalculateVariablesTotalSize(signals)
            };
        }

        private List<VariableInfo> CreateVariableList(Signal[] signals)
        {
            if (signals == null || signals.Length <= 0)
            {
                return new List<VariableInfo>();
            }
            return signals.Select(signal => CreateVariable(signal)).ToList();
        }

        private List<VariableInfo> CreateBitVariableList(Signal[] signals)
        {
            // When no signal carries boolean sub-signals, the bit page is returned empty instead
            // of being dropped.
            if (signals == null || signals.Length <= 0 || !signals.Any(signal => signal.HasBoolSignal))
            {
                return new List<VariableInfo>();
            }
            var variableInfos = new List<VariableInfo>();
            foreach (var signal in signals)
            {
                var bitVariables = CreateSignalBitVariables(signal);
                if (bitVariables != null)
                {
                    variableInfos.AddRange(bitVariables);
                }
            }
            return variableInfos;
        }

        private VariableInfo CreateVariable(Signal signal)
        {
            // The Id is left empty; the offsets come straight from the signal's byte and bit
            // positions.
            return new VariableInfo
                {
                    Type = signal.VariableType,
                    Offset = signal.Position,
                    Name = signal.Tag,
                    Comment = signal.Comment,
                    Id = string.Empty,
                    ArrayCount = signal.ArrayElementCount,
                    Descriptor = signal.Descriptor,
                    Unit = signal.Unit,
                    BitOffset = signal.BitPosition,
                    BitSize = signal.BitSize,
                    FdtCipDataType = signal.FdtCipDataType
                };
        }

        /// <summary>
        /// Returns null for a signal without boolean sub-signals. Otherwise it returns a lazy
        /// Select, which runs when the caller's AddRange enumerates it.
        /// </summary>
        private IEnumerable<VariableInfo> CreateSignalBitVariables(Signal signal)
        {
            if (!signal.HasBoolSignal)
            {
                return null;
            }
            return signal.BoolSignals.Select(item => CreateBitVariable(item));
        }

        private VariableInfo CreateBitVariable(BoolSignal boolSignal)
        {
            // A bit variable is always of type BOOL with no array and no unit, and Position takes
            // the bit index within its byte.
            return new BitVariableInfo
            {
                Type = VarTypes.BOOL,
                Offset = boolSignal.Position,
                Name = boolSignal.Tag,
                Comment = boolSignal.Comment,
                Id = string.Empty,
                ArrayCount = 0,
                Descriptor = boolSignal.Descriptor,
                Unit = string.Empty,
                BitOffset = boolSignal.BitPosition,
                BitSize = boolSignal.BitSize,
                FdtCipDataType = boolSignal.FdtCipDataType,
                Position = boolSignal.BitPositionInByte
            };
        }
    }
}
