/*
 * Looks up a single action button asynchronously from its descriptor.
 */
using System.Threading.Tasks;
using PrideZa.PluginSystem.Common;
using PrideZa.PluginSystem.PluginList.Descriptors;

namespace PrideZa.PluginSystem.UseCase;

public interface IPluginActionButtons
{
    Task<PluginActionButton> GetActionButton(ActionButtonDescriptor descriptor);
}
