using System.Threading.Tasks;
using GALVENO.StructModel.Structure;
using PrideZa.SMemberModel;
using SyneLin;

namespace PrideZa.Store.Services
{
	/// <summary>Makes the connection design project of a connection point of the model.</summary>
	public interface IConnProjectCreator
	{
		/// <summary>Makes the connection design of the connection point, read from the storage given, in the project.</summary>
		Task CreateIdeaConInConnectionPointAsync(IIdeaProject project, ContainerStorageImmutable storage, IConnectionPoint connectionPoint, bool force);
	}
}
