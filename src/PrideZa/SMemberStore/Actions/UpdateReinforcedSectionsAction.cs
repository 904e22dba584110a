/*
 * Copies each given reinforced section into a writable copy of the current storage and records one
 * change entry per section in a new change logger. Each section is shallow-copied, given its
 * source's Oid and origin, and put into the section container under that Oid.
 */
using GALVENO.Services.Concrete.ReinforcedSection;
using System.Collections.Generic;
using PrideZa.SMemberModel;
using PrideZa.SMemberStore.States;
using PrideZa.SMemberStore.Tools;
using CI.Common.Store.Actions;
using PrideZa.SMemberStore.Factories;
using GALVENO.StructModel.Structure;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>
	/// Updates reinforced sections.
	/// </summary>
	public class UpdateReinforcedSectionsAction : SetStorageAction, IReinforcementAction
	{
		/// <summary>
		/// Updates reinforced sections.
		/// </summary>
		/// <param name="reinfSections"></param>
		/// <param name="currentStorage"></param>
		public UpdateReinforcedSectionsAction(IList<IReinforcedSection> reinfSections, ContainerStorageImmutable currentStorage)
		{
			Storage = new ContainerStorageImmutable(currentStorage); // unlock now to allow change object, will be locked again before sending it to store!
			ChangeLogger = new ChangeLogger();

			var rsecs = Storage.GetContainer<IReinforcedSection>();

			foreach (var oreinfSection in reinfSections)
			{
				IReinforcedSection reinfSection = oreinfSection.CreateShallowCopy() as IReinforcedSection;
				reinfSection.SetOid(oreinfSection.Oid);
				reinfSection.SectionOrigin = oreinfSection.SectionOrigin;
				// Tapered sections carry two further origins, which are copied only when the
				// source implements ITaperedReinfSection.
				var taperedSecOrigin = oreinfSection as ITaperedReinfSection;
				if (taperedSecOrigin != null)
				{
					(reinfSection as ITaperedReinfSection).SectionOrigin1 = taperedSecOrigin.SectionOrigin1;
					(reinfSection as ITaperedReinfSection).SectionOrigin2 = taperedSecOrigin.SectionOrigin2;
				}

				// Unlike the add action, no new Oid is assigned here, so a negative Oid is stored
				// as given.
				rsecs.SmartReplace(reinfSection, reinfSection.Oid);
				// Old and new ids are equal, and the add notification id is used for updates too.
				ChangeLogger.Add(new ObjectDiff(reinfSection.Oid, reinfSection.Oid,
					(int)StructModelNotificationId.AddReinforcedSectionAction));
			}
		}
	}
}
