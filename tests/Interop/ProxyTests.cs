using System;
using System.Collections.Generic;
using Fdt.Dtm.Cip.EtherNetIP;
using Fdt.Dtm.Network.Cip.ConnectionParams;
using NativeHost;
using TORBEVEX.CipDatatypes;
using TORBEVEX.Interop.Interfaces;
using TORBEVEXInterop;
using Xunit;

namespace Tests.Interop
{
    public class ProxyTests
    {
        [Fact]
        public unsafe void ShowDialogReachesTheHostWithTheTagInTheCaption()
        {
            var host = new DialogHost();
            var proxy = new UserDialogProxy(IUserDialogStub.Create(host));
            proxy.SetDtmTag("EIP_1");

            ResultButton result = proxy.ShowDialog(IconType.Question, "Asset", "Keep the changes?", DialogButton.YesNo, DefaultButton.Button2);

            Assert.Equal(ResultButton.No, result);
            Assert.Equal("Question EIP_1 - Asset Keep the changes? YesNo Button2", host.Shown);
        }

        [Fact]
        public unsafe void BusInformationReachesTheHostAsNativeStructs()
        {
            var host = new BusHost();
            var proxy = new EipBusInformationProxy(IEtherNetIPBusInformationStub.Create(host));
            var config = new FxmConnectionConfiguration { Size = new FxmCipSize { Constant = 4 }, Format = new FxmCipFormat() };
            var connection = new FxmCipConnection
            {
                ConnectionId = "MAST_Connection_1", ConnectionPath = "3404F300", Config1 = config, Config2 = config,
                TriggerAndTransportMask = new TriggerAndTransportMask { IsServer = true },
                O2TConnectionParameters = Parameters(20000, "OutputFormat"), T2OConnectionParameters = Parameters(10000, "InputFormat")
            };

            proxy.AddCurrentCipConnection(connection);
            proxy.SetDeviceIdentity(new EtherNetIPDeviceScanInfo(new EtherNetIPNodeAddress("0.0.0.0"), 243, 12, 4321, "Module", 2, 5));

            Assert.Equal(new[] { "MAST_Connection_1 3404F300 4 True 20000 OutputFormat 10000 InputFormat", "243 2.5 Module 0.0.0.0" }, host.Calls);
        }

        private static FxmConnectionParameters Parameters(uint rpi, string formatId)
        {
            return new FxmConnectionParameters
            {
                Rpi = rpi, Size = new FxmCipSize(), Format = new FxmCipFormat { Mode = FxmCipFormatMode.Id, IdReference = formatId }
            };
        }

        private class DialogHost : IUserDialogHost
        {
            public string Shown;

            public int ShowDialog(int icon, string title, string message, int buttons, int defaultButton)
            {
                Shown = string.Join(" ", (IconType)icon, title, message, (DialogButton)buttons, (DefaultButton)defaultButton);
                return (int)ResultButton.No;
            }
        }

        private unsafe class BusHost : IEipBusInformationHost
        {
            public readonly List<string> Calls = new List<string>();

            public void ClearConnections() => Calls.Add("clear connections");

            public void ClearAssemblyMemberDefinitions() => Calls.Add("clear members");

            public void AddAssemblyMemberDefinition(IntPtr definition) => Calls.Add("member");

            public void AddCurrentCipConnection(string connectionId, string connectionName, string helpString, string connectionPath,
                IntPtr config1Size, IntPtr config1Format, IntPtr config2Size, IntPtr config2Format, IntPtr triggerAndTransport,
                IntPtr o2tParameters, IntPtr t2oParameters)
            {
                var o2t = (Originator2TargetParameters*)o2tParameters;
                var t2o = (Target2OriginatorParameters*)t2oParameters;
                Calls.Add(string.Join(" ", connectionId, connectionPath, ((CIPSize*)config1Size)->Constant,
                    ((TriggerAndTransport*)triggerAndTransport)->IsServer, o2t->Rpi, InteropConverter.FromFdt1ToFdt2(&o2t->Format).IdReference,
                    t2o->Rpi, InteropConverter.FromFdt1ToFdt2(&t2o->Format).IdReference));
            }

            public void SetDeviceIdentity(IntPtr deviceIdentity, string ipAddress)
            {
                var identity = (CIPDeviceIdentity*)deviceIdentity;
                Calls.Add(string.Join(" ", identity->VendorId, identity->MajorRevision + "." + identity->MinorRevision,
                    InteropConverter.FromBstrToSystemString(&identity->ProductName), ipAddress));
            }
        }
    }
}
