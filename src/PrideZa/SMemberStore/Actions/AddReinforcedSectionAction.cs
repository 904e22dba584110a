using CI.Common.Store.Actions;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Structure;
using PrideZa.SMemberModel;
using PrideZa.SMemberStore.States;
using PrideZa.SMemberStore.Tools;
using System;
using System.Linq;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>
	/// Adds reinforced section.
	/// </summary>
	public class AddReinforcedSectionAction : SetStorageAction, IReinforcementAction
	{
		/// <summary>
		/// Adds reinforced section.
		/// </summary>
		/// <param name="reinfSection"></param>
		/// <param name="currentStorage"></param>
		public AddReinforcedSectionAction(IReinforcedSection reinfSection, ContainerStorageImmutable currentStorage)
		{
			Storage = new ContainerStorageImmutable(currentStorage); // unlock now to allow change object, will be locked again before sending it to store!
			ChangeLogger = new ChangeLogger();

			var rsecs = Storage.GetContainer<IReinforcedSection>();

			IReinforcedSection reinfSectionCopy = reinfSection.CreateShallowCopy() as IReinforcedSection;
			// The origin and Oid are set again on the copy rather than relying on the shallow copy
			// to carry them.
			reinfSectionCopy.SectionOrigin = reinfSection.SectionOrigin;
			reinfSectionCopy.SetOid(reinfSection.Oid);

			// A negative Oid marks a section with no id yet; it gets the last stored Oid plus one,
			// e.g. last 7 gives 8, or 1 in an empty container.
			if (reinfSectionCopy.Oid < 0)
			{
				if (rsecs.Count() > 0)
				{
					reinfSectionCopy.SetOid(rsecs.GetElements().Last().Oinfo().Oid + 1);
				}
				else
				{
					reinfSectionCopy.SetOid(1);
				}
			}

			// An existing section with the same Oid is replaced rather than duplicated.
			rsecs.SmartReplace(reinfSectionCopy, reinfSectionCopy.Oid);
			ChangeLogger.Add(new ObjectDiff(reinfSectionCopy.Oid, reinfSectionCopy.Oid, (int)StructModelNotificationId.AddReinforcedSectionAction));

		}

	}
}
