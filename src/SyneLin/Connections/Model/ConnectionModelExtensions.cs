/*
 * Extension helpers for a connection model that remove plates and welds, and that classify members
 * and cross-sections by their CrossSectionType and, for uniform sections with one component, by
 * that component's geometry. Removing a plate first unlinks each of its welds through
 * RemovePlateWeld. It then drops assembly-internal welds touching the plate, deletes the plate
 * from the assembly's plate map and finally from the model's plate map. Weld sequences can also be
 * split into standard and intermittent welds.
 */
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using CI.Geometry2D;
using CI.Geometry2D.Shapes.Steel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.Connections.Model
{
    public static partial class ConnectionModelExtensions
    {
        public static void RemovePlateWelds(this IConnectionModel model, IPlate modifPlate)
        {
            var welds = modifPlate.MyWelds;
            // Counting down keeps the remaining indexes valid if RemovePlateWeld takes entries out
            // of this same MyWelds list while the loop runs.
            for (int i = welds.Count - 1; i >= 0; i--)
            {
                model.RemovePlateWeld(welds[i]);
            }
        }

        public static void RemovePlateWeld(this IConnectionModel model, IWeld w)
        {
            // Only a weld stored in the model under its own Id, as this exact pair, is unlinked;
            // any other weld is left as it is, including its entries in the parts' weld lists.
            if (model.Welds.Contains(new KeyValuePair<int, IWeld>(w.Id, w)))
            {
                // Both connected parts at indexes 0 and 1 drop the weld before the model entry
                // goes, so neither part keeps a link to a weld the model no longer holds.
                w.ConnectedParts[0].MyWelds.Remove(w);
                w.ConnectedParts[1].MyWelds.Remove(w);

                model.Welds.Remove(w.Id);
            }
        }

        /// <summary>
        /// Removes the given <see cref="IPlate"/> together with its welds from the given <see cref="IConnectionModel"/>.
        /// </summary>
        /// <param name="model">The <see cref="IConnectionModel"/> to work with.</param>
        /// <param name="plate">The <see cref="IPlate"/> to remove.</param>
        public static void RemovePlate(this IConnectionModel model, IPlate plate)
        {
            // Welds are unlinked before the plate leaves any map, so no part still points at them
            // through this plate.
            model.RemovePlateWelds(plate);

            if (plate.Assembly != null)
            {
                // ToArray takes a snapshot so RemoveWeld can change InternalWelds without breaking
                // the enumeration.
                foreach (var item in plate.Assembly.InternalWelds.ToArray())
                {
                    if (item.Value.ConnectedParts.Contains(plate))
                    {
                        plate.Assembly.RemoveWeld(item.Value);
                    }
                }

                plate.Assembly.Plates.Remove(plate.Id);

                // Only an assembly that is also an IConnectedBeam has its intersection state for
                // this plate switched off.
                var cb = plate.Assembly as IConnectedBeam;
                if (cb != null)
                {
                    cb.SetModelForInterecting(plate, false);
                }
            }

            // The model map is cleared whether or not the plate belonged to an assembly.
            model.AllPlates.Remove(plate.Id);
        }

        public static bool IsTube(this IConnectedBeam member)
        {
            // A null member yields a null cross-section, which the ICrossSection overload turns
            // into false.
            return (member?.CrossSection).IsTube();
        }
        /// <summary>
        /// Function determines if CrossSection is Tubular
        /// </summary>
        public static bool IsTube(this ICrossSection css)
        {
            if (css == null)
            {
                return false;
            }

            bool res = css.TypeOfCrossSection == CrossSectionType.UniformPipe
                    || css.TypeOfCrossSection == CrossSectionType.UniformPipeCS;

            if (css.TypeOfCrossSection == CrossSectionType.Uniform)
            {
                // A Uniform section counts as a tube only when its single component is circular
                // hollow; rectangular hollow geometry does not count here, unlike in
                // IsHollowSection.
                if (css.Components.Items.Count == 1)
                {
                    res |= css.Components.Items[0].Geometry is CssSteelCircularHollow;
                }
            }

            return res;
        }

        public static bool IsISection(this ICrossSection css)
        {
            // The null-conditional checks in both helpers make a null section return false.
            return css.IsIRolledSection() || css.IsIWeldedSection();
        }

        public static bool IsIRolledSection(this ICrossSection css)
        {
            return css?.TypeOfCrossSection == CrossSectionType.RolledISection
                || css?.TypeOfCrossSection == CrossSectionType.RolledIShape;
        }

        public static bool IsIWeldedSection(this ICrossSection css)
        {
            return css?.TypeOfCrossSection == CrossSectionType.WeldedISection
                || css?.TypeOfCrossSection == CrossSectionType.WeldedIShape;
        }

        public static bool IsUSection(this ICrossSection css)
        {
            // Only rolled U types count here, while IsU on a member also accepts welded U types
            // and RolledHolorib.
            return css.IsURolledSection();
        }

        public static bool IsURolledSection(this ICrossSection css)
        {
            return css?.TypeOfCrossSection == CrossSectionType.RolledUSection
                || css?.TypeOfCrossSection == CrossSectionType.RolledUShape;
        }

        public static bool IsBoxSection(this ICrossSection css)
        {
            return css?.TypeOfCrossSection == CrossSectionType.RolledBox
                || css?.TypeOfCrossSection == CrossSectionType.WeldedBox;
        }

        public static bool IsSectionDoublySymmetric(this ICrossSection css, double tolerance = 1e-05)
        {
            // All four values Yc, Zc, Alpha and Beta must lie strictly within tolerance of zero;
            // with the default 1e-05, Yc = 2e-06 and the rest 0 gives true, while Yc = 2e-05 gives
            // false.
            return Math.Abs(css.SectionProperties.Yc) < tolerance &&
                    Math.Abs(css.SectionProperties.Zc) < tolerance &&
                    Math.Abs(css.SectionProperties.Alpha) < tolerance &&
                    Math.Abs(css.SectionProperties.Beta) < tolerance;
        }

        public static bool IsHollowSection(this IConnectedBeam member)
        {
            //The member must have hollow rectangular, hollow circular, or hollow free-form cross-section.
            //Hollow rectangular shape: Is also a uniform cross-section with one part, but with a hollow rectangular shape.
            //Hollow circular shape: Is also a uniform cross-section with one part, but with a hollow circular shape.
            //Hollow free-form shape: The types are CrossSectionType.UniformPipe a CrossSectionType.UniformPipeCS.

            var css = member?.CrossSection;

            if (css == null)
            {
                return false;
            }

            switch (css.TypeOfCrossSection)
            {
                case CrossSectionType.UniformPipe:
                case CrossSectionType.UniformPipeCS:
                case CrossSectionType.UniformRectangularPipeCS:
                case CrossSectionType.UniformRectangularPipe:
                case CrossSectionType.UniformCircularPipeCS:
                    return true;

                case CrossSectionType.Uniform:
                    // Uniform sections with more or fewer than one component go to the false
                    // branch, even if their parts are hollow.
                    if (css.Components.Items.Count == 1) //solid uniform cross-section
                    {
                        return css.Components.Items[0].Geometry is CssSteelCircularHollow ||
                               css.Components.Items[0].Geometry is CssSteelRectangularHollow;
                    }
                    else
                    {
                        return false;
                    }
                default:
                    return false;
            }
        }

        public static bool IsTimberSection(this IConnectedBeam member)
        {
            //the member created of timber

            var css = member.CrossSection;

            // A null cross-section gives false instead of a type comparison.
            if (css == null)
            {
                return false;
            }

            return css.TypeOfCrossSection == CrossSectionType.UniformTimberCS;
        }

        public static bool IsRod(this IConnectedBeam member)
        {
            // The null check and the OneComponentCss test come first, so Items[0] is only read on
            // a one-component section; the result also needs ShapeO geometry and steel material.
            return member.CrossSection != null &&
                       member.CrossSection.TypeOfCrossSection == CrossSectionType.OneComponentCss &&
                       member.CrossSection.Components.Items[0].Geometry is ShapeO && //for reference members
                       member.CrossSection.Components.Items[0].Material is IMatSteel;
        }

        public static bool IsWingel(this IConnectedBeam member)
        {
            var crossSectionType = member.CrossSection?.TypeOfCrossSection;
            // A null cross-section leaves the type without a value, so the method returns false.
            if (crossSectionType.HasValue)
            {
                return crossSectionType == CrossSectionType.RolledLSection ||
                            crossSectionType == CrossSectionType.WeldedLSection ||
                            crossSectionType == CrossSectionType.WeldedLShape ||
                            crossSectionType == CrossSectionType.ColdFormedLSection ||
                            crossSectionType == CrossSectionType.RolledLShape;
            }

            return false;

        }

        public static bool IsU(this IConnectedBeam member)
        {
            var crossSectionType = member.CrossSection?.TypeOfCrossSection;
            if (crossSectionType.HasValue)
            {
                // Welded U types and RolledHolorib are accepted here, unlike in IsUSection.
                return crossSectionType == CrossSectionType.RolledUSection ||
                        crossSectionType == CrossSectionType.RolledUShape ||
                        crossSectionType == CrossSectionType.WeldedUSection ||
                        crossSectionType == CrossSectionType.WeldedUShape ||
                        crossSectionType == CrossSectionType.RolledHolorib;
            }

            return false;
        }

        public static IEnumerable<IWeld> GetStandardWelds(this IEnumerable<IWeld> source)
        {
            // The IWeld test fails only for null elements, so nulls are dropped along with
            // intermittent welds.
            return source.Where(w => w is IWeld && !(w is IIntermittentWeld));
        }


        public static IEnumerable<IIntermittentWeld> GetIntermittentWelds(this IEnumerable<IWeld> source)
        {
            // OfType keeps only IIntermittentWeld instances and also skips null elements.
            return source.OfType<IIntermittentWeld>();
        }
    }
}
