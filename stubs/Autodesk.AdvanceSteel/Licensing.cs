// Stands in for the Advance Steel API's licence query (host program's API, not rebuilt). There is no
// licence server here: every query refuses, leaving the error code unset ("not authorised").
// src/Singletons/AdvanceSteelModelExporter.cs calls these through an alias of the DotNetRoots
// namespace itself, which only compiles once that alias names this class.
namespace Autodesk.AdvanceSteel.DotNetRoots
{
    public static class Licensing
    {
        public static object ASGetAuth() => null;
        public static void ASChekNewAuth(object authorization, int feature, ref object errorCode) { }
    }
}
