namespace TORBEVEX.CipDatatypes
{
    /// <summary>
    /// CIP data type of an assembly member; the values are the CIP elementary type codes.
    /// </summary>
    public enum FxmCipDatatype
    {
        Bool = 0xC1,
        BOOL = Bool,
        FXM_CIP_SINT = 0xC2,
        FXM_CIP_INT = 0xC3,
        FXM_CIP_USINT = 0xC6,
        Uint = 0xC7,
        FXM_CIP_REAL = 0xCA,
        FXM_CIP_LREAL = 0xCB,
        Word = 0xD2,
        FXM_CIP_STRING = 0xD0,
        String = FXM_CIP_STRING,
        FXM_CIP_STRING2 = 0xD5,
        FXM_CIP_RTCTIME = 0xE0
    }
}
