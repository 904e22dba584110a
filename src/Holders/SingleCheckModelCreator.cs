/*
 * Builds a structural model for a single-check project from an open model, using its own objects
 * factory for the concrete-specific conversions. After creation it converts the open model's Ec2
 * setup into the project's setup. It then selects every section in the project's section
 * container, applies that selection and finishes with a call on the project's container holder.
 */
using OpenConcreteSetupEc2 = SyneLin.OpenModel.Concrete.ConcreteSetupEc2;
using ModelCreator = StructuralModelTools.Creator.StructuralModelCreator;
using OpenModelData = SyneLin.OpenModel.OpenModel;
using OpenMessageList = SyneLin.OpenModel.Message.OpenMessages;
using ReferenceMap = StructuralModelTools.Creator.ReferenceElementMap;
  

namespace Holders
{
       internal class SingleCheckModelCreator : ModelCreator
    {
              private GALVENO.Concrete.SingleCheckProject.SingleCheckProject project;
 
 		internal SingleCheckModelCreator(GALVENO.StructModel.IStructuralModel structuralModel, GALVENO.Concrete.SingleCheckProject.SingleCheckProject project)
			: base(structuralModel)
		{
			// The base creator's objectFactory is replaced so that the overrides in
			// SingleCheckObjectsFactory handle these conversions.
			objectFactory = new SingleCheckObjectsFactory();
                    this.project = project;
		}

 
        protected override void PostCheckData(OpenModelData openModel, ReferenceMap refMap, OpenMessageList messages)
        {
            Holder0772.Call(this, openModel, refMap, messages);
        }

 
       protected override void PostCreatingAction(OpenModelData openModel, ReferenceMap refMap)
        {
 
            InstanceHolder007.Invoke(project, false, null, false, false);
                       var setup = Sentinel89.Invoke(project)
                        as GALVENO.Services.Setup.Concrete.Ec2.ConcSetupEc2;

            ModelConverter.ConvertSetup(
                OpenSetupAccessor.Invoke(openModel) as OpenConcreteSetupEc2, setup, false);

            // Selects all sections, unfiltered, as RunCalculation does when it is given no ids.
            GALVENO.Concrete.SingleCheckProject.SectionSelection selection = InstanceHolder0782.Call(
                    SingletonHolder114.Invoke(
                    ContainerResolver.Invoke(
                    InstanceHolder0022.Invoke(project).GetContainer<GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection>())),
                    null); 
 
            InstanceHolder030.Call(project, selection, null);

            Holder112.Invoke(InstanceHolder0022.Invoke(project));
 
		}

 	}
}
