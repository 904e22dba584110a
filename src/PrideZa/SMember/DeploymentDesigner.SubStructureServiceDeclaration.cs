using PrideZa.SMemberStore.Services;

namespace PrideZa.SMember
{
    internal partial class DeploymentDesigner : ISubStructureService
    {
    }
}
