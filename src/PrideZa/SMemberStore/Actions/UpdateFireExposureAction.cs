/*
 * Model-changing store action that carries an updated substructure fire exposure, which the
 * FireExposureAction base keeps in a read-only property.
 */
using CI.Common.Store;
using CI.Common.Store.Actions;
using GALVENO.StructModel.Structure.FireExposure;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;

namespace PrideZa.SMemberStore.Actions
{
	public class UpdateFireExposureAction : FireExposureAction, IChangeModelAction
	{
		public UpdateFireExposureAction(IFireExposureInSubStructure fireExposure) : base(fireExposure)
		{
		}
	}
}
