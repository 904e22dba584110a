/*
 * Data holder for one cross-section part: its construction stage, material, age and notational
 * size, each kept in a plain field behind a get/set property.
 */
namespace GALVENO.Prestress.TendonDesignerProject
{
    using System;
    using SyneLin.StructModel.Libraries.ConstructionStage;

    [Obsolete]
    public class CrossSectionPartInfo : ICrossSectionPartInfo
    {
        private IConstructionStage stage;
        private GALVENO.StructModel.Libraries.Material.IMaterial material;
        private double age;
        private double notationalH;

        public IConstructionStage Stage
        {
            get => 
                this.stage;
            set => 
                this.stage = value;
        }

        public GALVENO.StructModel.Libraries.Material.IMaterial Material
        {
            get => 
                this.material;
            set => 
                this.material = value;
        }

        /// <summary>
        /// No range check is made, so any double, including a negative value or NaN, is stored as
        /// given.
        /// </summary>
        public double Age
        {
            get => 
                this.age;
            set => 
                this.age = value;
        }

        /// <summary>
        /// Like Age, this value is stored unchecked, and nothing here converts or validates it.
        /// </summary>
        public double NotationalH
        {
            get => 
                this.notationalH;
            set => 
                this.notationalH = value;
        }
    }
}
