/*
 * Helpers that link the single-check project to the plugin API model. They compute a bent-up
 * distance from the strut angle, copy ids and names onto RcsSection and RcsReinforcedCrossSection,
 * and build a reinforced section with a single component.
 */
using System;
using GALVENO.Concrete.SingleCheckProject;
using CI.DataModel;
using CI.Geometry2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.MemberData.Concrete.Ec2;
using GALVENO.Services.Setup.Concrete.Ec2;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using PrideZa.Plugin.Api.RCS.Model;

namespace PrideZa.RcsController;

internal static class Tools
{
    /// <summary>
    /// Returns 0.8·h·(cot θ + cot 45°), where h is the cross-section bounds height. For example, h
    /// = 0.5 and θ = 45° give 0.8·0.5·(1 + 1) = 0.8.
    /// </summary>
    internal static double GetDefaultBentUpDistance(SingleCheckProject project, IReinforcedSection reinfSection)
    {
        // The project's concrete setup must implement IConcSetupECEN; the result is dereferenced
        // without a null check.
        var concSetup = project.ConcreteSetup as IConcSetupECEN;
        double theta = concSetup.Theta;
        var reinfSecData = reinfSection.GetAttribute<IReinfSectionDataEc2>();
        if (reinfSecData is not null)
        {
            double degStrutAngle = 0.0;
            // A strut angle stored on the section overrides the setup's theta and is converted
            // from degrees to radians, since Math.Tan takes radians.
            if (reinfSecData.GetStrutAngle(out degStrutAngle))
            {
                // this is in degrees
                theta = degStrutAngle * Math.PI / 180.0;
            }
        }

        theta = Math.Min(theta, concSetup.ThetaMax);
        // The lower bound is applied after the upper one, so it wins if the two bounds cross.
        theta = Math.Max(theta, concSetup.NA_6_2_3_2_ThetaMin(0, 0, 0, 0, 0, 0));

        return 0.8 * reinfSection.CrossSection.Bounds.Height * (1 / Math.Tan(theta) + 1 / Math.Tan(Math.PI / 4));
    }

    internal static void Set(this RcsSection val, GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection src)
    {
        val.Id = src.Id;
        val.Name = src.Name;
        val.Description = src.Description;

        // Both CheckMember and ReinfSection must be non-null on the source section.
        val.CheckMemberId = src.CheckMember.Id;
        val.RCSId = src.ReinfSection.Id;
    }

    internal static void Set(this RcsReinforcedCrossSection val, IReinforcedSection src)
    {
        val.Id = src.Id;
        val.Name = src.Name;

        val.CrossSectionId = src.CrossSection.Id;
    }

    internal static IReinforcedSection CreateReinfSection(SingleCheckProject project, IRegion2D region)
    {
        var scs = new CrossSection();
        CssComponent cssRC = new CssComponent();
        cssRC = new CssComponent(
            region,
            (IMaterial)project.ProjectDataConcrete.DefaultConcreteMaterial);

        // The section gets exactly one component: the given region with the project's default
        // concrete material.
        scs.Components.Items.Add(cssRC);

        ReinfSection rs = new ReinfSection(scs);
        return rs;
    }

}
