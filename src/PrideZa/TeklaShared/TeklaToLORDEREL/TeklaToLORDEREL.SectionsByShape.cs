/*
 * Builds SyneLin cross-section parameter objects from a Tekla library profile and its parameter
 * table, with one builder per profile shape family. Each builder creates a CrossSectionParameter,
 * takes the next componentCounter value as its Id, links the given material and copies the profile
 * name. Because the counter is shared, every call uses up one id. Values read from paArray are
 * unboxed as double and scaled by 0.001, which turns millimetres into metres; a non-double entry
 * makes the cast throw. The overall height and width in metres come back through the ref H and B
 * arguments, alongside the returned section.
 */
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;
using PrideZa.Diagnostics;
using PrideZa.Plugin;
using System;
using System.Collections;
using Tekla.Structures.Catalogs;

namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
	public partial class TeklaToLORDEREL
	{
		private CrossSection CreateCoupledSection(LibraryProfileItem profile, Hashtable paArray, Material material, ref double H, ref double B)
		{
			CrossSectionParameter crossSectionParameter = new CrossSectionParameter();
			// Post-increment: this section takes the current counter value, and the next builder
			// called gets a value one higher.
			crossSectionParameter.Id = componentCounter++;
			crossSectionParameter.Material = new ReferenceElement(material);
			crossSectionParameter.Name = profile.ProfileName;
			CrossSectionParameter crossSectionParameter2 = crossSectionParameter;
			// H comes from ParameterKeyC and B from ParameterKeyB. For example, 300 and 200 in the
			// table give H 0.3 and B 0.2.
			H = (double)paArray[ParameterKeyC] * 0.001;
			B = (double)paArray[ParameterKeyB] * 0.001;
			double num = (double)paArray[FlangeThicknessKey] * 0.001;
			double num2 = (double)paArray[ShapeKey] * 0.001;
			if (profile.ProfileItemSubType == ProfileItem.ProfileItemSubTypeEnum.PROFILE_I_WELDED_SYMMETRICAL)
			{
				string text = "BK_Batch_Limit_of_half_pipe_for_Halfpipe_change_into_User";
				// Dividing by 0.001 turns the metre value back into millimetres for the message
				// parameter, so 0.01 becomes 10.
				double num3 = num / 0.001;
				string text2 = Msg.InfoAboutAction(text, Msg.AddParamToInfoMsg(ref num3, "BK_Batch_millimetre"));
				string text3 = "BK_Batch_Limit_of_half_pipe_for_Halfpipe_change_into_User";
				num3 = num2 / 0.001;
				string text4 = Msg.InfoAboutAction(text3, Msg.AddParamToInfoMsg(ref num3, "BK_Batch_millimetre"));
				// The width is reduced by two thicknesses: with B 0.2 and a thickness of 0.01 the
				// factory receives 0.18. Because B is a ref argument, the caller also sees the
				// reduced value.
				B -= 2.0 * num;
				CrossSectionFactory.FillWeldedI(crossSectionParameter2, H, B, num2, num);
			}
			else
			{
				double num4 = (double)paArray[InnerWidthKey] * 0.001;
				double num5 = (double)paArray[CountKey] * 0.001;
				// The literal 0.001 is a fixed 1 mm argument placed between the InnerWidthKey
				// value and the CountKey value.
				CrossSectionFactory.FillCssSteelChannel(crossSectionParameter2, H, B, num2, num, num4, 0.001, num5);
			}
			return crossSectionParameter2;
		}

		private CrossSection CreateBoxSection(LibraryProfileItem profile, Hashtable paArray, Material material, ref double H, ref double B)
		{
			CrossSectionParameter crossSectionParameter = new CrossSectionParameter();
			crossSectionParameter.Id = componentCounter++;
			crossSectionParameter.Material = new ReferenceElement(material);
			crossSectionParameter.Name = profile.ProfileName;
			H = (double)paArray[ParameterKeyC] * 0.001;
			B = (double)paArray[ParameterKeyB] * 0.001;
			double number = (double)paArray[FlangeThicknessKey] * 0.001;
			double num = (double)paArray[ShapeKey] * 0.001;
			double num2 = (double)paArray[InnerWidthKey] * 0.001;
			double rIn = (double)paArray[CountKey] * 0.001;
			CrossSectionFactory.FillBox(crossSectionParameter, H, B, num, number, num2, 0.001, rIn, false);
			return crossSectionParameter;
		}

		private CrossSection CreateTaperedSection(LibraryProfileItem profile, Hashtable paArray, Material material, ref double H, ref double B)
		{
			CrossSectionParameter crossSectionParameter = new CrossSectionParameter();
			crossSectionParameter.Id = componentCounter++;
			crossSectionParameter.Material = new ReferenceElement(material);
			crossSectionParameter.Name = profile.ProfileName;
			B = (double)paArray[ParameterKeyB] * 0.001;
			// For PROFILE_P_SQUARE only ParameterKeyB is read, so H equals B. Other subtypes read
			// H from ParameterKeyC.
			if (profile.ProfileItemSubType == ProfileItem.ProfileItemSubTypeEnum.PROFILE_P_SQUARE)
			{
				H = B;
			}
			else
			{
				H = (double)paArray[ParameterKeyC] * 0.001;
			}
			double num = (double)paArray[LengthKey] * 0.001;
			double num2 = (double)paArray[SlopeKey] * 0.001;
			// The difference SlopeKey minus LengthKey is kept only when it exceeds 0.001;
			// otherwise 1 mm is used. For example, 30 and 10 mm give 0.02, while 10.5 and 10 mm
			// give 0.0005, which is raised to 0.001. A negative difference is also raised to
			// 0.001.
			double num3 = (num2 - num > 0.001) ? (num2 - num) : 0.001;
			// The same 1 mm floor is applied to the SlopeKey value on its own.
			double num4 = (num2 > 0.001) ? num2 : 0.001;
			CrossSectionFactory.FillCssRectangleHollow(crossSectionParameter, B, H, num, num3, num4, 0.001);
			return crossSectionParameter;
		}

		private CrossSection CreateTubeSection(LibraryProfileItem profile, Hashtable paArray, Material material, ref double H, ref double B)
		{
			CrossSectionParameter crossSectionParameter = new CrossSectionParameter();
			crossSectionParameter.Id = componentCounter++;
			crossSectionParameter.Material = new ReferenceElement(material);
			crossSectionParameter.Name = profile.ProfileName;
			H = (double)paArray[ParameterKeyC] * 0.001;
			B = (double)paArray[ParameterKeyB] * 0.001;
			double num = (double)paArray[DiameterKey] * 0.001;
			_ = (double)paArray[TaperKey];
			double num2 = (double)paArray[InnerWidthKey] * 0.001;
			double num3 = (double)paArray[CountKey] * 0.001;
			CrossSectionFactory.FillCssSteelAngle(crossSectionParameter, H, B, num, num2, num3, 0.001, false, false);
			return crossSectionParameter;
		}

		private CrossSection CreateRoundSection(LibraryProfileItem profile, Hashtable paArray, Material material, ref double H, ref double B)
		{
			CrossSectionParameter crossSectionParameter = new CrossSectionParameter();
			crossSectionParameter.Id = componentCounter++;
			crossSectionParameter.Material = new ReferenceElement(material);
			crossSectionParameter.Name = profile.ProfileName;
			B = (double)paArray[ParameterKeyB] * 0.001;
			_ = (double)paArray[LengthKey];
			_ = (double)paArray[OffsetKey];
			H = (double)paArray[ParameterKeyC] * 0.001;
			return crossSectionParameter;
		}

		private CrossSection CreateAngleSection(LibraryProfileItem profile, Hashtable paArray, Material material, ref double H, ref double B)
		{
			CrossSectionParameter crossSectionParameter = new CrossSectionParameter();
			crossSectionParameter.Id = componentCounter++;
			crossSectionParameter.Material = new ReferenceElement(material);
			crossSectionParameter.Name = profile.ProfileName;
			// H is taken from DiameterKey2 and B copies it, so the caller receives equal height
			// and width.
			H = (double)paArray[DiameterKey2] * 0.001;
			double num = (double)paArray[TypeKey] * 0.001;
			B = H;
			// The factory receives half of H, for example 0.05 for a 100 mm table value, with the
			// TypeKey value in metres as the next argument.
			CrossSectionFactory.FillCssSteelCircularHollow(crossSectionParameter, 0.5 * H, num);
			return crossSectionParameter;
		}

		private CrossSection CreateChannelSection(LibraryProfileItem profile, Hashtable paArray, Material material, ref double H, ref double B)
		{
			CrossSectionParameter crossSectionParameter = new CrossSectionParameter();
			crossSectionParameter.Id = componentCounter++;
			crossSectionParameter.Material = new ReferenceElement(material);
			crossSectionParameter.Name = profile.ProfileName;
			// The keys are swapped compared with the other builders: H comes from ParameterKeyB
			// and B from ParameterKeyC.
			H = (double)paArray[ParameterKeyB] * 0.001;
			B = (double)paArray[ParameterKeyC] * 0.001;
			CrossSectionFactory.FillRectangle(crossSectionParameter, H, B);
			// After the factory fills the rectangle, it is turned by π/2, a quarter turn.
			crossSectionParameter.CrossSectionRotation = Math.PI / 2.0;
			return crossSectionParameter;
		}

		private CrossSection CreateFlatBarSection(LibraryProfileItem profile, Hashtable paArray, Material material, ref double H, ref double B)
		{
			CrossSectionParameter crossSectionParameter = new CrossSectionParameter();
			crossSectionParameter.Id = componentCounter++;
			crossSectionParameter.Material = new ReferenceElement(material);
			crossSectionParameter.Name = profile.ProfileName;
			H = (double)paArray[DiameterKey2] * 0.001;
			B = H;
			// FillCircle receives the full H, not half of it as in CreateAngleSection.
			CrossSectionFactory.FillCircle(crossSectionParameter, H);
			return crossSectionParameter;
		}

		private CrossSection CreateIShapeSection(LibraryProfileItem profile, Hashtable paArray, Material material, ref double H, ref double B)
		{
			CrossSectionParameter crossSectionParameter = new CrossSectionParameter();
			crossSectionParameter.Id = componentCounter++;
			crossSectionParameter.Material = new ReferenceElement(material);
			crossSectionParameter.Name = profile.ProfileName;
			H = (double)paArray[ParameterKeyC] * 0.001;
			B = (double)paArray[ParameterKeyB] * 0.001;
			double num = (double)paArray[ShapeKey] * 0.001;
			double num2 = (double)paArray[FlangeThicknessKey] * 0.001;
			double num3 = (double)paArray[InnerWidthKey] * 0.001;
			double num4 = (double)paArray[CountKey] * 0.001;
			// This value and the two 1E-05 literals that follow are passed as 0.01 mm in metre
			// units.
			double num5 = 1E-05;
			// InnerWidthKey and CountKey values of 1 mm or less are raised to 0.001, so a 0 in the
			// table becomes 0.001.
			num3 = (num3 > 0.001) ? num3 : 0.001;
			num4 = (num4 > 0.001) ? num4 : 0.001;
			CrossSectionFactory.FillCssIarc(crossSectionParameter, H, B, num, num2, num3, num4, num5, 1E-05, 1E-05, false);
			return crossSectionParameter;
		}
	}
}
