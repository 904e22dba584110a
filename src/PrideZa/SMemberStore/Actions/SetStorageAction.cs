using PrideZa.SMemberModel;
using PrideZa.SMemberStore.States;
using Redux;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>
	/// An action that carries the storage the store takes in place of its current one, with the
	/// changes made to reach it.
	/// </summary>
	public class SetStorageAction : IAction
	{
		public ContainerStorageImmutable Storage { get; set; }

		public ChangeLogger ChangeLogger { get; set; }
	}
}
