using App.Singletons;
using SyneLin.OpenModel.Connection;
using Tekla.Structures.Model;

namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
	public partial class TeklaToLORDEREL
	{
		/// <summary>Finds the descriptor entry whose cutting part is the beam being converted.</summary>
		private sealed class BeamConversionState
		{
			public Beam Beam2;

			internal bool IsCurrentPart(CuttingPartInfo info) => info.CuttingPart.Identifier.Equals(Beam2.Identifier);
		}

		private sealed class PolyBeamConversionState
		{
			public PolyBeam PolyBeam2;

			internal bool IsCurrentPart(CuttingPartInfo info) => info.CuttingPart.Identifier.Equals(PolyBeam2.Identifier);
		}

		/// <summary>Finds the connection member (named by its Tekla ID) that the found part cuts.</summary>
		private sealed class BeamPlateSearchContext
		{
			public CuttingPartInfo Reference;

			internal bool IsCutMember(BeamData beamData) => beamData.Name == Reference.ModifiedObject.Identifier.ID.ToString();
		}

		private sealed class PolyBeamPlateSearchContext
		{
			public CuttingPartInfo Reference;

			internal bool IsCutMember(BeamData beamData) => beamData.Name == Reference.ModifiedObject.Identifier.ID.ToString();
		}
	}
}
