// Stands in for the Tekla Structures API's reader of the program's advanced options (host
// program's API, not rebuilt): there is no running program here, so no option is found and the
// value passed in is left as it was.
namespace Tekla.Structures
{
    public static class TeklaStructuresSettings
    {
        public static bool GetAdvancedOption(string VariableName, ref bool Value) => false;
    }
}
