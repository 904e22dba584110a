/*
 * Static helpers for reinforced sections. One derives a capacity factor from the project setup, an
 * optional per-section angle and the section bounds. Two extension methods copy section values
 * onto RCS model objects, and the last builds a reinforced section from a 2D region.
 */
namespace Holders
{
    using System;
    using System.Windows;
    using GALVENO.Services.Concrete.ReinforcedSection;
    using GALVENO.Services.Concrete.ServicePoint;
    using GALVENO.Services.MemberData.Concrete.Ec2;
    using GALVENO.Services.Setup.Concrete.Ec2;
    using PrideZa.Plugin.Api.RCS.Model;

    internal static class SectionCalculations
    {
        internal static double ComputeCapacityFactor(GALVENO.Concrete.SingleCheckProject.SingleCheckProject project, IReinforcedSection reinforcedSection)
        {
            var setup = Sentinel89.Invoke(project) as IConcSetupECEN;
            double angle = Holder0802.Invoke(setup);
            var sectionData = ((CI.DataModel.IMemberAttributes)reinforcedSection).GetAttribute<IReinfSectionDataEc2>();
            // The setup angle is the default. A section-specific value, read in degrees, replaces
            // it only when the section data exists and Sentinel56 reports success; for example,
            // 30° becomes 30 × π / 180 ≈ 0.5236.
            if (sectionData != null)
            {
                double sectionAngle = 0d;
                if (Sentinel56.Invoke(sectionData, ref sectionAngle))
                {
                    angle = sectionAngle * Math.PI / 180d;
                }
            }

            // Both adjustments take values from the setup and are applied in the same order,
            // whichever source supplied the angle.
            angle = InstanceHolder060.Call(angle, Holder096.Invoke(setup));
            angle = InstanceHolder0522.Call(angle, InstanceHolder1422.Invoke(setup, 0d, 0d, 0d, 0d, 0d, 0d));

            double reductionFactor = 0.8;
            Rect bounds = Holder0562.Invoke(InstanceHolder105.Invoke(reinforcedSection));
            // The fixed 0.8 scales the product of the bounds value and a sum whose second term
            // always uses π/4 (45°), independent of the section.
            return reductionFactor * Holder1112.Call(ref bounds) * (1d / Sentinel88.Call(angle) + 1d / Sentinel88.Call(Math.PI / 4));
        }

        internal static void ApplySingleCheckSection(this RcsSection rcsSection, ISingleCheckSection section)
        {
            Holder068.Invoke(rcsSection, Holder095.Invoke(section));
            InstanceHolder134.Invoke(rcsSection, SingletonHolder031.Invoke(section));
            Holder0442.Invoke(rcsSection, InstanceHolder108.Invoke(section));
            // The last two values come from objects related to the section and are wrapped as int?
            // before being set.
            CheckMemberIdSetter.Invoke(rcsSection, new int?(Holder095.Invoke(InstanceHolder0872.Invoke(section))));
            Sentinel51.Invoke(rcsSection, new int?(Holder095.Invoke(SingletonHolder123.Invoke(section))));
        }

        internal static void ApplyReinforcedCrossSection(this RcsReinforcedCrossSection crossSection, IReinforcedSection reinforcedSection)
        {
            InstanceHolder1182.Invoke(crossSection, Holder095.Invoke(reinforcedSection));
            Sentinel04.Invoke(crossSection, SingletonHolder031.Invoke(reinforcedSection));
            InstanceHolder1012.Invoke(crossSection, Holder095.Invoke(InstanceHolder105.Invoke(reinforcedSection)));
        }

        internal static IReinforcedSection CreateReinforcedSection(GALVENO.Concrete.SingleCheckProject.SingleCheckProject project, CI.Geometry2D.IRegion2D region)
        {
            GALVENO.StructModel.Libraries.CrossSection.CrossSection crossSection = Holder0712.Call();
            GALVENO.StructModel.Libraries.CrossSection.CssComponent component = CssComponentFactory.Call();
            // Builds the component from the region and the project's Sentinel12 value, adds it to
            // the new cross-section and creates the reinforced section from that cross-section.
            component = SingletonHolder144.Call(region, InstanceHolder0112.Invoke(Sentinel12.Invoke(project)));
            SingletonHolder002.Invoke(Sentinel16.Invoke(SingletonHolder017.Invoke(crossSection)), component);
            return Sentinel64.Call(crossSection);
        }
    }
}
