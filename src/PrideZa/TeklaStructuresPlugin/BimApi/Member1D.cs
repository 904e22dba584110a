/*
 * A one-dimensional member made of element segments, with a cross-section reference, a persistence
 * token wrapping itself, and optional mirror, taper and alignment settings. Results are not
 * provided.
 */
using System.Collections.Generic;

using SyneLin.OpenModel.Model;

using PrideZa.BimApi;
using PrideZa.BimApi.Results;

using PrideZa.TeklaStructuresPlugin.Importers;
using PrideZa.TeklaStructuresPlugin.Results;
using PrideZa.TeklaStructuresPlugin.Utilities;

namespace PrideZa.TeklaStructuresPlugin.BimApi
{
	internal partial class Member1D : BimApiObject, IIdeaMember1D
	{
		public Member1D(IImportContext context, string no, List<IIdeaElement1D> elements, CrossSectionRecord cssNo) : base(context, no)
		{
			Token = new PersistenceToken(this);
			// The caller's list is stored as passed, so later changes to it show up here.
			Elements = elements;

			CrossSectionNo = cssNo;

			// The object ID is built from the shared constant and this object's Guid, joined by
			// ":".
			SetConObjectID(Constants.ConObjectGuid + ":" + Guid);
		}

		public Member1DType Type { get; set; }
		public List<IIdeaElement1D> Elements { get; set; }

		public override string Name { get; set; }

		/// <summary>
		/// Looked up again from `CrossSectionNo` on every read, so changing the record changes the
		/// result.
		/// </summary>
		public IIdeaCrossSection CrossSection => GetObject<IIdeaCrossSection>(CrossSectionNo);
		public CrossSectionRecord CrossSectionNo { get; set; }

		public IIdeaPersistenceToken Token { get; }

		public bool MirrorY { get; set; } = false;
		public bool MirrorZ { get; set; } = false;

		public IIdeaTaper Taper { get; set; } = null;
		public Alignment Alignment { get; set; } = null;

		/// <summary>
		/// Returns null rather than an empty sequence, so callers must check for null.
		/// </summary>
		public IEnumerable<IIdeaResult> GetResults() => null;
	}
}
