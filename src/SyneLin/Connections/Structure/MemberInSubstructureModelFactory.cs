using System.Linq;
using GALVENO.StructModel.Structure;
using SyneLin.Connections.Base;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Structure
{
	public class MemberInSubstructureModelFactory : ConnectionFactory
	{
		public MemberInSubstructureModelFactory(IConnectionModel model, IModelItemsRepository repository)
			: base(model, repository)
		{
			// Seeds the plate counter from the highest existing plate Id so new plates never
			// reuse a key already in the model; an empty model starts at 0, making the first new
			// plate 1.
			lastPlateId = Model.AllPlates.Count > 0 ? Model.AllPlates.Values.Max((IPlate p) => p.Id) : 0;
		}
		public override IConnectedBeam CreateConnectedBeam(IScriptExecutionContext context)
		{
			// The beam key comes from lastBeamId, and the beam's Id is that same key.
			int attachedValueId = ++this.lastBeamId;
			ContMemberModel connectedBeam = new ContMemberModel(Model);
			connectedBeam.Id = attachedValueId;
			Model.Beams.Add(attachedValueId, connectedBeam);
			return connectedBeam;
		}
		public override IPlate CreatePlate(IScriptExecutionContext context)
		{
			// Pre-increments so the key is claimed before the plate is built and added; Add on a
			// duplicate key would throw.
			int attachedValueId = ++this.lastPlateId;
			Plate plate = (Plate)base.Repository.CreatePlate(attachedValueId);
			plate.Material = context.GetMaterialByType(SyneLin.WsLibCssService.MaterialType.Steel);
			plate.SetModel(base.Model);
			this.Model.AllPlates.Add(attachedValueId, plate);
			return plate;
		}
		public override IPlate CreatePlate(IScriptExecutionContext context, IPlate source)
		{
			int attachedValueId = ++this.lastPlateId;
			// Builds the new plate from source, then replaces its material with the default steel
			// and binds it to this model.
			Plate plate = (Plate)base.Repository.CreatePlate(attachedValueId, source);
			plate.Material = context.GetMaterialByType(SyneLin.WsLibCssService.MaterialType.Steel);
			plate.SetModel(base.Model);
			this.Model.AllPlates.Add(attachedValueId, plate);
			return plate;
		}
		int lastPlateId=0;
	}
}
