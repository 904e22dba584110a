/*
 * Holds the items of a connection model in one dictionary per kind, keyed by integer id, and hands
 * out ids from one counter per kind. The Get methods only advance counters, and the Create methods
 * only build and register items. So a caller supplies the id to each Create call, for example one
 * taken from the matching Get method. Each Create method builds the concrete item, sets its Id and
 * its Owner to this repository, adds it to its dictionary and returns it.
 */
using System.Collections.Generic;
namespace SyneLin.Connections.Model
{
    public class ModeltemsRepository
    : IModelItemsRepository
    {
        /// <summary>
        /// Counters start at zero and are only changed by pre-increment, so the first id each Get
        /// method returns is 1.
        /// </summary>
        private int _lastUniquePlateId;
        private int _lastUniqueWeldId;
        private int _lastUniqueConcreteBlockId;
        private int _lastUniqueFastenerId;
        private int _lastUniqueSupportedAreaId;
        private int _lastUniqePlateWeldClashId;
        /// <summary>
        /// Every dictionary is created empty here, and the private setters are not used elsewhere
        /// in this class, so the collections are non-null from construction on.
        /// </summary>
        public ModeltemsRepository()
        {
            this.Plates = new Dictionary<int, IPlate>();
            this.Fasteners = new Dictionary<int, IConnector>();
            this.Welds = new Dictionary<int, IWeld>();
            this.ConcreteBlocks = new Dictionary<int, IConcreteBlock>();
            this.LateralTorsionalRestraintAreas = new Dictionary<int, ILateralTorsionalRestraintArea>();
            this.PlateWeldClashes = new Dictionary<int, IPlateWeldClash>();
        }
        public IDictionary<int, IConnector> Fasteners { get; private set; }
        public IDictionary<int, IPlate> Plates { get; private set; }
        public IDictionary<int, IWeld> Welds { get; private set; }
        public IDictionary<int, IConcreteBlock> ConcreteBlocks { get; private set; }
        /// <summary>
        /// Reads a counter without advancing it: after GetUniquePlateId has returned 1 and then 2,
        /// this is 2, and it is 0 before any call.
        /// </summary>
        public int LastUniquePlateId => _lastUniquePlateId;
        public int LastUniqueWeldId => _lastUniqueWeldId;
        public int LastConcreteBlockId => _lastUniqueConcreteBlockId;
        public int LastUniqueConnectorId => _lastUniqueFastenerId;
        public int GetUniquePlateId()
        {
            return ++_lastUniquePlateId;
        }
        public int GetUniqueWeldId() { return ++_lastUniqueWeldId; }
        public int GetUniqueConnectorId()
        {
            return ++_lastUniqueFastenerId;
        }
        public int GetUniqueConcreteBlockId()
        {
            return ++_lastUniqueConcreteBlockId;
        }
        /// <summary>
        /// Like the other Get methods, this advances its counter and returns the new value rather
        /// than reading the current one.
        /// </summary>
        public int GetLastUniqueSupportedAreaId()
        {
            return ++_lastUniqueSupportedAreaId;
        }
        public int GetLastUniqePlateWeldClashId()
        {
            return ++_lastUniqePlateWeldClashId;
        }
        public IDictionary<int, ILateralTorsionalRestraintArea> LateralTorsionalRestraintAreas { get; private set; }
        public IDictionary<int, IPlateWeldClash> PlateWeldClashes { get; private set; }
        /// <summary>
        /// Dictionary.Add throws ArgumentException when pltId is already a key, so a duplicate id
        /// fails after the plate object is built and leaves it unregistered.
        /// </summary>
        public IPlate CreatePlate(int pltId)
        {
            Plate plate = new Plate();
            plate.Id = pltId;
            plate.Owner = this;
            IPlate result = plate;
            this.Plates.Add(result.Id, result);
            return result;
        }
        public IPlate CreatePlate(int pltId, IPlate source)
        {
            // The cast means source must be a concrete Plate; any other IPlate implementation
            // throws InvalidCastException before anything is registered.
            Plate plate = new Plate((Plate)source);
            plate.Id = pltId;
            plate.Owner = this;
            IPlate result = plate;
            this.Plates.Add(result.Id, result);
            return result;
        }
        public IWeld CreateWeld(int weldId, IWeldable part1, IWeldable part2)
        {
            Weld weld = new Weld(part1, part2);
            weld.Id = weldId;
            weld.Owner = this;
            Weld weld2 = weld;
            this.Welds.Add(weld2.Id, weld2);
            return weld2;
        }
        public IWeld CreateAdaptedWeld(int weldId, WeldUpdateParam newWeldParam)
        {
            // Adapt supplies the weld instance; its Id and Owner are then overwritten, so whatever
            // it set for them is replaced.
            IWeld weld = newWeldParam.Adapt();
            weld.Id = weldId;
            weld.Owner = this;
            this.Welds.Add(weld.Id, weld);
            return weld;
        }
        public IWeld CreateIntermittedWeld(int weldId, IWeldable part1, IWeldable part2)
        {
            // Intermittent welds share the Welds dictionary and id space with ordinary and adapted
            // welds.
            IntermittentWeld intermittentWeld = new IntermittentWeld(part1, part2);
            intermittentWeld.Id = weldId;
            intermittentWeld.Owner = this;
            IntermittentWeld intermittentWeld2 = intermittentWeld;
            this.Welds.Add(intermittentWeld2.Id, intermittentWeld2);
            return intermittentWeld2;
        }
        public IConcreteBlock ConcreteBlock(int blockId, int operationId)
        {
            ConcreteBlock concreteBlock = new ConcreteBlock();
            concreteBlock.Id = blockId;
            concreteBlock.Owner = this;
            // OperationId is stored alongside the block's own id; the method does not check it.
            concreteBlock.OperationId = operationId;
            ConcreteBlock concreteBlock2 = concreteBlock;
            this.ConcreteBlocks.Add(concreteBlock2.Id, concreteBlock2);
            return concreteBlock2;
        }
        public IAnchor CreateAnchor(int id, IConnectorProperties connectorProperties, double x, double y)
        {
            // Anchors and bolts both go into Fasteners, so an anchor and a bolt cannot hold the
            // same id, and both draw from the single connector counter.
            Anchor anchor = new Anchor(connectorProperties, x, y);
            anchor.Id = id;
            anchor.Owner = this;
            Anchor anchor2 = anchor;
            this.Fasteners.Add(anchor2.Id, anchor2);
            return anchor2;
        }
        public IAnchor CreateAnchor(int id, IConnectorProperties connectorProperties, IConnectorGridLine line1, IConnectorGridLine line2)
        {
            // Same as the coordinate overload, except that the position is given by two connector
            // grid lines.
            Anchor anchor = new Anchor(connectorProperties, line1, line2);
            anchor.Id = id;
            anchor.Owner = this;
            Anchor anchor2 = anchor;
            this.Fasteners.Add(anchor2.Id, anchor2);
            return anchor2;
        }
        public IBolt CreateBolt(int id, IConnectorProperties connectorProperties, double x, double y)
        {
            Bolt bolt = new Bolt(connectorProperties, x, y);
            bolt.Id = id;
            bolt.Owner = this;
            Bolt bolt2 = bolt;
            this.Fasteners.Add(bolt2.Id, bolt2);
            return bolt2;
        }
        public IBolt CreateBolt(int id, IConnectorProperties connectorProperties, IConnectorGridLine line1, IConnectorGridLine line2)
        {
            // Grid-line variant of bolt creation, registered in the same Fasteners dictionary as
            // the other connectors.
            Bolt bolt = new Bolt(connectorProperties, line1, line2);
            bolt.Id = id;
            bolt.Owner = this;
            Bolt bolt2 = bolt;
            this.Fasteners.Add(bolt2.Id, bolt2);
            return bolt2;
        }
        public ILateralTorsionalRestraintArea CreateLateralTorsionalRestraintArea(int supId)
        {
            LateralTorsionalRestraintArea lateralTorsionalRestraintArea = new LateralTorsionalRestraintArea();
            // The area's id is the caller's supId; GetLastUniqueSupportedAreaId is the counter
            // meant for this kind.
            lateralTorsionalRestraintArea.Id = supId;
            lateralTorsionalRestraintArea.Owner = this;
            LateralTorsionalRestraintArea lateralTorsionalRestraintArea2 = lateralTorsionalRestraintArea;
            this.LateralTorsionalRestraintAreas.Add(lateralTorsionalRestraintArea2.Id, lateralTorsionalRestraintArea2);
            return lateralTorsionalRestraintArea2;
        }
        public IPlateWeldClash CreatePlateWeldClash(int pwcId, IPlateWeldClash source)
        {
            // The cast requires source to be a concrete PlateWeldClash; other implementations
            // throw InvalidCastException.
            PlateWeldClash plateWeldClash = new PlateWeldClash((PlateWeldClash)source);
            plateWeldClash.Id = pwcId;
            plateWeldClash.Owner = this;
            // Set after copying, so the new clash always starts inactive whatever the state of
            // source.
            plateWeldClash.ClashActive = false;
            PlateWeldClash plateWeldClash2 = plateWeldClash;
            PlateWeldClashes.Add(plateWeldClash2.Id, plateWeldClash2);
            return plateWeldClash2;
        }
    }
}
