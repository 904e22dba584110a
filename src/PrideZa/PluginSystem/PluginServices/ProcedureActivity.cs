/*
 * Marker activities; PluginActions sends ProcedureBeginActivity before an open-check request.
 */
namespace PrideZa.PluginSystem.PluginServices;

public class ProcedureBeginActivity : PluginActivity
{
}

public class ProcedureCompleteActivity : PluginActivity
{
}
