namespace PrideZa.BimApi
{
	// Exchange-API data interface written from its callers in the BIM links (Tekla, Advance Steel).
	public interface IIdeaMember1D : IIdeaPersistentObject, IIdeaObjectConnectable
	{
		SyneLin.OpenModel.Model.Member1DType Type { get; }

		System.Collections.Generic.List<IIdeaElement1D> Elements { get; }

		IIdeaCrossSection CrossSection { get; }

		bool MirrorY { get; }

		bool MirrorZ { get; }

		IIdeaTaper Taper { get; }

		Alignment Alignment { get; }

		System.Collections.Generic.IEnumerable<Results.IIdeaResult> GetResults();
	}
}
