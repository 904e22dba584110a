/*
 * Converts open-model concrete check sections and Ec2 member data into their structural-model
 * counterparts. Each override casts both objects and returns true without changing anything when
 * either cast fails, so a mismatched pair is skipped rather than reported. The two section
 * converters resolve an optional check-member reference and an optional reinforced-section
 * reference through CheckMemberConverter. They set both on the target, then let ModelConverter
 * copy the remaining values.
 */
namespace Holders
{
    using GALVENO.Concrete.SingleCheckProject;
    using GALVENO.Services.Concrete.ReinforcedSection;
    using GALVENO.Services.MemberData.Concrete.Ec2;
    using GALVENO.StructModel.Structure;

    using SyneLin.OpenModel.Message;

   internal class SingleCheckObjectsFactory : StructuralModelTools.Creator.ObjectsFactory
    {
        public SingleCheckObjectsFactory()
		{
		}
 

 		protected override bool ConvertConcreteStandardCheckSectionBase(StructuralModelTools.Creator.StructuralModelCreator creator,
            object openObj, object smObj,
			SyneLin.OpenModel.OpenModel openModel,
			StructuralModelTools.Creator.ReferenceElementMap refMap,
			OpenMessages messages)
		{
			var sourceObject = openObj as SyneLin.OpenModel.Concrete.StandardCheckSection;
			var targetObject = smObj as StandardSection;

			if(targetObject == null || sourceObject == null)
			{
				return true;
			}

			// A reference is resolved only when the source holds one. The converted result is cast
			// with as, so a result of another type reaches the target as null.
			if (Holder045.Invoke(sourceObject) != null)
			{
				var member = CheckMemberConverter.Call(this, creator, sourceObject,
					StringTable.Get(2075),
					Holder045.Invoke(sourceObject), openModel, refMap, messages) as GALVENO.StructModel.Structure.ICheckMember;

				Holder0252.Invoke(targetObject, member);
			}

            // Resolved the same way; a result that is not an IReinforcedSection reaches the setter
            // as null.
            if (ReinforcedSectionIdAccess.Invoke(sourceObject) != null)
            {
                var member = CheckMemberConverter.Call(this, creator, sourceObject,
                    StringTable.Get(2098),
                    ReinforcedSectionIdAccess.Invoke(sourceObject), openModel, refMap, messages) as GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection;

                Holder055.Invoke(targetObject, member);
            }

			// Runs after the reference steps, whether or not either reference was present.
			ModelConverter.ConvertStandardSection(sourceObject, targetObject);

			return true;
		}

      


        protected override bool ConvertConcreteStagedCheckSectionBase(StructuralModelTools.Creator.StructuralModelCreator creator, 
            object openObj, object smObj,
			SyneLin.OpenModel.OpenModel openModel, 
			StructuralModelTools.Creator.ReferenceElementMap refMap,
			OpenMessages messages)
		{
			var sourceObject = openObj as SyneLin.OpenModel.Concrete.StagedCheckSection;
			var targetObject = smObj as GALVENO.Concrete.SingleCheckProject.StagedSection;

			if(targetObject == null || sourceObject == null)
			{
				return true;
			}

			// Mirrors the standard-section converter and differs only in the source and target
			// types and the final ModelConverter call.
			if (Holder045.Invoke(sourceObject) != null)
			{
				var member = CheckMemberConverter.Call(this, creator, sourceObject, 
					StringTable.Get(2075), 
					Holder045.Invoke(sourceObject), openModel, refMap, messages) as GALVENO.StructModel.Structure.ICheckMember;

				Holder0252.Invoke(targetObject, member);
			}

            if (ReinforcedSectionIdAccess.Invoke(sourceObject) != null)
            {
                var member = CheckMemberConverter.Call(this, creator, sourceObject,
                    StringTable.Get(2098),
                    ReinforcedSectionIdAccess.Invoke(sourceObject), openModel, refMap, messages) as GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection;

                Holder055.Invoke(targetObject, member);
            }

			ModelConverter.ConvertStagedSection(sourceObject, targetObject);

			return true;
		}


        protected override bool ConvertConcreteMemberDataEc2Base(StructuralModelTools.Creator.StructuralModelCreator creator,
            object openObj, object smObj,
			SyneLin.OpenModel.OpenModel openModel,
			StructuralModelTools.Creator.ReferenceElementMap refMap,
			OpenMessages messages)
		{
			var sourceObject = openObj as SyneLin.OpenModel.Concrete.ConcreteMemberDataEc2;
			var targetObject = smObj as ConcreteMemberDataEc2;

			if (targetObject == null || sourceObject == null)
			{
				return true;
			}

           // No references are resolved for member data; ModelConverter copies the values and the
           // method reports success.
           ModelConverter.ConvertMemberData(sourceObject, targetObject);

			return true;
		}
  
    }

}
