/*
 * Turns a Tekla parametric profile catalog entry into a SyneLin OpenModel cross section. It reads
 * the profile's parameters by position, scales lengths from millimetres to metres and fills a
 * hollow rectangle through CrossSectionFactory. Each of the three builders takes a fresh id from
 * the shared componentCounter, references the given material and copies the library profile name.
 * They differ in how many parameters they read and where the height comes from: a single h value,
 * or the larger of h1 and h2. The b value and the height are also written back through the ref
 * arguments for the caller.
 */
using System;
using System.Collections;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using Tekla.Structures.Catalogs;

namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
	public partial class TeklaToLORDEREL
	{
        /// <summary>
        /// The subtype enum is cast to int and compared with this code. Only this value selects the
        /// five-parameter constant-height layout in CreateSubTypeCrossSection; every other subtype
        /// takes the seven-parameter layout.
        /// </summary>
        private const int ConstantHeightSubType = 22001;

        /// <summary>
        /// Reads [b, tfs, tfi, h, alf] for subtype 22001, otherwise [b, tfs, tfi, h1, offset, h2,
        /// alf]. _height and _thick are always overwritten, so whatever the caller passed in is
        /// ignored.
        /// </summary>
        private SyneLin.OpenModel.CrossSection.CrossSection CreateSubTypeCrossSection(LibraryProfileItem prflTk_lib, Hashtable prflTk_ht, SyneLin.OpenModel.Material.Material crossSectionMaterial, ParametricProfileItem prflTk_prm, ProfileItem.ProfileItemSubTypeEnum prflTk_lb_type, ref double _height, ref double _thick)
        {
            SyneLin.OpenModel.CrossSection.CrossSectionParameter crsSec_thick = new SyneLin.OpenModel.CrossSection.CrossSectionParameter();
            // Post-increment gives this object the current counter value and then advances it.
            // Each call uses one id from the counter shared with the rest of the class, so the
            // order of calls decides the numbering.
            crsSec_thick.Id = componentCounter++;
            crsSec_thick.Material = new ReferenceElement(crossSectionMaterial);
            crsSec_thick.Name = prflTk_lib.ProfileName;

            if ((int)prflTk_lb_type == ConstantHeightSubType)
            {
                // Parameters are taken purely by position, and an index past the end of the list
                // throws. An entry that is not a ProfileItemParameter becomes null through the as
                // cast, and the Value read below then throws NullReferenceException.
                ProfileItemParameter prflTk_ht_b = prflTk_prm.aProfileItemParameters[0] as ProfileItemParameter;
                ProfileItemParameter prflTk_ht_tfs = prflTk_prm.aProfileItemParameters[1] as ProfileItemParameter;
                ProfileItemParameter prflTk_ht_tfi = prflTk_prm.aProfileItemParameters[2] as ProfileItemParameter;
                ProfileItemParameter prflTk_ht_h = prflTk_prm.aProfileItemParameters[3] as ProfileItemParameter;
                ProfileItemParameter prflTk_ht_alf = prflTk_prm.aProfileItemParameters[4] as ProfileItemParameter;

                _thick = prflTk_ht_b.Value * 0.001;            // multiple by 0.001 to convert milimeters to meters
                double tfs = prflTk_ht_tfs.Value * 0.001;   // multiple by 0.001 to convert milimeters to meters
                double tfi = prflTk_ht_tfi.Value * 0.001;   // multiple by 0.001 to convert milimeters to meters
                _height = prflTk_ht_h.Value * 0.001;             // multiple by 0.001 to convert milimeters to meters

                // Degrees to radians: for example 45 gives about 0.785.
                double _alfa = prflTk_ht_alf.Value * Math.PI / 180;     // alfa in radian
                // b and h arrive here already in metres; for example b = 300 and h = 500 give 0.3
                // and 0.5.
                CrossSectionFactory.FillCssRectangleHollow(crsSec_thick, _thick, _height, tfs, tfi);
            }
            else
            {
                // Seven-position layout, with offset sitting between h1 at index 3 and h2 at index
                // 5.
                ProfileItemParameter prflTk_ht_b = prflTk_prm.aProfileItemParameters[0] as ProfileItemParameter;
                ProfileItemParameter prflTk_ht_tfs = prflTk_prm.aProfileItemParameters[1] as ProfileItemParameter;
                ProfileItemParameter prflTk_ht_tfi = prflTk_prm.aProfileItemParameters[2] as ProfileItemParameter;
                ProfileItemParameter prflTk_ht_h1 = prflTk_prm.aProfileItemParameters[3] as ProfileItemParameter;
                ProfileItemParameter prflTk_ht_offset = prflTk_prm.aProfileItemParameters[4] as ProfileItemParameter;
                ProfileItemParameter prflTk_ht_h2 = prflTk_prm.aProfileItemParameters[5] as ProfileItemParameter;
                ProfileItemParameter prflTk_ht_alf = prflTk_prm.aProfileItemParameters[6] as ProfileItemParameter;

                _thick = prflTk_ht_b.Value * 0.001;            // multiple by 0.001 to convert milimeters to meters
                double tfs = prflTk_ht_tfs.Value * 0.001;   // multiple by 0.001 to convert milimeters to meters
                double tfi = prflTk_ht_tfi.Value * 0.001;   // multiple by 0.001 to convert milimeters to meters
                double h1 = prflTk_ht_h1.Value * 0.001;     // multiple by 0.001 to convert milimeters to meters
                // offset is kept in raw catalog units with no 0.001 scaling, unlike the lengths
                // around it.
                double offset = prflTk_ht_offset.Value;
                double h2 = prflTk_ht_h2.Value * 0.001;     // multiple by 0.001 to convert milimeters to meters

                double _alfa = prflTk_ht_alf.Value * Math.PI / 180;     // alfa in radian
                // A tapering section is reduced to its deeper end. For example h1 = 400 and h2 =
                // 600 become 0.4 and 0.6, so _height, both in the cross section and back at the
                // caller, is 0.6.
                _height = Math.Max(h2, h1);
                // Same fill call as the constant-height branch, so both branches produce the same
                // kind of shape.
                CrossSectionFactory.FillCssRectangleHollow(crsSec_thick, _thick, _height, tfs, tfi);
            }

            // The parameter object goes back as the base CrossSection type; the caller's _height
            // and _thick are already set by now.
            return crsSec_thick;
        }

        /// <summary>
        /// Nine-parameter layout [b, tfs, tfi, h, Rci, Rco, tw, offset, alf], with the height taken
        /// directly as in the 22001 branch above. The subtype argument does not change what this
        /// method does.
        /// </summary>
        private SyneLin.OpenModel.CrossSection.CrossSection CreateRectangularCrossSection(LibraryProfileItem prflTk_lib, Hashtable prflTk_ht, SyneLin.OpenModel.Material.Material crossSectionMaterial, ParametricProfileItem prflTk_prm, ProfileItem.ProfileItemSubTypeEnum prflTk_lb_type, ref double _height, ref double _thick)
        {
            SyneLin.OpenModel.CrossSection.CrossSectionParameter crsSec_thick = new SyneLin.OpenModel.CrossSection.CrossSectionParameter();
            crsSec_thick.Id = componentCounter++;
            crsSec_thick.Material = new ReferenceElement(crossSectionMaterial);
            crsSec_thick.Name = prflTk_lib.ProfileName;

            // Every index up to 8 is read, so the list must hold at least nine entries or the
            // lookup throws.
            ProfileItemParameter prflTk_ht_b = prflTk_prm.aProfileItemParameters[0] as ProfileItemParameter;
            ProfileItemParameter prflTk_ht_tfs = prflTk_prm.aProfileItemParameters[1] as ProfileItemParameter;
            ProfileItemParameter prflTk_ht_tfi = prflTk_prm.aProfileItemParameters[2] as ProfileItemParameter;
            ProfileItemParameter prflTk_ht_h = prflTk_prm.aProfileItemParameters[3] as ProfileItemParameter;
            ProfileItemParameter prflTk_ht_Rci = prflTk_prm.aProfileItemParameters[4] as ProfileItemParameter;
            ProfileItemParameter prflTk_ht_Rco = prflTk_prm.aProfileItemParameters[5] as ProfileItemParameter;
            ProfileItemParameter prflTk_ht_tw = prflTk_prm.aProfileItemParameters[6] as ProfileItemParameter;
            ProfileItemParameter prflTk_ht_offset = prflTk_prm.aProfileItemParameters[7] as ProfileItemParameter;
            ProfileItemParameter prflTk_ht_alf = prflTk_prm.aProfileItemParameters[8] as ProfileItemParameter;

            _thick = prflTk_ht_b.Value * 0.001;            // multiple by 0.001 to convert milimeters to meters
            double tfs = prflTk_ht_tfs.Value * 0.001;   // multiple by 0.001 to convert milimeters to meters
            double tfi = prflTk_ht_tfi.Value * 0.001;   // multiple by 0.001 to convert milimeters to meters
            _height = prflTk_ht_h.Value * 0.001;             // multiple by 0.001 to convert milimeters to meters
            // Rc_i, Rc_o, tw and offset stay in catalog units with no millimetre-to-metre scaling.
            double Rc_i = prflTk_ht_Rci.Value;
            double Rc_o = prflTk_ht_Rco.Value;
            double tw = prflTk_ht_tw.Value;
            double offset = prflTk_ht_offset.Value;

            double _alfa = prflTk_ht_alf.Value * Math.PI / 180;     // alfa in radian
            // The result is the same hollow rectangle as the other builders, driven only by b, h,
            // tfs and tfi.
            CrossSectionFactory.FillCssRectangleHollow(crsSec_thick, _thick, _height, tfs, tfi);

            return crsSec_thick;
        }

        /// <summary>
        /// Ten-parameter layout [b, tfs, tfi, h1, h2, Rci, Rco, tw, offset, alf]. Here h2 follows
        /// h1 directly, unlike the non-22001 branch of CreateSubTypeCrossSection, where offset sits
        /// between them.
        /// </summary>
        private SyneLin.OpenModel.CrossSection.CrossSection CreateExtendedCrossSection(LibraryProfileItem prflTk_lib, Hashtable prflTk_ht, SyneLin.OpenModel.Material.Material crossSectionMaterial, ParametricProfileItem prflTk_prm, ProfileItem.ProfileItemSubTypeEnum prflTk_lb_type, ref double _height, ref double _thick)
        {
            SyneLin.OpenModel.CrossSection.CrossSectionParameter crsSec_thick = new SyneLin.OpenModel.CrossSection.CrossSectionParameter();
            crsSec_thick.Id = componentCounter++;
            crsSec_thick.Material = new ReferenceElement(crossSectionMaterial);
            crsSec_thick.Name = prflTk_lib.ProfileName;

            ProfileItemParameter prflTk_ht_b = prflTk_prm.aProfileItemParameters[0] as ProfileItemParameter;
            ProfileItemParameter prflTk_ht_tfs = prflTk_prm.aProfileItemParameters[1] as ProfileItemParameter;
            ProfileItemParameter prflTk_ht_tfi = prflTk_prm.aProfileItemParameters[2] as ProfileItemParameter;
            ProfileItemParameter prflTk_ht_h1 = prflTk_prm.aProfileItemParameters[3] as ProfileItemParameter;
            ProfileItemParameter prflTk_ht_h2 = prflTk_prm.aProfileItemParameters[4] as ProfileItemParameter;
            ProfileItemParameter prflTk_ht_Rci = prflTk_prm.aProfileItemParameters[5] as ProfileItemParameter;
            ProfileItemParameter prflTk_ht_Rco = prflTk_prm.aProfileItemParameters[6] as ProfileItemParameter;
            ProfileItemParameter prflTk_ht_tw = prflTk_prm.aProfileItemParameters[7] as ProfileItemParameter;
            ProfileItemParameter prflTk_ht_offset = prflTk_prm.aProfileItemParameters[8] as ProfileItemParameter;
            ProfileItemParameter prflTk_ht_alf = prflTk_prm.aProfileItemParameters[9] as ProfileItemParameter;

            _thick = prflTk_ht_b.Value * 0.001;            // multiple by 0.001 to convert milimeters to meters
            double tfs = prflTk_ht_tfs.Value * 0.001;   // multiple by 0.001 to convert milimeters to meters
            double tfi = prflTk_ht_tfi.Value * 0.001;   // multiple by 0.001 to convert milimeters to meters
            double h1 = prflTk_ht_h1.Value * 0.001;     // multiple by 0.001 to convert milimeters to meters
            double h2 = prflTk_ht_h2.Value * 0.001;     // multiple by 0.001 to convert milimeters to meters
            double Rc_i = prflTk_ht_Rci.Value;
            double Rc_o = prflTk_ht_Rco.Value;
            double tw = prflTk_ht_tw.Value;
            double offset = prflTk_ht_offset.Value;

            double _alfa = prflTk_ht_alf.Value * Math.PI / 180;     // alfa in radian
            // The larger end height wins; equal heights give that value. For example h1 = 800 and
            // h2 = 500 give 0.8.
            _height = Math.Max(h2, h1);
            CrossSectionFactory.FillCssRectangleHollow(crsSec_thick, _thick, _height, tfs, tfi);

            return crsSec_thick;
        }
    }
}
