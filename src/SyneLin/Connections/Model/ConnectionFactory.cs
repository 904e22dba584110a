using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.Connections.Data;
using System;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// Stand-in for the connection engine's factory of connection items (the engine that builds
	/// plates, welds, bolt grids and the other items is not part of this code). It keeps the model
	/// and the repository it is given; every create operation throws NotSupportedException.
	/// </summary>
	public class ConnectionFactory : IConnectionFactory
	{
		private const string NoEngine = "The connection engine is not in the repository.";

		protected int lastBeamId;

		public ConnectionFactory(IConnectionModel model, IModelItemsRepository repository)
		{
			Model = model;
			Repository = repository;
		}

		public IConnectionModel Model { get; }

		public IModelItemsRepository Repository { get; }

		/// <summary>No dissipative zone has been created.</summary>
		public int LastDissipativeZoneId { get; protected set; }

		public virtual IConnectedBeam CreateConnectedBeam(IScriptExecutionContext context) => throw new NotSupportedException(NoEngine);

		public virtual IPlate CreatePlate(IScriptExecutionContext context) => throw new NotSupportedException(NoEngine);

		public virtual IPlate CreatePlate(IScriptExecutionContext context, IPlate source) => throw new NotSupportedException(NoEngine);

		public IWeld CreateWeld(IScriptExecutionContext context, IWeldable part1, IWeldable part2, IWeldDataParam weldParameters) => throw new NotSupportedException(NoEngine);

		public IWeld CreateAdaptedWeld(IScriptExecutionContext context, WeldUpdateParam newWeldParam) => throw new NotSupportedException(NoEngine);

		public IBeamSegmentStub CreateBeamSegmentStub(IScriptExecutionContext context, IConnectedBeam beam) => throw new NotSupportedException(NoEngine);

		public IFastenerGrid CreateBoltsGrid(IScriptExecutionContext context, IConnectorGridParam connectorGridParam, IRegion2D region, IPlate mainPlate = null) => throw new NotSupportedException(NoEngine);

		public IFastenerGrid CreateAnchorsGrid(IScriptExecutionContext context, IConnectorGridParam connectorGridParam, IRegion2D region) => throw new NotSupportedException(NoEngine);

		public IFastenerGrid CreateConnectorsAroundPoint(IScriptExecutionContext context, IPlate mainPlate, IConnectorGridParam connectorGridParam, IMatrix44 anchoringLcs, bool isSymetrical, Fastener type) => throw new NotSupportedException(NoEngine);

		public IContact CreateContact(IScriptExecutionContext context, IConnectorGridParam connectorGridParam, IMatrix44 lcs) => throw new NotSupportedException(NoEngine);

		public IFastenerGrid CreateFastenersGrid(IScriptExecutionContext context, IConnectorGridParam connectorGridParam, IMatrix44 lcs, Fastener type, System.Windows.Rect shift) => throw new NotSupportedException(NoEngine);

		public void AdaptConnectorGrid(IFastenerGrid connectorGrid, SyneLin.Connections.Data.PlateEditor.BoltGridEditorData editorData, IConnectorGridParam param = null) => throw new NotSupportedException(NoEngine);

		public IWorkPlane CreateWorkPlane(IScriptExecutionContext context) => throw new NotSupportedException(NoEngine);

		public IConcreteBlock CreateConcreteBlock(IScriptExecutionContext context) => throw new NotSupportedException(NoEngine);

		public IDissipativeZone CreateDissipativeZone(IScriptExecutionContext context) => throw new NotSupportedException(NoEngine);

		public ITemperatureComponent CreateTemperatureComponent(IScriptExecutionContext context) => throw new NotSupportedException(NoEngine);

		public ILateralTorsionalRestraintArea CreateLateralTorsionalRestraintArea() => throw new NotSupportedException(NoEngine);

		public void CreatePlateWeldClash(IPlateWeldClash source) => throw new NotSupportedException(NoEngine);

		/// <summary>
		/// Stand-in for the engine's factory of the items inside one compound part: it keeps the
		/// connection factory and the part; every create operation throws NotSupportedException.
		/// </summary>
		public class PartFactory : ICompoundPartFactory
		{
			private readonly ConnectionFactory connectionFactory;
			private readonly CompoundConnectionPart part;

			public PartFactory(ConnectionFactory connectionFactory, CompoundConnectionPart part)
			{
				this.connectionFactory = connectionFactory;
				this.part = part;
			}

			public IPlate CreatePlate(ICompoundConnectionPart assembly = null) => throw new NotSupportedException(NoEngine);

			public IPlate CreatePlate(IPlate source) => throw new NotSupportedException(NoEngine);

			public IPlate CreatePlate(IPlate source, ICompoundConnectionPart assembly = null) => throw new NotSupportedException(NoEngine);

			public IPlate CreatePlate(IPlate source, ICompoundConnectionPart assembly, int id) => throw new NotSupportedException(NoEngine);

			public IWeld CreateWeld(IWeldable part1, IWeldable part2) => throw new NotSupportedException(NoEngine);

			public IWeld CreateAdaptedWeld(WeldUpdateParam newWeldParam) => throw new NotSupportedException(NoEngine);
		}
	}
}
