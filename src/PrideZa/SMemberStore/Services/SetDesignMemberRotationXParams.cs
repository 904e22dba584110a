using GALVENO.StructModel.Structure;

namespace PrideZa.SMemberStore.Services
{
	/// <summary>The design member whose elements turn about their x axis, with its end connection points.</summary>
	public class SetDesignMemberRotationXParams
	{
		public IDesignMemberInSubStructure DesignMemberInSubStructure { get; set; }

		public IConnectionPoint BeginConnectionPoint { get; set; }

		public IConnectionPoint EndConnectionPoint { get; set; }
	}
}
