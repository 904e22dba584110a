/*
 * Builds the concrete single-check project from an OpenModel. The base StructuralModelCreator
 * converts the open objects, and RcsObjectsFactory fills in check sections and Ec2 member data.
 * Once creation is done, RcsModelCreator resets the project to defaults and copies the Ec2
 * concrete setup from the open model. It then refreshes every check section in the container and
 * commits the container storage. The three factory overrides share one shape: cast both objects,
 * and return true without converting if either cast fails. Otherwise they resolve references
 * through the creator and reference map, then copy the remaining data with ConcreteConverter.
 */
using GALVENO.Concrete.SingleCheckProject;
using SyneLin.OpenModel.Concrete;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel;
using StructuralModelTools.Creator;
using GALVENO.Services.Setup.Concrete.Ec2;
using System.Linq;

namespace PrideZa.RcsController;

/// <summary>
/// Creator of concrete model from open model
/// </summary>
/// <remarks>Frontend of the creator which manage calculator model</remarks>
internal class RcsModelCreator : StructuralModelTools.Creator.StructuralModelCreator
{
    /// <summary>
    /// The project that receives the converted setup; it is set once in the constructor and used
    /// only after creation.
    /// </summary>
    private SingleCheckProject rcsProject;

    /// <summary>
    /// Initializes a new instance of the <see cref="RcsModelCreator"/> class. 
    /// </summary>
    internal RcsModelCreator(GALVENO.StructModel.IStructuralModel sm, SingleCheckProject rcsProject)
        : base(sm)
    {
        // Replacing objectFactory makes the base creator route section and member-data conversion
        // through RcsObjectsFactory.
        this.objectFactory = new RcsObjectsFactory();
        this.rcsProject = rcsProject;
    }

    /// <summary>
    /// Adds no checks beyond the base implementation.
    /// </summary>
    protected override void PostCheckData(OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
    {
        base.PostCheckData(openModel, refMap, messages);
    }

    /// <summary>
    /// The project is initialized first, so the converted setup and the section update are applied
    /// to a freshly initialized project.
    /// </summary>
    protected override void PostCreatingAction(OpenModel openModel, ReferenceElementMap refMap)
    {
        // Initialize project with default input data
        rcsProject.Initialize();

        // Convert Concrete Setup
        ConcreteConverter.ConvertSetup(openModel.ConcreteSetup as SyneLin.OpenModel.Concrete.ConcreteSetupEc2, rcsProject.ConcreteSetup as ConcSetupEc2, false);

      

        // Update sections in Project
        var sectionSelection = new SectionSelection(this.rcsProject.ContainerStorage.GetContainer<GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection>().GetElements().Values);
        // Every section in the container is refreshed, with no filtering, before the storage
        // commit.
        SectionUpdater.UpdateSections(this.rcsProject, sectionSelection);

        // Commit changes
        this.rcsProject.ContainerStorage.Commit();
    }
}

/// <summary>
/// Overriden OpenModel to CI class factory
/// </summary>
/// <remarks>Aware of solvers section design data types so frontend just creates it and is handled by this factory</remarks>
internal class RcsObjectsFactory : StructuralModelTools.Creator.ObjectsFactory
{
    /// <summary>
    /// Returns true even when a cast fails, so a mismatched pair is skipped without conversion and
    /// without adding a message.
    /// </summary>
    protected override bool ConvertConcreteStandardCheckSectionBase(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
    {
        StandardCheckSection openStandardSection = openObj as StandardCheckSection;
        StandardSection standardSection = smObj as StandardSection;

        if (standardSection == null || openStandardSection == null)
        {
            return true;
        }

        // A null open reference leaves the existing CheckMember untouched rather than clearing it.
        if (openStandardSection.CheckMember != null)
        {
            // The resolved object is cast with as, so a reference that resolves to something other
            // than an ICheckMember is assigned as null.
            var r = this.GetSmReferenceObject(creator, openStandardSection, nameof(openStandardSection.CheckMember), openStandardSection.CheckMember, openModel, refMap, messages) as GALVENO.StructModel.Structure.ICheckMember;
            standardSection.CheckMember = r;
        }

        if (openStandardSection.ReinfSection != null)
        {
            var r = this.GetSmReferenceObject(creator, openStandardSection, nameof(openStandardSection.ReinfSection), openStandardSection.ReinfSection, openModel, refMap, messages) as GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection;
            standardSection.ReinfSection = r;
        }

        // The data copy runs whether or not the references were resolved.
        ConcreteConverter.ConvertStandardSectionData(openStandardSection, standardSection);

        return true;
    }

    /// <summary>
    /// Same steps as the standard section conversion, applied to staged sections.
    /// </summary>
    protected override bool ConvertConcreteStagedCheckSectionBase(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
    {
        StagedCheckSection openStagedSection = openObj as StagedCheckSection;
        StagedSection stagedSection = smObj as StagedSection;

        if (stagedSection == null || openStagedSection == null)
        {
            return true;
        }

        if (openStagedSection.CheckMember != null)
        {
            var r = this.GetSmReferenceObject(creator, openStagedSection, nameof(openStagedSection.CheckMember), openStagedSection.CheckMember, openModel, refMap, messages) as GALVENO.StructModel.Structure.ICheckMember;
            stagedSection.CheckMember = r;
        }

        if (openStagedSection.ReinfSection != null)
        {
            var r = this.GetSmReferenceObject(creator, openStagedSection, nameof(openStagedSection.ReinfSection), openStagedSection.ReinfSection, openModel, refMap, messages) as GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection;
            stagedSection.ReinfSection = r;
        }

        ConcreteConverter.ConvertStagedSectionData(openStagedSection, stagedSection);

        return true;
    }

    /// <summary>
    /// Member data carries no references to resolve, so only the data copy is done. Fully qualified
    /// names separate the OpenModel type from the service type with the same name.
    /// </summary>
    protected override bool ConvertConcreteMemberDataEc2Base(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
    {
        SyneLin.OpenModel.Concrete.ConcreteMemberDataEc2 openMemberData = openObj as SyneLin.OpenModel.Concrete.ConcreteMemberDataEc2;
        GALVENO.Services.MemberData.Concrete.Ec2.ConcreteMemberDataEc2 memberData = smObj as GALVENO.Services.MemberData.Concrete.Ec2.ConcreteMemberDataEc2;

        if (memberData == null || openMemberData == null)
        {
            return true;
        }

        ConcreteConverter.ConvertMemberData(openMemberData, memberData);

        return true;
    }
}
