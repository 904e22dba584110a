/*
 * Fills Open Model cross-section parameter objects from structural-model cross-sections built on
 * two welded box shape variants. Each converter receives the target and the source as untyped
 * objects and checks both types. It copies name and id, resolves the material of the first
 * cross-section component into an Open Model reference through the creator and the shared
 * reference map, then appends the shape's dimensions as named double parameters. Both methods
 * return true on every path, so a type mismatch leaves the target untouched without signalling
 * failure to the caller.
 */
namespace StructuralModelTools.Creator
{
    using CI.DataModel;
    using CI.Geometry2D;
    using CI.Geometry3D;
    using CI.ProjectData;
    using GALVENO.StructModel.Libraries.CrossSection;
    using GALVENO.StructModel.Libraries.Material;
    using SyneLin.OpenModel;
    using SyneLin.OpenModel.CrossSection;
    using CrossSectionType = SyneLin.OpenModel.CrossSection.CrossSectionType;
    using SyneLin.OpenModel.Geometry2D;
    using SyneLin.OpenModel.Material;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CrossSection = GALVENO.StructModel.Libraries.CrossSection.CrossSection;

    internal static partial class OpenModelCssConvert
    {
        /// <summary>
        /// Maps a BeamShapeBox source onto a BoxWelded parameter section; only the first component
        /// of the cross-section is read, for both material and geometry.
        /// </summary>
        private static bool ConvertBeamShapeBox(OpenModelCreator creator, object ooObj, object smObj, OpenModel openModel, Dictionary<IModelItem, OpenElementId> refMap)
        {
            // Pattern matching binds both typed views at once; if either object has another type
            // the method exits before any field of the target is written.
            if (!(smObj is GALVENO.StructModel.Libraries.CrossSection.CrossSection sectionStructModel && ooObj is CrossSectionParameter crss))
            {
                return true;
            }

            crss.Name = sectionStructModel.Name;
            crss.Id = sectionStructModel.Id;
            // The material goes through the creator's lookup keyed by refMap, with false as the
            // last argument; the result is cast with as, so anything other than an OpenElementId
            // ends up as null inside the ReferenceElement.
            crss.Material = new ReferenceElement(creator.GetOpenModelReference(sectionStructModel.CrossSectionComponent.Components.First().Material, refMap, false) as OpenElementId);

            // The geometry of that same first component is read as a BeamShapeBox, and every value
            // below comes from it.
            var shape = sectionStructModel.CrossSectionComponent.Components.First().Geometry as BeamShapeBox;
            crss.CrossSectionType = CrossSectionType.BoxWelded;
            // Entries are appended to whatever the collection already holds, in the fixed order a,
            // b, c, d, t1, t2, t3, l, soldering, rotation; the name strings are the keys under
            // which each value is stored.
            var crssPar = crss.Parameters;
            var dimensionA = new ParameterDouble();
            dimensionA.Name = "a";
            dimensionA.Value = shape.A;
            crssPar.Add(dimensionA);
            var dimensionB = new ParameterDouble();
            dimensionB.Name = "b";
            dimensionB.Value = shape.B;
            crssPar.Add(dimensionB);
            
            var dimensionC = new ParameterDouble();
            dimensionC.Name = "c";
            dimensionC.Value = shape.C;
            crssPar.Add(dimensionC);

            // The value stored under d comes from the shape's D2 property, whereas the
            // BeamShapeBox1 converter reads D for the same name.
            var d2 = new ParameterDouble();
            d2.Name = "d";
            d2.Value = shape.D2;
            crssPar.Add(d2);

            var t1 = new ParameterDouble();
            t1.Name = "t1";
            t1.Value = shape.T1;
            crssPar.Add(t1);
            
            var t2 = new ParameterDouble();
            t2.Name = "t2";
            t2.Value = shape.T2;
            crssPar.Add(t2);

            var t3 = new ParameterDouble();
            t3.Name = "t3";
            t3.Value = shape.T3;
            crssPar.Add(t3);

            var length = new ParameterDouble();
            length.Name = "l";
            length.Value = shape.L;
            crssPar.Add(length);

            var soldering = new ParameterDouble();
            soldering.Name = "soldering";
            soldering.Value = shape.Soldering;
            crssPar.Add(soldering);

            var rotation = new ParameterDouble();
            rotation.Name = "rotation";
            rotation.Value = shape.Rotation;
            crssPar.Add(rotation);

            return true;
        }

        /// <summary>
        /// Follows the same steps as ConvertBeamShapeBox for BeamShapeBox1 geometry, tags the
        /// section BoxWelded1, and writes one extra parameter.
        /// </summary>
        private static bool ConvertBeamShapeBox1(OpenModelCreator creator, object ooObj, object smObj, OpenModel openModel, Dictionary<IModelItem, OpenElementId> refMap)
        {
            if (!(smObj is GALVENO.StructModel.Libraries.CrossSection.CrossSection sectionStructModel && ooObj is CrossSectionParameter crss))
            {
                return true;
            }

            crss.Name = sectionStructModel.Name;
            crss.Id = sectionStructModel.Id;
            crss.Material = new ReferenceElement(creator.GetOpenModelReference(sectionStructModel.CrossSectionComponent.Components.First().Material, refMap, false) as OpenElementId);

            var shape = sectionStructModel.CrossSectionComponent.Components.First().Geometry as BeamShapeBox1;
            crss.CrossSectionType = CrossSectionType.BoxWelded1;
            var crssPar = crss.Parameters;
            var dimensionA = new ParameterDouble();
            dimensionA.Name = "a";
            dimensionA.Value = shape.A;
            crssPar.Add(dimensionA);
            var dimensionB = new ParameterDouble();
            dimensionB.Name = "b";
            dimensionB.Value = shape.B;
            crssPar.Add(dimensionB);

            var dimensionC = new ParameterDouble();
            dimensionC.Name = "c";
            dimensionC.Value = shape.C;
            crssPar.Add(dimensionC);

            var dimensionD = new ParameterDouble();
            dimensionD.Name = "d";
            dimensionD.Value = shape.D;
            crssPar.Add(dimensionD);

            var t1 = new ParameterDouble();
            t1.Name = "t1";
            t1.Value = shape.T1;
            crssPar.Add(t1);

            var t2 = new ParameterDouble();
            t2.Name = "t2";
            t2.Value = shape.T2;
            crssPar.Add(t2);

            var t3 = new ParameterDouble();
            t3.Name = "t3";
            t3.Value = shape.T3;
            crssPar.Add(t3);

            var length = new ParameterDouble();
            length.Name = "l";
            length.Value = shape.L;
            crssPar.Add(length);

            // This entry exists only in this variant: MinHeightA is stored under the name min a,
            // placed between l and soldering. As a result, this method appends eleven parameters,
            // against ten for the plain box.
            var lengthAMin = new ParameterDouble();
            lengthAMin.Name = "min a";
            lengthAMin.Value = shape.MinHeightA;
            crssPar.Add(lengthAMin);

            var soldering = new ParameterDouble();
            soldering.Name = "soldering";
            soldering.Value = shape.Soldering;
            crssPar.Add(soldering);

            var rotation = new ParameterDouble();
            rotation.Name = "rotation";
            rotation.Value = shape.Rotation;
            crssPar.Add(rotation);

            return true;
        }
    }
}
