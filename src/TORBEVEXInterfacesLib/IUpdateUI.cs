namespace TORBEVEXInterfacesLib
{
    /// <summary>The window's refresh callback, which the DTM object calls when its data change.</summary>
    public interface IUpdateUI
    {
        /// <summary>Refreshes the window for update reason <paramref name="reason"/>; <paramref name="details"/> is the reason's payload (mostly XML).</summary>
        void UpdateUI(int reason, object details);
    }
}
