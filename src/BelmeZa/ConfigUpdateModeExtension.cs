/*
 * Tells whether a ConfigUpdateMode is set: true for every value except Undefined.
 */
namespace BelmeZa
{
    public static class ConfigUpdateModeExtension
    {
        public static bool IsDefined(this ConfigUpdateMode vCfgUpdMode)
        {
            return vCfgUpdMode != ConfigUpdateMode.Undefined;
        }
    }
}
