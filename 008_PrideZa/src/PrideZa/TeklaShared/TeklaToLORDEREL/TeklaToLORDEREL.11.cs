/*
 * Builds parametric cross-section objects for three profile families from a catalogue profile's
 * parameter list, one builder per family. Each builder takes a fresh id from the shared
 * nextParameterId counter, attaches the material and profile name, and reads parameters from
 * pp.aProfileItemParameters by fixed position, scaling each by 0.001. Two of the scaled values go
 * back to the caller through the ref arguments. Four values are passed to SetParamIsection on the
 * section being returned. Which positions are read, and whether AngleCalculator.Calculate is
 * involved, depends on whether subType equals the family's constant or falls to the default
 * branch.
 */
using Autofac;
using CI.Geometry2D;
using SyneLin.OpenModel;
using SyneLin.OpenModel.BIM;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Result;
using PrideZa.BimApi;
using PrideZa.BimImporter.Extension;
using PrideZa.Plugin;
using PrideZa.TeklaShared.TeklaToLORDEREL;
using PrideZa.TeklaShared.TeklaToLORDEREL.ResultsExtraction;
using PrideZa.TeklaShared.TeklaToLORDEREL.Utilities;
using MathNet.Spatial.Euclidean;
using System.Collections;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using CrossSection = SyneLin.OpenModel.CrossSection.CrossSection;
using SyneLin.OpenModel.Message;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Model.UI;
using PrideZa.TeklaShared.Entities;
using Tekla.Structures.Datatype;
using static PrideZa.TeklaShared.TeklaToLORDEREL.TeklaToLORDEREL;
using PrideZa.BimImporter.Core;
using PrideZa.TeklaShared.LinkTo;
using PrideZa.BIM.Common;
using PrideZa.BimApi.Rebar;
using Tekla.Structures.Model.Operations;
using static Tekla.Structures.Model.ModelObject;
using Point = SyneLin.OpenModel.Geometry2D.Point;
using Tekla.Structures.Plugins;
using LORDERELVector3D = SyneLin.OpenModel.Geometry3D.Vector3D;
using Singletons;


namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
	public partial class TeklaToLORDEREL
	{
		/// <summary>
		/// Each constant is a numeric cast into the subtype enum, so it can serve as a case label
		/// in the switch statements below.
		/// </summary>
		private const ProfileItem.ProfileItemSubTypeEnum ProfileSubType17001 = (ProfileItem.ProfileItemSubTypeEnum)17001;
		private const ProfileItem.ProfileItemSubTypeEnum ProfileSubType18001 = (ProfileItem.ProfileItemSubTypeEnum)18001;
		private const ProfileItem.ProfileItemSubTypeEnum ProfileSubType19001 = (ProfileItem.ProfileItemSubTypeEnum)19001;

		/// <summary>
		/// Shared by all three builders: each call takes the current value as the section id, then
		/// advances it. Two builds in a row starting at 5 get ids 5 and 6, and the counter ends at
		/// 7.
		/// </summary>
		private int nextParameterId;        

        /// <summary>
        /// Any subType other than ProfileSubType17001, including values from unrelated families,
        /// takes the default branch. Both branches assign webThickness and flangeThickness, so the
        /// caller always receives both.
        /// </summary>
        private CrossSection BuildSectionType17001(LibraryProfileItem item, Hashtable ht, SyneLin.OpenModel.Material.Material material, ParametricProfileItem pp, ProfileItem.ProfileItemSubTypeEnum subType, ref double webThickness, ref double flangeThickness)
        {
            CrossSectionParameter crossSectionParameter = new CrossSectionParameter();
            // Post-increment means the id is the value before the bump.
            crossSectionParameter.Id = nextParameterId++;
            crossSectionParameter.Material = new ReferenceElement(material);
            crossSectionParameter.Name = item.ProfileName;

            CrossSectionParameter crossSection = crossSectionParameter;

            // The matching subtype reads positions 0–3. The default branch reads positions 0–3 and
            // 7, so the list needs at least 8 entries or indexing throws.
            switch (subType) 
            {
                case ProfileSubType17001:                 
                    // The as-cast yields null for an entry of another type, and reading Value on
                    // it then throws.
                    ProfileItemParameter tee_A = pp.aProfileItemParameters[0] as ProfileItemParameter;
                    ProfileItemParameter tee_B = pp.aProfileItemParameters[1] as ProfileItemParameter;
                    ProfileItemParameter tee_T1 = pp.aProfileItemParameters[2] as ProfileItemParameter;
                    ProfileItemParameter tee_T2 = pp.aProfileItemParameters[3] as ProfileItemParameter;

                    // Scaling by 0.001 turns a catalogue value of 12 into 0.012, and the same
                    // factor applies to every value read here.
                    flangeThickness = tee_A.Value * 0.001;
                    double teeB = tee_B.Value * 0.001;
                    double teeT1 = tee_T1.Value * 0.001;
                    webThickness = tee_T2.Value * 0.001;

                    IdeaRepository.Models.Import.CrossSectionExtension.SetParamIsection(crossSection, flangeThickness, webThickness, teeB, teeT1);
                    break;

                default:
                    ProfileItemParameter tees_E1 = pp.aProfileItemParameters[0] as ProfileItemParameter;
                    ProfileItemParameter tees_E2 = pp.aProfileItemParameters[1] as ProfileItemParameter;
                    ProfileItemParameter tees_F1 = pp.aProfileItemParameters[2] as ProfileItemParameter;
                    ProfileItemParameter tees_F2 = pp.aProfileItemParameters[3] as ProfileItemParameter;
                    ProfileItemParameter tees_R5 = pp.aProfileItemParameters[7] as ProfileItemParameter;

                    flangeThickness = tees_E1.Value * 0.001;
                    double teesE2 = tees_E2.Value * 0.001;
                    double teesF1 = tees_F1.Value * 0.001;
                    double teesF2 = tees_F2.Value * 0.001;
                    double teesR5 = tees_R5.Value * 0.001;
                    // Here webThickness is the result of AngleCalculator.Calculate on the
                    // positions 7 and 3 values, not a direct read. The positions 0, 1 and 2 values
                    // are passed straight through.
                    webThickness = AngleCalculator.Calculate(teesR5, teesF2);

                    // Argument order matches the matching branch: flangeThickness, webThickness,
                    // then the two remaining scaled values.
                    IdeaRepository.Models.Import.CrossSectionExtension.SetParamIsection(crossSection, flangeThickness, webThickness, teesE2, teesF1);
                    break;

            }
            
            return crossSectionParameter;
        }

        /// <summary>
        /// Same shape as the 17001 builder. The default branch reads up to position 6, so it needs
        /// at least 7 entries. Any non-matching subType falls to default.
        /// </summary>
        private CrossSection BuildSectionType18001(LibraryProfileItem item, Hashtable ht, SyneLin.OpenModel.Material.Material material, ParametricProfileItem pp, ProfileItem.ProfileItemSubTypeEnum subType, ref double webThickness, ref double flangeThickness)
        {
            CrossSectionParameter crossSectionParameter = new CrossSectionParameter();
            crossSectionParameter.Id = nextParameterId++;
            crossSectionParameter.Material = new ReferenceElement(material);
            crossSectionParameter.Name = item.ProfileName;

            CrossSectionParameter crossSection = crossSectionParameter;

            switch (subType) 
            {
                 // Position 2 is skipped. Positions 0, 1, 3 and 4 are read, so at least 5 entries
                 // are required.
                 case ProfileSubType18001:
                    ProfileItemParameter u_H = pp.aProfileItemParameters[0] as ProfileItemParameter;
                    ProfileItemParameter u_B = pp.aProfileItemParameters[1] as ProfileItemParameter;
                    ProfileItemParameter u_tf = pp.aProfileItemParameters[3] as ProfileItemParameter;
                    ProfileItemParameter u_r = pp.aProfileItemParameters[4] as ProfileItemParameter;
  				    
				    // The position 0 value is written to flangeThickness and the position 3 value
				    // to webThickness, as the code assigns them.
				    flangeThickness = u_H.Value * 0.001;
                    double u_Width = u_B.Value * 0.001;
                    webThickness = u_tf.Value * 0.001;
                    double u_Root = u_r.Value * 0.001;

                    IdeaRepository.Models.Import.CrossSectionExtension.SetParamIsection(crossSection, flangeThickness, webThickness, u_Width, u_Root);
                    break;

                default:
                    // Positions 2 and 4 are skipped. Position 3 feeds only the AngleCalculator
                    // call, not SetParamIsection directly.
                    ProfileItemParameter us_A = pp.aProfileItemParameters[0] as ProfileItemParameter;
                    ProfileItemParameter us_B = pp.aProfileItemParameters[1] as ProfileItemParameter;
                    ProfileItemParameter us_D = pp.aProfileItemParameters[3] as ProfileItemParameter;
                    ProfileItemParameter us_F = pp.aProfileItemParameters[5] as ProfileItemParameter;
                    ProfileItemParameter us_G = pp.aProfileItemParameters[6] as ProfileItemParameter;

                    flangeThickness = us_A.Value * 0.001;
                    double us_Width = us_B.Value * 0.001;
                    double us_D_value = us_D.Value * 0.001;
                    double us_F_value = us_F.Value * 0.001;
                    double us_G_value = us_G.Value * 0.001;
                    // The argument order here is position 5 then position 3, the reverse of their
                    // reading order above. For example, stored values 10 and 20 become
                    // Calculate(0.010, 0.020).
                    webThickness = AngleCalculator.Calculate(us_F_value, us_D_value);

                    IdeaRepository.Models.Import.CrossSectionExtension.SetParamIsection(crossSection, flangeThickness, webThickness, us_Width, us_G_value);
                    break;

            }

            return crossSectionParameter;
        }

        /// <summary>
        /// Same pattern as the two builders above. The matching branch needs 4 entries, and the
        /// default branch reads up to position 5 and so needs 6.
        /// </summary>
        private CrossSection BuildSectionType19001(LibraryProfileItem item, Hashtable ht, SyneLin.OpenModel.Material.Material material, ParametricProfileItem pp, ProfileItem.ProfileItemSubTypeEnum subType, ref double webThickness, ref double flangeThickness)
        {
            CrossSectionParameter crossSectionParameter = new CrossSectionParameter();
            crossSectionParameter.Id = nextParameterId++;
            crossSectionParameter.Material = new ReferenceElement(material);
            crossSectionParameter.Name = item.ProfileName;

            CrossSectionParameter crossSection = crossSectionParameter;

            switch (subType) 
            {
                 // The position 2 value goes to SetParamIsection as its last argument, while
                 // position 3 becomes webThickness.
                 case ProfileSubType19001:
                    ProfileItemParameter u_H = pp.aProfileItemParameters[0] as ProfileItemParameter;
                    ProfileItemParameter u_B = pp.aProfileItemParameters[1] as ProfileItemParameter;
                    ProfileItemParameter u_tw = pp.aProfileItemParameters[2] as ProfileItemParameter;
                    ProfileItemParameter u_tf = pp.aProfileItemParameters[3] as ProfileItemParameter;
  				    
                    flangeThickness = u_H.Value * 0.001;
                    double u_Width = u_B.Value * 0.001;
                    double u_tWeb = u_tw.Value * 0.001;
                    webThickness = u_tf.Value * 0.001;

                    IdeaRepository.Models.Import.CrossSectionExtension.SetParamIsection(crossSection, flangeThickness, webThickness, u_Width, u_tWeb);
                    break;
                
                default:
                    // Position 4 is skipped. Position 3 is read but only reaches SetParamIsection
                    // through the AngleCalculator result.
                    ProfileItemParameter _h = pp.aProfileItemParameters[0] as ProfileItemParameter;
                    ProfileItemParameter _b = pp.aProfileItemParameters[1] as ProfileItemParameter;
                    ProfileItemParameter _tw = pp.aProfileItemParameters[2] as ProfileItemParameter;
                    ProfileItemParameter _tf = pp.aProfileItemParameters[3] as ProfileItemParameter;
                    ProfileItemParameter _r = pp.aProfileItemParameters[5] as ProfileItemParameter;  

                    flangeThickness = _h.Value * 0.001;
                    double Width = _b.Value * 0.001;
                    double tw = _tw.Value * 0.001;
                    double tf = _tf.Value * 0.001;
                    double r = _r.Value * 0.001;
                    // Calculate takes the position 5 value first and position 3 second. With
                    // stored 8 and 14 the call is Calculate(0.008, 0.014).
                    webThickness = AngleCalculator.Calculate(r, tf);

                    IdeaRepository.Models.Import.CrossSectionExtension.SetParamIsection(crossSection, flangeThickness, webThickness, Width, tw);
                    break;

            }          

            // The returned object already carries the id, material, name and the parameters set by
            // SetParamIsection.
            return crossSectionParameter;
        }

    }
}
