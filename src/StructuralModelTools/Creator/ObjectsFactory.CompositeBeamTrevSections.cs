/*
 * Converts composite-beam cross-section parameter sets from the open model into cross sections
 * built by a CssFactory, with one private converter per shape variant. Every converter follows the
 * same path. It reads named double values from the parameter object with GetDoubleValue, then
 * looks up the element referenced under "Material" with GetReferenceElement. It passes that
 * reference, with the creator, model, reference map and message list, to GetMaterial. Finally it
 * hands the doubles, the caller's material, the resolved material, the constants 1 and 2 and the
 * result of XRefAdapter.ToDefaultImplementation on the parameter object to one factory creation
 * method. The converters keep no state of their own, and the using alias here lets
 * CrossSectionParameter name the open-model type directly.
 */
using CrossSectionParameter = SyneLin.OpenModel.CrossSection.CrossSectionParameter;

namespace StructuralModelTools.Creator
{
    using SyneLin.OpenModel;
    using System;

    public partial class ObjectsFactory
    {
        /// <summary>
        /// Builds a section through CreateCompHotRolledWeld from eight values, passed in the order
        /// they are read: hc1, tw, tuw, bwp, tp, ha, hc2, hb. It differs from
        /// ConvertCompositeBeamTrevResR in three ways: the third value comes from "tuw" instead of
        /// "twr", no "ht" or "wctb" is read, and tp goes fifth rather than ninth. The material
        /// argument from the caller and the one resolved from the parameter's "Material" key are
        /// both passed, first the caller's and then the resolved one.
        /// </summary>
        private GALVENO.StructModel.Libraries.CrossSection.ICrossSection
            ConvertCompositeBeamTrevResR1(StructuralModelCreator creator,OpenModel openModel,ReferenceElementMap refMap,SyneLin.OpenModel.Message.OpenMessages messages, GALVENO.StructModel.Libraries.CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, GALVENO.StructModel.Libraries.Material.IMaterial material)
        {
               var dh =   GetDoubleValue(openObj1, "hc1");
               var dtw =  GetDoubleValue(openObj1, "tw"); 
               var dtuw = GetDoubleValue(openObj1, "tuw");
               var dwp =  GetDoubleValue(openObj1, "bwp");
                var dtp =  GetDoubleValue(openObj1, "tp");
                var dh0 =  GetDoubleValue(openObj1, "ha");
                var dh1 =  GetDoubleValue(openObj1, "hc2");
                var dh2 =  GetDoubleValue(openObj1, "hb");

               // The reference element must be fetched first because GetMaterial takes it as an
               // argument alongside the key "Material".
               var     refel = GetReferenceElement(openObj1, "Material");
               // The as cast yields null instead of throwing when GetMaterial returns something
               // that is not an IMaterial, and that null would then reach the factory as the
               // second material.
               GALVENO.StructModel.Libraries.Material.IMaterial  myMat1 = GetMaterial(this, creator, openObj1, "Material",refel,openModel,refMap, messages) as GALVENO.StructModel.Libraries.Material.IMaterial;


            // The trailing 1 and 2 are the same literals every converter here passes, and the last
            // argument wraps the parameter object itself through
            // XRefAdapter.ToDefaultImplementation.
            return myCssFactory.CreateCompHotRolledWeld(
                                    dh,
                                    dtw,
                                    dtuw,
                                    dwp,
                                    dtp,
                                    dh0,
                                    dh1,
                                    dh2,
                material,
                myMat1,1,2, SyneLin.OpenModel.Convert.XRefAdapter.ToDefaultImplementation(openObj1));
        }

        /// <summary>
        /// Builds a section through CreateComp with ten doubles in this order: hc1, tw, twr, bwp,
        /// ha, hc2, hb, ht, tp, wctb. Here tp is read and passed ninth, after ht, unlike the
        /// hot-rolled-weld variant where it comes fifth. The local names dh, dh0 to dh3 do not
        /// follow the keys' letters, so match a position in the call to its key by reading the
        /// assignment, not the name.
        /// </summary>
        private GALVENO.StructModel.Libraries.CrossSection.ICrossSection
   ConvertCompositeBeamTrevResR(StructuralModelCreator creator, OpenModel openModel, ReferenceElementMap  refMap, SyneLin.OpenModel.Message.OpenMessages messages,  GALVENO.StructModel.Libraries.CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, GALVENO.StructModel.Libraries.Material.IMaterial material)
        {
            var dh = GetDoubleValue(openObj1, "hc1");
            var dtw = GetDoubleValue(openObj1, "tw");
            var dtuw = GetDoubleValue(openObj1, "twr");
            var dwp = GetDoubleValue(openObj1, "bwp");
            var dh0 = GetDoubleValue(openObj1, "ha");
            var dh1 = GetDoubleValue(openObj1, "hc2");
            var dh2 = GetDoubleValue(openObj1, "hb");
            var dh3 = GetDoubleValue(openObj1, "ht");
            var dtp = GetDoubleValue(openObj1, "tp");
            var dw = GetDoubleValue(openObj1, "wctb");

            var refel = GetReferenceElement(openObj1, "Material");
             
            // Same material resolution as every converter here, so a change to how the second
            // material is found has to be repeated in each method.
            GALVENO.StructModel.Libraries.Material.IMaterial myMat1 = GetMaterial(this, creator, openObj1, "Material",refel,openModel,refMap, messages) as GALVENO.StructModel.Libraries.Material.IMaterial;
            // CreateComp is also called by ConvertCompositeBeamTrev, but with eleven doubles
            // there, so only the count and order of the positional doubles decide which factory
            // parameters each value lands in; reordering dtp or dw shifts dimensions silently.
            return myCssFactory.CreateComp(   dh ,
                                              dtw ,
                                              dtuw ,
                                              dwp ,
                                              dh0 ,
                                              dh1 ,
                                              dh2 ,
                                              dh3 ,
                                              dtp ,
                                              dw ,
                                              material ,
                                              myMat1 ,
                1 ,2, SyneLin.OpenModel.Convert.XRefAdapter.ToDefaultImplementation(openObj1));
        }

        /// <summary>
        /// Builds an I-shaped composite section through CreateCompI from eleven doubles. It is
        /// identical to ConvertCompositeBeamTrevResI except that its last dimension comes from
        /// "wd2" instead of "wc". Both converters read tw2 and wd, which none of the other shapes
        /// use.
        /// </summary>
        private GALVENO.StructModel.Libraries.CrossSection.ICrossSection
    ConvertCompositeBeamTrevResI1(StructuralModelCreator creator, OpenModel openModel, ReferenceElementMap  refMap, SyneLin.OpenModel.Message.OpenMessages messages,  GALVENO.StructModel.Libraries.CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, GALVENO.StructModel.Libraries.Material.IMaterial material)
        {
            var dh = GetDoubleValue(openObj1, "hc1");
            var dtw = GetDoubleValue(openObj1, "tw");
            var dtuw = GetDoubleValue(openObj1, "twr");
            var dwp = GetDoubleValue(openObj1, "bwp");
            var dtp = GetDoubleValue(openObj1, "tp");
            var dh0 = GetDoubleValue(openObj1, "ha");
            // The "wd" value is held in dh1 but is passed third to CreateCompI, right after tw and
            // before twr, so its read position and call position differ.
            var dh1 = GetDoubleValue(openObj1, "wd");
            var dw = GetDoubleValue(openObj1, "tw2");
            var dh2 = GetDoubleValue(openObj1, "hb");
            var dh3 = GetDoubleValue(openObj1, "ht");
            var dw1 = GetDoubleValue(openObj1, "wd2");

            var refel = GetReferenceElement(openObj1, "Material");
             
            GALVENO.StructModel.Libraries.Material.IMaterial myMat1 = GetMaterial(this, creator, openObj1, "Material",refel,openModel,refMap, messages) as GALVENO.StructModel.Libraries.Material.IMaterial;
            // Call order is hc1, tw, wd, twr, bwp, tp, ha, tw2, hb, ht, wd2. It differs from the
            // reading order in two places: wd moves up to third, and tw2 sits eighth after ha
            // instead of seventh.
            return myCssFactory.CreateCompI(  dh,
                                              dtw,
                                              dh1,
                                              dtuw,
                                              dwp,
                                              dtp,
                                              dh0,
                                              dw,
                                              dh2,
                                              dh3,
                                              dw1,
                                              material, 
                                              myMat1,
                                              1, 2, SyneLin.OpenModel.Convert.XRefAdapter.ToDefaultImplementation(openObj1));
        }

        /// <summary>
        /// Builds an I-shaped composite section through CreateCompI with the same keys and argument
        /// order as ConvertCompositeBeamTrevResI1. The one exception is the final dimension, read
        /// from "wc" rather than "wd2".
        /// </summary>
        private GALVENO.StructModel.Libraries.CrossSection.ICrossSection
ConvertCompositeBeamTrevResI(StructuralModelCreator creator, OpenModel openModel, ReferenceElementMap  refMap, SyneLin.OpenModel.Message.OpenMessages messages,  GALVENO.StructModel.Libraries.CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, GALVENO.StructModel.Libraries.Material.IMaterial material)
        {
            var dh = GetDoubleValue(openObj1, "hc1");
            var dtw = GetDoubleValue(openObj1, "tw");
            var dtuw = GetDoubleValue(openObj1, "twr");
            var dwp = GetDoubleValue(openObj1, "bwp");
            var dtp = GetDoubleValue(openObj1, "tp");
            var dh0 = GetDoubleValue(openObj1, "ha");
            var dh1 = GetDoubleValue(openObj1, "wd");
            var dw = GetDoubleValue(openObj1, "tw2");
            var dh2 = GetDoubleValue(openObj1, "hb");
            var dh3 = GetDoubleValue(openObj1, "ht");
            // This "wc" lookup is the only line that separates this converter from its "wd2"
            // counterpart; the rest of the body must stay in step with it.
            var dw1 = GetDoubleValue(openObj1, "wc");

            var refel = GetReferenceElement(openObj1, "Material");
             
            GALVENO.StructModel.Libraries.Material.IMaterial myMat1 = GetMaterial(this, creator, openObj1, "Material",refel,openModel,refMap, messages) as GALVENO.StructModel.Libraries.Material.IMaterial;
            // Arguments go in the same reordered sequence as the other CreateCompI call: hc1, tw,
            // wd, twr, bwp, tp, ha, tw2, hb, ht, wc.
            return myCssFactory.CreateCompI(  dh,
                                              dtw,
                                              dh1,
                                              dtuw,
                                              dwp,
                                              dtp,
                                              dh0,
                                              dw,
                                              dh2,
                                              dh3,
                                              dw1,
                                              material,
                                              myMat1,
                1, 2, SyneLin.OpenModel.Convert.XRefAdapter.ToDefaultImplementation(openObj1));
        }

        /// <summary>
        /// Builds a section through CreateComp with eleven doubles and no "twr" value, passed in
        /// reading order: hc1, tw, bwp, tp, ha, wd, hb, ht, wt, wc, wctb. It is the only converter
        /// here that reads "wt" together with both "wc" and "wctb".
        /// </summary>
        private GALVENO.StructModel.Libraries.CrossSection.ICrossSection
            ConvertCompositeBeamTrev(StructuralModelCreator creator, OpenModel openModel, ReferenceElementMap  refMap, SyneLin.OpenModel.Message.OpenMessages messages,  GALVENO.StructModel.Libraries.CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, GALVENO.StructModel.Libraries.Material.IMaterial material)
        {
            var dh = GetDoubleValue(openObj1, "hc1");
            var dtw = GetDoubleValue(openObj1, "tw");
            var dwp = GetDoubleValue(openObj1, "bwp");
            var dtp = GetDoubleValue(openObj1, "tp");
            var dh0 = GetDoubleValue(openObj1, "ha");
            var dh1 = GetDoubleValue(openObj1, "wd");
            var dh2 = GetDoubleValue(openObj1, "hb");
            var dh3 = GetDoubleValue(openObj1, "ht");
            var dw = GetDoubleValue(openObj1, "wt");
            var dw1 = GetDoubleValue(openObj1, "wc");
            var dw2 = GetDoubleValue(openObj1, "wctb");

            var refel = GetReferenceElement(openObj1, "Material");
             
            GALVENO.StructModel.Libraries.Material.IMaterial myMat1 = GetMaterial(this, creator, openObj1, "Material",refel,openModel,refMap, messages) as GALVENO.StructModel.Libraries.Material.IMaterial;
                 return myCssFactory.CreateComp(   dh ,
                                              dtw ,
                                              dwp ,
                                              dtp ,
                                              dh0 ,
                                              dh1 ,
                                              dh2 ,
                                              dh3 ,
                                              dw ,
                                              dw1 ,
                                              dw2 ,
                                              material, 
                                              myMat1,
                1, 2, SyneLin.OpenModel.Convert.XRefAdapter.ToDefaultImplementation(openObj1));
        }

        /// <summary>
        /// Builds a section through CreateCompT from seven doubles, passed in reading order: hc1,
        /// tw, bwp, tp, bs1, w, wctb. No height values beyond hc1 are read, so ha, hb and ht play
        /// no part in this shape.
        /// </summary>
        private GALVENO.StructModel.Libraries.CrossSection.ICrossSection
   ConvertCompositeBeamTresT(StructuralModelCreator creator, OpenModel openModel,ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages, GALVENO.StructModel.Libraries.CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, GALVENO.StructModel.Libraries.Material.IMaterial material)
        {
            var dh = GetDoubleValue(openObj1, "hc1");
            var dtw = GetDoubleValue(openObj1, "tw");
            var dwp = GetDoubleValue(openObj1, "bwp");
            var dtp = GetDoubleValue(openObj1, "tp");
            // Reads "bs1" and "w", while the trapezoid converter that also calls CreateCompT reads
            // "bsl" and "wl"; the keys are matched exactly as written.
            var dw = GetDoubleValue(openObj1, "bs1");
            var dw1 = GetDoubleValue(openObj1, "w");
            var dw2 = GetDoubleValue(openObj1, "wctb");

            var refel = GetReferenceElement(openObj1, "Material");
             GALVENO.StructModel.Libraries.Material.IMaterial myMat1 = GetMaterial(this, creator, openObj1, "Material", refel, openModel, refMap, messages) as GALVENO.StructModel.Libraries.Material.IMaterial;
            return myCssFactory.CreateCompT(   dh,
                                               dtw,
                                               dwp,
                                               dtp,
                                               dw,
                                               dw1,
                                               dw2,
                                               material,myMat1,
                1, 2, SyneLin.OpenModel.Convert.XRefAdapter.ToDefaultImplementation(openObj1));
        }

        /// <summary>
        /// Builds a section through CreateCompT from six doubles: hc, tw, bwp, tp, bsl, wl. That is
        /// one fewer than ConvertCompositeBeamTresT, which adds "wctb". No "ha", "hb" or "ht"
        /// values are read.
        /// </summary>
        private GALVENO.StructModel.Libraries.CrossSection.ICrossSection
   ConvertCompositeBeamTrapezoid(StructuralModelCreator creator, OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages, GALVENO.StructModel.Libraries.CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, GALVENO.StructModel.Libraries.Material.IMaterial material)
        {
            // The only converter here that reads "hc" instead of "hc1" for its first height.
            var dh = GetDoubleValue(openObj1, "hc");
            var dtw = GetDoubleValue(openObj1, "tw");
            var dwp = GetDoubleValue(openObj1, "bwp");
            var dtp = GetDoubleValue(openObj1, "tp");
            var dw = GetDoubleValue(openObj1, "bsl");
            var dw1 = GetDoubleValue(openObj1, "wl");
            var refel = GetReferenceElement(openObj1, "Material");
             
            GALVENO.StructModel.Libraries.Material.IMaterial myMat1 = GetMaterial(this, creator, openObj1, "Material",refel,openModel,refMap, messages) as GALVENO.StructModel.Libraries.Material.IMaterial;
            return myCssFactory.CreateCompT(   dh ,
                                               dtw,
                                               dwp,
                                               dtp,
                                               dw,
                                               dw1,
                                               material, myMat1,
                1, 2, SyneLin.OpenModel.Convert.XRefAdapter.ToDefaultImplementation(openObj1));
        }

        /// <summary>
        /// Builds a section through CreateCompTLeft from ten doubles, passed in reading order: hc1,
        /// tw, bwp, tp, ha, bsl, hb, ht, wl, wc. It shares "bsl" and "wl" with the trapezoid
        /// converter and adds the three heights ha, hb and ht plus "wc".
        /// </summary>
        private GALVENO.StructModel.Libraries.CrossSection.ICrossSection
    ConvertCompositeBeamTLeft(StructuralModelCreator creator, OpenModel openModel,ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages,  GALVENO.StructModel.Libraries.CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, GALVENO.StructModel.Libraries.Material.IMaterial material)
        {
            var dh = GetDoubleValue(openObj1, "hc1");
            var dtw = GetDoubleValue(openObj1, "tw");
            var dwp = GetDoubleValue(openObj1, "bwp");
            var dtp = GetDoubleValue(openObj1, "tp");
            var dh0 = GetDoubleValue(openObj1, "ha");
            var dw = GetDoubleValue(openObj1, "bsl");
            // The value of "hb" is stored in dh1 and "ht" in dh2, one index lower than in the
            // other converters where "ha" takes dh0 and "hb" takes dh2.
            var dh1 = GetDoubleValue(openObj1, "hb");
            var dh2 = GetDoubleValue(openObj1, "ht");
            var dw1 = GetDoubleValue(openObj1, "wl");
            var dw2 = GetDoubleValue(openObj1, "wc");
             
            var refel = GetReferenceElement(openObj1, "Material");

             
            GALVENO.StructModel.Libraries.Material.IMaterial myMat1 = GetMaterial(this, creator, openObj1, "Material",refel,openModel,refMap, messages) as GALVENO.StructModel.Libraries.Material.IMaterial;
            // Arguments keep reading order, so dh1 ("hb") and dh2 ("ht") sit seventh and eighth,
            // and the caller's material is passed before the resolved one as in every other
            // converter.
            return myCssFactory.CreateCompTLeft(   dh,
                                                   dtw,
                                                   dwp,
                                                   dtp,
                                                   dh0,
                                                   dw,
                                                   dh1,
                                                   dh2,
                                                   dw1,
                                                   dw2,
                                                   material,myMat1,
                1, 2, SyneLin.OpenModel.Convert.XRefAdapter.ToDefaultImplementation(openObj1));
        }
    }
}
