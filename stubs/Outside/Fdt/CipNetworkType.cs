// Stand-in for the FDT Group's CIP network type (Fdt.Datatypes.Cip.dll), which can't be had here.
namespace Fdt.Dtm.Network.Cip
{
    public enum CipNetworkType
    {
        EtherNetIP,
        DeviceNet,
        ControlNet
    }
}
