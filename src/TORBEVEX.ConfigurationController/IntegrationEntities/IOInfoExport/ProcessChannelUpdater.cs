/*
 * Rebuilds the process channels of an IChannelAdministration from a list of FxmAssembly objects.
 * Initialize must be called first to supply the channel administration. UpdateProcessChannels then
 * deletes every existing process channel and creates one per assembly, numbering inputs and
 * outputs separately. Each channel is described by an FDT channel parameter document that is built
 * from the assembly and serialized to XML. The assembly is then given back the id of its channel.
 */
using TORBEVEX.CipDatatypes;
using TORBEVEX.ConfigurationController.IntegrationEntities.IOInfoExport.XmlSerializableTypes;
using TORBEVEX.Exceptions;
using TORBEVEX.Interop.Interfaces;
using TORBEVEX.UtilityLib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.IOInfoExport
{
    public class ProcessChannelUpdater
    {
        /// <summary>
        /// Set by Initialize; UpdateProcessChannels throws FxmException while it is false.
        /// </summary>
        public bool IsInitialized { get; private set; }
        IChannelAdministration _channelAdministration;
        public void Initialize(IChannelAdministration channelAdministration)
        {
            _channelAdministration = channelAdministration;
            IsInitialized = true;
        }
        public void UpdateProcessChannels(List<FxmAssembly> assemblies)
        {
            CheckIfInitialized();

            // Existing channels are removed first, so numbering restarts at 1 on every update
            // instead of adding to old channels.
            _channelAdministration.RemoveAllProcessChannels();

            // Input and output counters are independent: assemblies [in, out, in] give
            // InputChannel_1, InputChannel_2 and OutputChannel_1, in list order within each kind.
            ushort inputChannelCount = 1;
            foreach (var fxmAssembly in assemblies.Where(item => item.IsInputAssembly))
            {
                var channelId = GenerateProcessChannelId(true, inputChannelCount);
                ++inputChannelCount;

                CreateProcessChannel(channelId, fxmAssembly);
            }

            ushort outputChannelCount = 1;
            foreach (var fxmAssembly in assemblies.Where(item => !item.IsInputAssembly))
            {
                var channelId = GenerateProcessChannelId(false, outputChannelCount);
                ++outputChannelCount;

                CreateProcessChannel(channelId, fxmAssembly);
            }
        }

        private void CheckIfInitialized()
        {
            if (!IsInitialized)
            {
                throw new FxmException("ProcessChannelCreator instance has NOT been initialized yet!");
            }
        }
        private string GenerateProcessChannelId(bool isInputAssembly, uint assemblyCount)
        {
            return $"{(isInputAssembly ? "InputChannel" : "OutputChannel")}_{assemblyCount}";
        }

        private void CreateProcessChannel(string channelId, FxmAssembly assembly)
        {
            // The generated id serves as the channel name, tag and id alike.
            var channelParameterXml = CreateChannelParameterXml(channelId, channelId, channelId, assembly);
            _channelAdministration.CreateProcessChannel(channelId, channelParameterXml);
        }

        private string CreateChannelParameterXml(string channelName, string channelTag, string channelId, FxmAssembly assembly)
        {
            var fdtChannelParameter = new FdtChannelParameter
            {
                FdtChannelType = CreateFdtChannelType(channelName),
                FdtChannel = CreateFdtChannel(assembly, channelTag, channelId)
            };

            // The empty prefix makes the channel parameter schema the default namespace, while the
            // fdt and cip prefixes qualify the shared and CIP data types.
            var nameSpaces = new XmlSerializerNamespaces();
            nameSpaces.Add("", "x-schema:FDTCIPChannelParameterSchema.xml");
            nameSpaces.Add("fdt", "x-schema:FDTDataTypesSchema.xml");
            nameSpaces.Add("cip", "x-schema:DTMCIPDataTypeSchema.xml");

            return FxmXmlSerializer.Serialize(fdtChannelParameter, nameSpaces);
        }

        /// <summary>
        /// Vendor, version and date are read from the ProcessChannelVersionInformation settings
        /// section; DateTime.Parse throws if the Date setting is not a valid date.
        /// </summary>
        private FdtChannelType CreateFdtChannelType(string channelName)
        {
            return new FdtChannelType
            {
                VersionInformation = new VersionInformation
                {
                    Name = channelName,
                    Vendor = SettingFileAccess.SettingsReader.GetProperty("ProcessChannelVersionInformation", "Vendor"),
                    Version = SettingFileAccess.SettingsReader.GetProperty("ProcessChannelVersionInformation", "Version"),
                    Date = DateTime.Parse(SettingFileAccess.SettingsReader.GetProperty("ProcessChannelVersionInformation", "Date")),
                }
            };
        }
        /// <summary>
        /// AssemblySize is DataBitSize / 8 with integer division, so 16 bits give 2 and 12 bits
        /// give 1.
        /// </summary>
        private FdtChannel CreateFdtChannel(FxmAssembly assembly, string channelTag, string channelId)
        {
            var fdtChannel = new FdtChannel
            {
                Tag = channelTag,
                Id = channelId,
                ProtectedByChannelAssignment = false,
                DataType = "structured",
                AssemblySize = assembly.DataBitSize / 8u,
                SignalType = assembly.IsInputAssembly ? "input" : "output",
                FrameApplicationTag = channelTag,
                ServiceSet = CreateServiceSet(),
                ObjectAddress = CreateCipObjectAddress(assembly.InstanceId),
                AssemblyMembers = CreateAssemblyMembers(assembly.Members)
            };

            // Writing the id back onto the assembly means that, after UpdateProcessChannels, each
            // assembly records which channel represents it.
            assembly.CorrespondingChannelId = fdtChannel.Id;

            return fdtChannel;
        }

        private Service[] CreateServiceSet()
        {
            return new Service[]
            {
                new Service
                {
                    // The channel offers exactly one service.
                    ServiceCode = 14,
                    ServiceName = "Get_Attribute_Single",
                }
            };
        }

        /// <summary>
        /// Class 4 is the CIP Assembly object, so the address points at the assembly instance whose
        /// id is passed in.
        /// </summary>
        private CipObjectAddress CreateCipObjectAddress(ushort assemblyInstanceId)
        {
            return new CipObjectAddress
            {
                ObjectId = new CipObjectId
                {
                    ClassId = 4,
                    InstanceId = assemblyInstanceId
                }
            };
        }

        /// <summary>
        /// Produces one AssemblyMember per member in input order, each referring to its definition
        /// by Identifier; an empty sequence yields an empty array.
        /// </summary>
        private AssemblyMember[] CreateAssemblyMembers(IEnumerable<FxmAssemblyMember> fxmAssemblyMembers)
        {
            return fxmAssemblyMembers.Select(fxmAssemblyMember => new AssemblyMember
            {
                MemberPosition = fxmAssemblyMember.Position,
                MemberSize = fxmAssemblyMember.Size,
                MemberReference = new AssemblyMemberReference
                {
                    IdRef = fxmAssemblyMember.Definition.Identifier
                }
            }).ToArray();
        }
    }
}
