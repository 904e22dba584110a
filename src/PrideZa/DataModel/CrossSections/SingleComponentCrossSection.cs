using PrideZa.DataModel.Common;
using PrideZa.DataModel.CrossSections.Shapes;
using PrideZa.DataModel.Materials;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace PrideZa.DataModel.CrossSections
{
    /// <summary>
    /// Single component cross sections are those available in LORDEREL standalone application and defined by a single shape together with a material.
    /// </summary>
    public record SingleComponentCrossSection : CrossSection
    {
        #region Properties

        /// <summary>
        /// Shape of the cross-section.
        /// </summary>
        public required Shape Shape
        {
            // Shape and Material are required, so an object initializer must set both. The cloning
            // constructor is marked SetsRequiredMembers so record copies and with expressions
            // compile without setting them again.
            get => GetRef<Shape>(nameof(Shape));
            init => SetRef(value, nameof(Shape));
        }

        /// <summary>
        /// Material of the cross-section.
        /// </summary>
        public required MaterialBase Material
        {
            // Neither Shape nor Material has a field in this record. Both are stored and read by
            // name through GetRef and SetRef.
            get => GetRef<MaterialBase>(nameof(Material));
            init => SetRef(value, nameof(Material));
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Cloning constructor.
        /// </summary>
        /// <param name="original">Instance from which to copy data.</param>
        [SetsRequiredMembers]
        protected SingleComponentCrossSection(SingleComponentCrossSection original) : base(original)
        {
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SingleComponentCrossSection() : base()
        {
        }

        #endregion
    }
}
