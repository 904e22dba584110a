/*
 * Builds the open model that the conversion fills and the materials that go into it.
 * CreateIDEAOpenModel starts a new model, stores the country code and clears the point, name and
 * cross-section parameter caches, so it has to run before any material is made. Concrete and steel
 * values are read from Advance Steel material data, with fixed fallbacks for missing values. They
 * are then put into the material class that matches the stored country code and added to the model
 * once per name. Material ids come from the shared NextConnectionId counter unless a material
 * conversion table is set, in which case the table supplies them by name.
 */
using System;
using System.Collections.Generic;

using SyneLin.OpenModel;
using SyneLin.OpenModel.Material;

namespace PrideZa.AdvanceSteel
{
    public partial class AdvanceSteelToLORDEREL
    {
        /// <summary>
        /// Exposes the same dictionary that AddNonConformityGuid fills, and that method records
        /// nothing while it is null. Each key maps to a list of guids, and one key can collect
        /// several guids, duplicates included.
        /// </summary>
        public IDictionary<string, IList<Guid>> NonConformity { get { return guidLookup; } set { guidLookup = value; } }

        /// <summary>
        /// Dictionary of section names
        /// </summary>
        public PrideZa.Plugin.ConversionDictionaryString TableCrossSection
        {
            get { return crossSectionTable; }
            set { crossSectionTable = value; }
        }

        /// <summary>
        /// Dictionary of material names
        /// </summary>
        public PrideZa.Plugin.ConversionDictionaryString TableMaterials
        {
            // When set, this table gives the id of every new concrete or steel material, looked up
            // by the material's name, in place of the counter value.
            get { return materialTable; }
            set { materialTable = value; }
        }

        /// <summary>
        /// Must run before the material methods, because it stores the country code that their
        /// switches read and clears caches left from an earlier run. The returned model has no
        /// materials yet, and its origin settings use the user cross-section conversion table and
        /// the same country code.
        /// </summary>
        public SyneLin.OpenModel.OpenModel CreateIDEAOpenModel(CountryCode countryCode)
        {
            this.countryCode = countryCode;

            // Create basic skeleton model
            // Enable to add material, regions, line connection 
            SyneLin.OpenModel.OpenModel om = new SyneLin.OpenModel.OpenModel();

            OriginSettings originSettings = new OriginSettings();
            originSettings.CrossSectionConversionTable = CrossSectionConversionTable.User;
            originSettings.CountryCode = countryCode;

            om.OriginSettings = originSettings;

            myPoint3D.Clear();

            nameById.Clear();

            CssParameterCache.Clear();

            return om;
        }

        //#########################################################################################
        /// <summary>
        /// Create concrete material from the Advance Steel material
        /// </summary>
        /// <param name="material">Advance Steel material</param>
        /// <returns>output of the cast concrete material</returns>
        private MatConcrete GetConcreteMaterial(SyneLin.OpenModel.OpenModel om_net, ASDataObjects.AstorBase.Material material)
        {
            // Eurocode concrete remains the result for any country code without its own case
            // below, and China also maps to it.
            MatConcrete cc_net3D = new MatConcreteEc2(); //entity to return 
            const double mSteel = 7850.0;

            // A missing modulus falls back to 210 before scaling, so it becomes 210 * 1e6 = 2.1e8.
            double W_E = material.ElasticModulus.GetValueOrDefault(210) * 1e6;
            double W_specific = 0.0;

            // UnitWeight is nullable, so a null value fails this test just like zero or a negative
            // value, and all of these give 7850. A weight of 7.85e-6 becomes 7.85e-6 * 1e9 = 7850.
            if (material.UnitWeight > 0)
            {
                W_specific = material.UnitWeight.Value * 1e9;
            }
            else
            {
                W_specific = mSteel;
            }

            switch (countryCode)
            {
                case CountryCode.ECEN:
                    cc_net3D = new MatConcreteEc2();
                    break;
                case CountryCode.American:
                    cc_net3D = new MatConcreteAISC();
                    break;
                case CountryCode.Canada:
                    cc_net3D = new MatConcreteCISC();
                    break;
                case CountryCode.Australia:
                    cc_net3D = new MatConcreteAUS();
                    break;
                case CountryCode.RUS:
                    cc_net3D = new MatConcreteRUS();
                    break;
                case CountryCode.CHN:
                    cc_net3D = new MatConcreteEc2();
                    break;
                case CountryCode.India:
                    cc_net3D = new MatConcreteIND();
                    break;
                case CountryCode.HKG:
                    cc_net3D = new MatConcreteHKG();
                    break;
            }

            if (cc_net3D != null)
            {
                // The counter advances even when the table below overrides this id or when an
                // existing material of the same name is returned instead.
                cc_net3D.Id = NextConnectionId++; // new ID in the LORDEREL Model
                cc_net3D.Name = material.getID();
                if (this.TableMaterials != null)
                {
                    cc_net3D.Id = TableMaterials.GetId(cc_net3D.Name);
                }

                cc_net3D.Poisson = 0.3;
                cc_net3D.UnitMass = W_specific;
                cc_net3D.E = W_E;
                // Only an exact zero triggers this fallback here; a negative modulus is kept as it
                // is.
                if(cc_net3D.E == 0)
                {
                    cc_net3D.E = 210e09;
                }

                // Dividing by 2.6 equals E / (2 * (1 + 0.3)), which matches the Poisson ratio set
                // above; 210e9 gives about 80.8e9.
                cc_net3D.G = cc_net3D.E / 2.6;
                cc_net3D.IsDefaultMaterial = true;

                // Concrete materials are unique by name. If one already exists, it is returned,
                // the object built here is dropped, and the first definition's values win.
                MatConcrete tempmc = om_net.MatConcrete.Find(o => o.Name == cc_net3D.Name);

                if (tempmc == null)
                {
                    om_net.MatConcrete.Add(cc_net3D);
                }
                else
                {
                    cc_net3D = tempmc;
                }
            }
            return cc_net3D;
        }
        /// <summary>
        /// Create steel material of the given name with default values
        /// </summary>
        /// <param name="name_matnew">material name</param>
        /// <returns>output of the cast steel material</returns>
        private MatSteel GetSteelMaterialByName(SyneLin.OpenModel.OpenModel om_net, string name_matnew)
        {
            // The Eurocode instance is only kept for a country code that has no case in
            // ApplySteelProperties.
            MatSteel cs_net3D = new MatSteelEc2(); //entity to return - material 

            // A material known only by name gets fixed modulus, ultimate strength, yield strength
            // and density. These go through the same country switch, naming and id rules as
            // materials read from Advance Steel.
            double W_E = 210e6;
            double W_strPlus = 430e6;
            double W_strMinus = 275e6;
            double W_weight = 7850;

            double PoissonCoeff = 0.30;

            return ApplySteelProperties(om_net, name_matnew, cs_net3D, W_E, W_strPlus, W_strMinus, W_weight, PoissonCoeff);
        }
        private MatSteel GetSteelMaterial(SyneLin.OpenModel.OpenModel om_net, ASDataObjects.AstorBase.Material material)
        {
            MatSteel cs_net3D = new MatSteelEc2(); //entity to return - material 

            // Each value falls back on its own: a missing ultimate stress gives 430e6, and a
            // missing yield stress gives 275e6.
            double W_E = material.ElasticModulus.GetValueOrDefault(210) * 1e6;

            double W_strPlus;
            if (material.UltimateStress.HasValue)
            {
                W_strPlus = material.UltimateStress.Value * 1e6;
            }
            else
            {
                W_strPlus = 430e6;
            }
            double W_strMinus;
            if (material.YieldStress.HasValue)
            {
                W_strMinus = material.YieldStress.Value * 1e6;
            }
            else
            {
                W_strMinus = 275e6;
            }

            double W_weight;

            if (material.UnitWeight > 0)
            {
                W_weight = material.UnitWeight.Value * 1e9;
            }
            else
            {
                W_weight = 7850;
            }

            double PoissonCoeff = 0.30;

            // The material's id string becomes the model name, so two Advance Steel materials with
            // the same id share one model material.
            return ApplySteelProperties(om_net, material.getID(), cs_net3D, W_E, W_strPlus, W_strMinus, W_weight, PoissonCoeff);
        }
        /// <summary>
        /// Set the steel material according to the country code and add it to the model
        /// </summary>
        /// <param name="name_matnew">material name</param>
        /// <param name="cs_net3D">default material</param>
        /// <param name="E">modulus of elasticity</param>
        /// <param name="W_strPlus">strength</param>
        /// <param name="W_strMinus">strength</param>
        /// <param name="W_weight">steel specific weight kg/m3</param>
        /// <param name="PoissonCoeff">in [ ]</param>
        /// <returns></returns>
        private MatSteel ApplySteelProperties(SyneLin.OpenModel.OpenModel om_net, string name_matnew,
            MatSteel cs_net3D, double E, double W_strPlus, double W_strMinus, double W_weight, double PoissonCoeff)
        {
            // W_strPlus goes to the ultimate strength and W_strMinus to the yield strength of the
            // country class. For Eurocode, fu40 and fy40 get the same two values, and Russia uses
            // the minimum fields. A country code with no case keeps the passed-in instance with no
            // strength set.
            switch (countryCode)
            {
                case CountryCode.ECEN:
                    MatSteelEc2 matnew = new MatSteelEc2();
                    matnew.fu = W_strPlus;
                    matnew.fy = W_strMinus;
                    matnew.fu40 = W_strPlus;
                    matnew.fy40 = W_strMinus;
                    cs_net3D = matnew;
                    break;
                case CountryCode.American:
                    MatSteelAISC matnew1 = new MatSteelAISC();
                    matnew1.Fy = W_strMinus;
                    matnew1.Fu = W_strPlus;
                    cs_net3D = matnew1;
                    break;
                case CountryCode.Canada:
                    MatSteelCISC matnew2 = new MatSteelCISC();
                    matnew2.Fy = W_strMinus;
                    matnew2.Fu = W_strPlus;
                    cs_net3D = matnew2;
                    break;
                case CountryCode.Australia:
                    MatSteelAUS matnew3 = new MatSteelAUS();
                    matnew3.Fy = W_strMinus;
                    matnew3.Fu = W_strPlus;
                    cs_net3D = matnew3;
                    break;
                case CountryCode.RUS:
                    MatSteelRUS matnew4 = new MatSteelRUS();
                    matnew4.Fy_Min = W_strMinus;
                    matnew4.Fu_Min = W_strPlus;
                    cs_net3D = matnew4;
                    break;
                case CountryCode.CHN:
                    MatSteelCHN matnew5 = new MatSteelCHN();
                    matnew5.Fy = W_strMinus;
                    matnew5.Fu = W_strPlus;
                    cs_net3D = matnew5;
                    break;
                case CountryCode.HKG:
                    MatSteelHKG matnew7 = new MatSteelHKG();
                    matnew7.Fy = W_strMinus;
                    matnew7.Fu = W_strPlus;
                    cs_net3D = matnew7;
                    break;
                case CountryCode.India:
                    MatSteelIND matnew6 = new MatSteelIND();
                    matnew6.Fy = W_strMinus;
                    matnew6.Fu = W_strPlus;
                    cs_net3D = matnew6;
                    break;
            }
            cs_net3D.IsDefaultMaterial = true;
            if (cs_net3D != null)
            {
                // As with concrete, the counter advances even when the table or an existing
                // material of the same name replaces this id.
                cs_net3D.Id = NextConnectionId++; // new ID in the OM Model
                cs_net3D.Name = name_matnew;
                if (this.TableMaterials != null)
                {
                    cs_net3D.Id = TableMaterials.GetId(cs_net3D.Name);
                }

                cs_net3D.Poisson = PoissonCoeff; //in [ ]
                cs_net3D.UnitMass = W_weight;
                cs_net3D.E = E;

                // Zero and negative moduli both fall back to 210e9 here, unlike the concrete path,
                // which replaces only zero.
                if (cs_net3D.E <= 0)
                {
                    cs_net3D.E = 210e09;
                }

                // The shear modulus uses the isotropic relation; with Poisson 0.3 and E 210e9 this
                // is 210e9 / 2.6, about 80.8e9.
                cs_net3D.G = cs_net3D.E / (2.0 * (1.0 + PoissonCoeff));

                // The lookup by name keeps one steel material per name, so later calls with that
                // name get the first one added.
                MatSteel tempmc = om_net.MatSteel.Find(o => o.Name == cs_net3D.Name);

                if (tempmc == null)
                {
                    om_net.MatSteel.Add(cs_net3D);
                }
                else
                {
                    cs_net3D = tempmc;
                }
            }
            return cs_net3D;
        }

        /// <summary>
        /// Records key under tk_uniqueID, creating a list the first time the id is seen and
        /// appending to the stored list after that. Nothing is recorded when no lookup dictionary
        /// is set.
        /// </summary>
        private void AddNonConformityGuid(Guid key, string tk_uniqueID)
        {
            if (this.guidLookup != null)
            {
                IList<Guid> currentNewParts;
                if (guidLookup.TryGetValue(tk_uniqueID, out currentNewParts))
                {
                    if (currentNewParts == null)
                    {
                        currentNewParts = new List<Guid>();
                    }
                    currentNewParts.Add(key);
                }
                else
                {
                    List<Guid> currentNewParts2 = new List<Guid>();
                    currentNewParts2.Add(key);
                    currentNewParts = currentNewParts2;
                    guidLookup.Add(tk_uniqueID, currentNewParts);
                }
            }
        }
        /// <summary>
        /// Runs three joint steps in this order on the same model: single connections, then grouped
        /// connections, then HandleUnJoinedSelected, which receives only the model.
        /// </summary>
        public void AddConnectionToOpenModel(SyneLin.OpenModel.OpenModel openStructModel, PrideZa.CADCommon.SelectionDescriptor selection)
        {
            this.CreateSingleConnectionJoint(openStructModel, selection);

            this.CreateGroupConnectionJoints(openStructModel, selection);

            this.HandleUnJoinedSelected(openStructModel);
        }
    }
}
