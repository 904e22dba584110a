using GALVENO.StructModel.Loading;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>Puts the changed load on line in place of the load on line of the same id in the load case.</summary>
	public class UpdateLoadOnLineAction : LoadOnLineAction
	{
		public UpdateLoadOnLineAction(int poid, ILoadOnLine loadOnLine)
			: base(poid)
		{
			LoadOnLine = loadOnLine;
		}

		public ILoadOnLine LoadOnLine { get; }
	}
}
