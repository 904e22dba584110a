/*
 * Assigns one cross-section to a design member, a member or a single 1D element. Each affected
 * element is cloned, the cross-section is set on the clone and aligned to it, and the clones are
 * collected by element Id. The original elements are not modified. The clones are passed to
 * UpdateElements1DAction, whose storage and change log become this action's result. Design members
 * expand to their sub-items as members, and members to their elements, so every path ends in the
 * element-level assignment.
 */
using CI.Common.Algorithm;
using CI.Common.CheckMember;
using CI.Common.CrossSection;
using CI.DataModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Structure;
using PrideZa.SMemberModel;
using PrideZa.SMemberStore.States;
using PrideZa.SMemberStore.Tools;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.SMemberStore.Actions
{
    public class AssignCrossSectionAction : SetStorageAction
    {
        public AssignCrossSectionAction(IModelItem assignInto, ICrossSection crossSection, ContainerStorageImmutable currentStorage)
        {
            ContainerStorageImmutable storage = new ContainerStorageImmutable(currentStorage);

            ChangeLogger changeLogger = new ChangeLogger();

            IDictionary<int, IElement1D> dicModifiedElements = new Dictionary<int, IElement1D>();

            // The first matching type wins, so the order of these checks decides the path for an
            // item that implements several of these interfaces. An item matching none of them
            // changes nothing.
            if (assignInto is IDesignMemberInSubStructure designMember)
            {
                AssignCsToDesignMember(designMember.DesignMember, crossSection, dicModifiedElements);
            }
            else if (assignInto is IDesignMember designMemberDirect)
            {
                AssignCsToDesignMember(designMemberDirect, crossSection, dicModifiedElements);
            }
            else if (assignInto is IMember1D member)
            {
                AssignCsToMember(member, crossSection, dicModifiedElements);
            }
            else if(assignInto is IElement1D element) 
            { 
                AssignCsToElement(element, crossSection, ref dicModifiedElements);
            }

            if (dicModifiedElements.Any())
            {
                UpdateElements1DAction update = new UpdateElements1DAction(dicModifiedElements.Values, storage);

                this.Storage = update.Storage;
                this.ChangeLogger = update.ChangeLogger;
            }
            else
            {
                // With no modified elements, the untouched copy and an empty logger are the
                // result.
                this.Storage = storage;
                this.ChangeLogger = changeLogger;
            }


        }

        private static void AssignCsToDesignMember(IDesignMember ObjectToAssign, ICrossSection crossSection, IDictionary<int, IElement1D> dicModifiedElements)
        {
            foreach (IModelItem item in ObjectToAssign.SubItems)
            {
                AssignCsToMember(item as IMember1D, crossSection, dicModifiedElements);
            }
        }

        private static void AssignCsToMember(IMember1D member, ICrossSection crossSection, IDictionary<int, IElement1D> dicModifiedElements)
        {
            foreach (var element in member.Elements1D)
            {
                AssignCsToElement(element, crossSection, ref dicModifiedElements);
            }
        }

        private static void AssignCsToElement(IElement1D element, ICrossSection crossSection, ref IDictionary<int, IElement1D> dicModifiedElements)
        {
            var cloneElement = (element as ICloneable).Clone() as IElement1D;
            // The Id is set explicitly so the clone carries the original element's Id into the
            // update.
            cloneElement.Id = element.Id;
            cloneElement.SetCrossSection(crossSection);
            CrossSectionTools.AlignCrossSectionToElement(cloneElement, crossSection);

            // Dictionary.Add throws if the same element Id is reached twice within one assignment.
            dicModifiedElements.Add(element.Id, cloneElement);
        }

    }
}
