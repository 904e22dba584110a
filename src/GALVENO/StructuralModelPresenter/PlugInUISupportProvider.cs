/*
 * Maps the string names of four plug-in adapter identifiers to UI adapters that are all built from
 * the same context object, and returns them by name.
 */
namespace GALVENO.StructuralModelPresenter
{
  using SyneLin.Common.PlugIn.Protocol;
  using SyneLin.Common.PlugIn.AdapterUI;
  using System.Collections.Generic;

  class PlugInUISupportProvider
  {
    private Dictionary<string, IPluginAdapterUI> myCollection;

    public PlugInUISupportProvider(object context)
    {
      Initialize(context);
    }

    public IPluginAdapterUI GetPluginUISupport(string ident)
    {
      // Throws KeyNotFoundException for any name not registered in Initialize; keys are enum names
      // such as "Session".
      return myCollection[ident];
    }

    private void Initialize(object context)
    {      
      // Indexer assignment means a repeated identifier would replace the earlier entry rather than
      // throw.
      myCollection = new Dictionary<string, IPluginAdapterUI>();
      myCollection[PluginAdapterID.OperationsManager.ToString()] = new OperationsManagerAdapterUI(context);      
      myCollection[PluginAdapterID.IOManager.ToString()] = new IOManagerAdapterUI(context);
      myCollection[PluginAdapterID.RuleManager.ToString()] = new RuleManagerAdapterUI(context);
      myCollection[PluginAdapterID.Session.ToString()] = new SessionAdapterUI(context);
    }
  }
}
