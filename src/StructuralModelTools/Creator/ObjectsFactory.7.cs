/*
 * Converts parametric cross-section definitions from an OpenModel CrossSectionParameter into
 * library cross-sections built by a CssFactory. Each converter reads its numeric dimensions from
 * the parameter object by keys obtained from ParameterKeys.Get. It then passes them, with the
 * supplied material, to the matching CssFactory create method and copies the source name onto the
 * result. The composite converters also resolve a second material from a reference element stored
 * under one shared key, through GetReferencedObject with the creator, model, reference map and
 * message sink they are given. The trapezoid converter needs none of that context and takes only
 * the factory, the parameter object and the material.
 */
using CI.BasicTypes;
using GALVENO.StructModel.Libraries.CrossSection;
using PrideZa_StructuralModelCreator.Extensions;
using PrideZa.Model;
using PrideZa.Model.Libraries.Material;
using SyneLin.OpenModel.CrossSection;
using PrideZa.Model.Libraries.Section;
using PrideZa.Model.Libraries.Section.CrossSectionParameter;
using Singletons;

namespace StructuralModelTools.Creator
{
	public partial class ObjectsFactory
	{
		/// <summary>
		/// Reads eleven dimensions and resolves the second material. It then builds the section
		/// with H passed before B, the same order in which they are read, and with the supplied
		/// material ahead of the resolved material1.
		/// </summary>
		private GALVENO.StructModel.Libraries.CrossSection.ICrossSection ConvertCompositeBeamRResT1(StructuralModelCreator creator,
			SyneLin.OpenModel.OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages,
			GALVENO.StructModel.Libraries.CrossSection.CssFactory myCssFactory,
			SyneLin.OpenModel.CrossSection.CrossSectionParameter openObj1, GALVENO.StructModel.Libraries.Material.IMaterial material)
		{
			// Each value is read by key as a double with no range or presence check here, so
			// whatever the parameter object returns goes to the factory unchanged.
			double H = openObj1.GetDoubleParameter( ParameterKeys.Get(7966));
			double B = openObj1.GetDoubleParameter( ParameterKeys.Get(30520));
			double TW = openObj1.GetDoubleParameter( ParameterKeys.Get(49215));
			double TF = openObj1.GetDoubleParameter( ParameterKeys.Get(48965));
			double TF1 = openObj1.GetDoubleParameter( ParameterKeys.Get(48972));
			double R = openObj1.GetDoubleParameter( ParameterKeys.Get(48977));
			double R1 = openObj1.GetDoubleParameter( ParameterKeys.Get(48982));
			double R2 = openObj1.GetDoubleParameter( ParameterKeys.Get(48985));
			double H7 = openObj1.GetDoubleParameter( ParameterKeys.Get(49006));
			double B7 = openObj1.GetDoubleParameter( ParameterKeys.Get(48992));
			double H8 = openObj1.GetDoubleParameter( ParameterKeys.Get(48359));
			// The as cast leaves openObject7 null when the value under this key is not a
			// ReferenceElement; both the key and this element are handed to GetReferencedObject.
			SyneLin.OpenModel.ReferenceElement openObject7 = openObj1.GetParameter(ParameterKeys.Get(49175)) as SyneLin.OpenModel.ReferenceElement; // ReferenceElement
			// The as cast makes material1 null whenever the resolved object is not an IMaterial,
			// and that null reaches the factory call below as is.
			var material1 = GetReferencedObject(creator, openObj1, ParameterKeys.Get(49175), openObject7, openModel, refMap, messages) as GALVENO.StructModel.Libraries.Material.IMaterial;
			// The trailing 1 and 2 are fixed arguments, and every composite converter in this file
			// passes the same pair after the two materials.
			var res = myCssFactory.CreateCompositeBeamRResT1( H, B, TW, TF, TF1, R, R1, R2, H7, B7, H8, material, material1, 1, 2);
			var name = openObj1.Name;
			// Assigning the name after creation gives the converted section openObj1.Name, so it
			// stays identifiable by the name it had in the open model.
			res.Name = name;
			return res;
		}
		/// <summary>
		/// Reads the same eleven keys into the same variables as ConvertCompositeBeamRResT1. The
		/// factory call differs: B is passed before H. Anyone aligning the two methods must keep
		/// each factory method's own argument order.
		/// </summary>
		private GALVENO.StructModel.Libraries.CrossSection.ICrossSection ConvertCompositeBeamRResT(StructuralModelCreator creator,
			SyneLin.OpenModel.OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages,
			GALVENO.StructModel.Libraries.CrossSection.CssFactory myCssFactory,
			SyneLin.OpenModel.CrossSection.CrossSectionParameter openObj1, GALVENO.StructModel.Libraries.Material.IMaterial material)
		{
			double H = openObj1.GetDoubleParameter( ParameterKeys.Get(7966));
			double B = openObj1.GetDoubleParameter( ParameterKeys.Get(30520));
			double TW = openObj1.GetDoubleParameter( ParameterKeys.Get(49215));
			double TF = openObj1.GetDoubleParameter( ParameterKeys.Get(48965));
			double TF1 = openObj1.GetDoubleParameter( ParameterKeys.Get(48972));
			double R = openObj1.GetDoubleParameter( ParameterKeys.Get(48977));
			double R1 = openObj1.GetDoubleParameter( ParameterKeys.Get(48982));
			double R2 = openObj1.GetDoubleParameter( ParameterKeys.Get(48985));
			double H7 = openObj1.GetDoubleParameter( ParameterKeys.Get(49006));
			double B7 = openObj1.GetDoubleParameter( ParameterKeys.Get(48992));
			double H8 = openObj1.GetDoubleParameter( ParameterKeys.Get(48359));
			SyneLin.OpenModel.ReferenceElement openObject7 = openObj1.GetParameter(ParameterKeys.Get(49175)) as SyneLin.OpenModel.ReferenceElement; // ReferenceElement
			var material1 = GetReferencedObject(creator, openObj1, ParameterKeys.Get(49175), openObject7, openModel, refMap, messages) as GALVENO.StructModel.Libraries.Material.IMaterial;
			// B leads here and H follows, the reverse of the order used for
			// CreateCompositeBeamRResT1 above.
			var res = myCssFactory.CreateCompositeBeamRResT( B, H, TW, TF, TF1, R, R1, R2, H7, B7, H8, material, material1, 1, 2);
			var name = openObj1.Name;
			res.Name = name;
			return res;
		}
		/// <summary>
		/// Reads only three values. B comes from the key the RResT converters use for H, H from the
		/// key they use for B, and B7 from the key they use for R. Keys are shared across shapes,
		/// so a variable name does not tell which key feeds it.
		/// </summary>
		private GALVENO.StructModel.Libraries.CrossSection.ICrossSection ConvertCompositeBeamPlate(StructuralModelCreator creator,
			SyneLin.OpenModel.OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages,
			GALVENO.StructModel.Libraries.CrossSection.CssFactory myCssFactory,
			SyneLin.OpenModel.CrossSection.CrossSectionParameter openObj1, GALVENO.StructModel.Libraries.Material.IMaterial material)
		{
			double B = openObj1.GetDoubleParameter( ParameterKeys.Get(7966));
			double H = openObj1.GetDoubleParameter( ParameterKeys.Get(30520));
			double B7 = openObj1.GetDoubleParameter( ParameterKeys.Get(48977));
			// The second material uses the same reference key as every other composite converter
			// in this file, so all composite shapes resolve it the same way.
			SyneLin.OpenModel.ReferenceElement openObject7 = openObj1.GetParameter(ParameterKeys.Get(49175)) as SyneLin.OpenModel.ReferenceElement; // ReferenceElement
			var material1 = GetReferencedObject(creator, openObj1, ParameterKeys.Get(49175), openObject7, openModel, refMap, messages) as GALVENO.StructModel.Libraries.Material.IMaterial;
			var res = myCssFactory.CreateCompositeBeamPlate( B, H, B7, material, material1, 1, 2);
			var name = openObj1.Name;
			res.Name = name;
			return res;
		}
		/// <summary>
		/// Reads seven dimensions, several under keys that carry other names elsewhere. The key
		/// read as TF1 in the RResT converters feeds R here, the one read as R feeds R1, the one
		/// read as R1 feeds TF, and the one read as B feeds BS1. Any change must be checked against
		/// each key, not the variable name.
		/// </summary>
		private GALVENO.StructModel.Libraries.CrossSection.ICrossSection ConvertCompositeBeamLLeft(StructuralModelCreator creator,
			SyneLin.OpenModel.OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages,
			GALVENO.StructModel.Libraries.CrossSection.CssFactory myCssFactory,
			SyneLin.OpenModel.CrossSection.CrossSectionParameter openObj1, GALVENO.StructModel.Libraries.Material.IMaterial material)
		{
			double HS = openObj1.GetDoubleParameter( ParameterKeys.Get(48929));
			double BS1 = openObj1.GetDoubleParameter( ParameterKeys.Get(30520));
			double BS2 = openObj1.GetDoubleParameter( ParameterKeys.Get(48939));
			double TF = openObj1.GetDoubleParameter( ParameterKeys.Get(48982));
			double TW = openObj1.GetDoubleParameter( ParameterKeys.Get(48960));
			double R = openObj1.GetDoubleParameter( ParameterKeys.Get(48972));
			double R1 = openObj1.GetDoubleParameter( ParameterKeys.Get(48977));
			SyneLin.OpenModel.ReferenceElement openObject7 = openObj1.GetParameter(ParameterKeys.Get(49175)) as SyneLin.OpenModel.ReferenceElement; // ReferenceElement
			var material1 = GetReferencedObject(creator, openObj1, ParameterKeys.Get(49175), openObject7, openModel, refMap, messages) as GALVENO.StructModel.Libraries.Material.IMaterial;
			var res = myCssFactory.CreateCompositeBeamLLeft( HS, BS1, BS2, TF, TW, R, R1, material, material1, 1, 2);
			var name = openObj1.Name;
			res.Name = name;
			return res;
		}
		/// <summary>
		/// The largest set in this file: thirteen dimensions, passed to CreateCompositeBeamIgenT in
		/// exactly the order they are read, followed by the two materials and the fixed 1 and 2.
		/// </summary>
		private GALVENO.StructModel.Libraries.CrossSection.ICrossSection ConvertCompositeBeamIgenT(StructuralModelCreator creator,
			SyneLin.OpenModel.OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages,
			GALVENO.StructModel.Libraries.CrossSection.CssFactory myCssFactory,
			SyneLin.OpenModel.CrossSection.CrossSectionParameter openObj1, GALVENO.StructModel.Libraries.Material.IMaterial material)
		{
			double HB7 = openObj1.GetDoubleParameter( ParameterKeys.Get(49034));
			double HB1 = openObj1.GetDoubleParameter( ParameterKeys.Get(49050));
			double B1 = openObj1.GetDoubleParameter( ParameterKeys.Get(49013));
			// V1 uses the key that feeds HS in ConvertCompositeBeamLLeft and BS1 in the box
			// converters, another case of one key serving differently named dimensions per shape.
			double V1 = openObj1.GetDoubleParameter( ParameterKeys.Get(48929));
			double S1 = openObj1.GetDoubleParameter( ParameterKeys.Get(48934));
			double V1E = openObj1.GetDoubleParameter( ParameterKeys.Get(49057));
			double B3 = openObj1.GetDoubleParameter( ParameterKeys.Get(49098));
			double B6 = openObj1.GetDoubleParameter( ParameterKeys.Get(49066));
			double B4 = openObj1.GetDoubleParameter( ParameterKeys.Get(48977));
			double H = openObj1.GetDoubleParameter( ParameterKeys.Get(48982));
			double A1 = openObj1.GetDoubleParameter( ParameterKeys.Get(48359));
			double HB = openObj1.GetDoubleParameter( ParameterKeys.Get(48972));
			double H3 = openObj1.GetDoubleParameter( ParameterKeys.Get(48960));
			SyneLin.OpenModel.ReferenceElement openObject7 = openObj1.GetParameter(ParameterKeys.Get(49175)) as SyneLin.OpenModel.ReferenceElement; // ReferenceElement
			var material1 = GetReferencedObject(creator, openObj1, ParameterKeys.Get(49175), openObject7, openModel, refMap, messages) as GALVENO.StructModel.Libraries.Material.IMaterial;
			var res = myCssFactory.CreateCompositeBeamIgenT( HB7, HB1, B1, V1, S1, V1E, B3, B6, B4, H, A1, HB, H3, material, material1, 1, 2);
			var name = openObj1.Name;
			res.Name = name;
			return res;
		}
		/// <summary>
		/// Reads twelve dimensions. It differs from ConvertCompositeBeamBox only by B3, which is
		/// read from its own key and passed between B2 and H1. The other keys and their positions
		/// in the factory call match the box converter one for one.
		/// </summary>
		private GALVENO.StructModel.Libraries.CrossSection.ICrossSection ConvertCompositeBeamBox1(StructuralModelCreator creator,
			SyneLin.OpenModel.OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages,
			GALVENO.StructModel.Libraries.CrossSection.CssFactory myCssFactory,
			SyneLin.OpenModel.CrossSection.CrossSectionParameter openObj1, GALVENO.StructModel.Libraries.Material.IMaterial material)
		{
			double BS1 = openObj1.GetDoubleParameter( ParameterKeys.Get(48929));
			double HS = openObj1.GetDoubleParameter( ParameterKeys.Get(48939));
			double BS2 = openObj1.GetDoubleParameter( ParameterKeys.Get(48946));
			double B1 = openObj1.GetDoubleParameter( ParameterKeys.Get(48934));
			double B2 = openObj1.GetDoubleParameter( ParameterKeys.Get(49098));
			double B3 = openObj1.GetDoubleParameter( ParameterKeys.Get(49110));
			double H1 = openObj1.GetDoubleParameter( ParameterKeys.Get(49105));
			double HL = openObj1.GetDoubleParameter( ParameterKeys.Get(49119));
			double A1 = openObj1.GetDoubleParameter( ParameterKeys.Get(30643));
			double HL1 = openObj1.GetDoubleParameter( ParameterKeys.Get(49093));
			double A = openObj1.GetDoubleParameter( ParameterKeys.Get(30674));
			double BS = openObj1.GetDoubleParameter( ParameterKeys.Get(49022));
			SyneLin.OpenModel.ReferenceElement openObject7 = openObj1.GetParameter(ParameterKeys.Get(49175)) as SyneLin.OpenModel.ReferenceElement; // ReferenceElement
			var material1 = GetReferencedObject(creator, openObj1, ParameterKeys.Get(49175), openObject7, openModel, refMap, messages) as GALVENO.StructModel.Libraries.Material.IMaterial;
			// Argument order mirrors the read order, so adding or moving a dimension means
			// changing both the reads and this call together.
			var res = myCssFactory.CreateCompositeBeamBox1( BS1, HS, BS2, B1, B2, B3, H1, HL, A1, HL1, A, BS, material, material1, 1, 2);
			var name = openObj1.Name;
			res.Name = name;
			return res;
		}
		/// <summary>
		/// Same keys and argument order as ConvertCompositeBeamBox1 with B3 left out, giving eleven
		/// dimensions ahead of the two materials.
		/// </summary>
		private GALVENO.StructModel.Libraries.CrossSection.ICrossSection ConvertCompositeBeamBox(StructuralModelCreator creator,
			SyneLin.OpenModel.OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages,
			GALVENO.StructModel.Libraries.CrossSection.CssFactory myCssFactory,
			SyneLin.OpenModel.CrossSection.CrossSectionParameter openObj1, GALVENO.StructModel.Libraries.Material.IMaterial material)
		{
			double BS1 = openObj1.GetDoubleParameter( ParameterKeys.Get(48929));
			double HS = openObj1.GetDoubleParameter( ParameterKeys.Get(48939));
			double BS2 = openObj1.GetDoubleParameter( ParameterKeys.Get(48946));
			double B1 = openObj1.GetDoubleParameter( ParameterKeys.Get(48934));
			double B2 = openObj1.GetDoubleParameter( ParameterKeys.Get(49098));
			double H1 = openObj1.GetDoubleParameter( ParameterKeys.Get(49105));
			double HL = openObj1.GetDoubleParameter( ParameterKeys.Get(49119));
			double A1 = openObj1.GetDoubleParameter( ParameterKeys.Get(30643));
			double HL1 = openObj1.GetDoubleParameter( ParameterKeys.Get(49093));
			double A = openObj1.GetDoubleParameter( ParameterKeys.Get(30674));
			double BS = openObj1.GetDoubleParameter( ParameterKeys.Get(49022));
			SyneLin.OpenModel.ReferenceElement openObject7 = openObj1.GetParameter(ParameterKeys.Get(49175)) as SyneLin.OpenModel.ReferenceElement; // ReferenceElement
			var material1 = GetReferencedObject(creator, openObj1, ParameterKeys.Get(49175), openObject7, openModel, refMap, messages) as GALVENO.StructModel.Libraries.Material.IMaterial;
			// Without B3, H1 follows B2 directly, which shifts every later argument one place
			// earlier than in CreateCompositeBeamBox1.
			var res = myCssFactory.CreateCompositeBeamBox( BS1, HS, BS2, B1, B2, H1, HL, A1, HL1, A, BS, material, material1, 1, 2);
			var name = openObj1.Name;
			res.Name = name;
			return res;
		}
		/// <summary>
		/// Static because it uses no instance state and no model context. No second material is
		/// resolved, so only the supplied material is passed, and nothing is looked up through a
		/// reference map or reported to a message sink.
		/// </summary>
		private static GALVENO.StructModel.Libraries.CrossSection.ICrossSection ConvertTrapezoid(GALVENO.StructModel.Libraries.CrossSection.CssFactory myCssFactory,
			SyneLin.OpenModel.CrossSection.CrossSectionParameter openObj1, GALVENO.StructModel.Libraries.Material.IMaterial material)
		{
			double B1 = openObj1.GetDoubleParameter( ParameterKeys.Get(48458));
			double B = openObj1.GetDoubleParameter( ParameterKeys.Get(49222));
			double H = openObj1.GetDoubleParameter( ParameterKeys.Get(49239));
			// B1 is read first but passed last, after B and H, so the read order and the
			// CreateTrapezoid argument order differ here.
			var res = myCssFactory.CreateTrapezoid( B, H, B1, material);
			var name = openObj1.Name;
			res.Name = name;
			return res;
		}
	}
}
