/*
 * Defines property-grid view models for BIM items: a base class that adds no properties, plus
 * substructure and design-member models. Each subclass holds a list of child items, an Id and a
 * Name. Each returns Name from ToString. Each builds a "Properties" category with read-only Id and
 * Name rows.
 */
using PrideZa.Configurator.PropertyGridEditors;
using System.Collections.Generic;

namespace PrideZa.Configurator.ViewModels
{
    /// <summary>
    /// The base's BuildProperties adds nothing, so items typed only as BIMBaseClass register no
    /// properties.
    /// </summary>
    public class BIMBaseClass:PropertyGridViewModel
    {
        protected override void BuildProperties()
        {
            
        }
    }
    /// <summary>
    /// Class for substructure used in BIM
    /// </summary>
    public class SubStructureBIM : BIMBaseClass
    {
        /// <summary>
        /// Starts as an empty list, so reading it is null-free unless a caller assigns null.
        /// </summary>
        public List<BIMBaseClass> ModelItemsProp { get; set; } = new List<BIMBaseClass>();
        /// <summary>
        /// Constructor
        /// </summary>
        public SubStructureBIM() : base() { }
        /// <summary>
        /// Id and Name have internal setters, so only code in this assembly assigns them.
        /// </summary>
        public int Id { get; internal set; }
        public string Name { get; internal set; }
        /// <summary>
        /// Returns null when Name was never set.
        /// </summary>
        public override string ToString() => Name;
        /// <summary>
        /// Method for building properties
        /// </summary>
        protected override void BuildProperties()
        {
            // The category is added first, before the rows that are filed under DefaultCategory.
            this.AddCategory(DefaultCategory, "Properties");

            // SubStructure
            this.AddNumber(DefaultCategory, "Id", "Id", abstractWrapperPath: null, null, isReadOnly: true);
            this.AddString(DefaultCategory, "Name", "Name", abstractWrapperPath: null, null, isReadOnly: true);
        }
    }


    /// <summary>
    /// Class for Design member used in BIM
    /// </summary>
    public class DesignMemberBIM : BIMBaseClass
    {
        public List<BIMBaseClass> ModelItemsProp { get; set; } = new List<BIMBaseClass>();
        /// <summary>
        /// Constructor
        /// </summary>
        public DesignMemberBIM() : base() { }
        public int Id { get; internal set; }
        public string Name { get; internal set; }
        /// <summary>
        /// BuildProperties adds no row for RealMember, unlike Id and Name.
        /// </summary>
        public bool RealMember { get; internal set; }
        public override string ToString() => Name;
        /// <summary>
        /// Method for building properties
        /// </summary>
        protected override void BuildProperties()
        {
            this.AddCategory(DefaultCategory, "Properties");

            // Same read-only Id and Name rows as SubStructureBIM.
            this.AddNumber(DefaultCategory, "Id", "Id", abstractWrapperPath: null, null, isReadOnly: true);
            this.AddString(DefaultCategory, "Name", "Name", abstractWrapperPath: null, null, isReadOnly: true);
        }
    }
}
