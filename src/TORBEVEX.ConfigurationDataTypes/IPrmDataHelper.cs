namespace TORBEVEX.ConfigurationDataTypes
{
    /// <summary>
    /// Lets the PRM generator read its extra parameters and write back the counters it advanced.
    /// </summary>
    public interface IPrmDataHelper
    {
        PrmGeneratorExtendParameter GetPrmGeneratorParameter();

        void SetPrmGeneratorParameter(PrmGeneratorExtendParameter prmGeneratorExtendParameter);
    }
}
