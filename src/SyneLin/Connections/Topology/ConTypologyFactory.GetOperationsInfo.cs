/*
 * Tallies the connection operations that a model's suggested typology calls for, as one
 * OperationsInfo holding a count object per operation kind. GetOperationsInfo walks the suggested
 * typology in order and dispatches each entry by the parameter interface it implements. The first
 * entry of a kind creates that kind's count object with quantity 1, and later entries increment
 * the same object. Some kinds also gather a material, anchoring or general plate type by bitwise
 * OR. The base plate, connector grid and general plate kinds check the model's fasteners or plates
 * before counting, so an entry of those kinds may add nothing.
 */
using SyneLin.Connections.Model;
using System.Linq;
using PrideZa.ConDesignProposer.Common;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Topology
{
    public partial class ConTypologyFactory : IConTypologyFactory
    {
        /// <summary>
        /// Builds a new OperationsInfo on every call, so nothing carries over between calls. For
        /// example, a typology of two end plate entries and one fin plate entry returns
        /// EndPlate.Quantity 2 and FinPlate.Quantity 1. Every other property stays as
        /// OperationsInfo's constructor left it, because only kinds that are seen are assigned. An
        /// empty typology returns that untouched object.
        /// </summary>
        public OperationsInfo GetOperationsInfo(IConnectionModel model)
        {
            var operationsInfo = new OperationsInfo();
            // Materialised into a list so the loop can index it and read Count. A null model
            // throws here, before any counting starts.
            var typology = model.GetSuggestedConnectionTypology().ToList();
            for (int i = 0; i < typology.Count; i++)
            {
                var typology1 = typology[i];
                // Type patterns are tried in textual order and the first match wins. An entry that
                // implements several of these interfaces is counted once, under whichever case
                // appears first. Reordering the cases can therefore move entries between counts.
                // Entries that match none fall to the default case and are ignored.
                switch (typology1)
                {
                    // Each counted kind follows the same lazy-create-then-increment pattern. A
                    // null property means "not seen yet", so a property that is already set before
                    // the loop would change the totals.
                    case IEndPlateParam endPlate:
                        if (operationsInfo.EndPlate == null)
                        {
                            var endPlateCount = new EndPlate();
                            endPlateCount.Quantity = 1;
                            operationsInfo.EndPlate = endPlateCount;
                        }
                        else
                        {
                            var endPlateCount = operationsInfo.EndPlate;
                            endPlateCount.Quantity = endPlateCount.Quantity + 1;
                        }
                        break;
                    case IEndPlateOnFlangesParam endPlateOnFlanges:
                        if (operationsInfo.ShiftedEndPlate == null)
                        {
                            var shiftedEndPlateCount = new ShiftedEndPlate();
                            shiftedEndPlateCount.Quantity = 1;
                            operationsInfo.ShiftedEndPlate = shiftedEndPlateCount;
                        }
                        else
                        {
                            var shiftedEndPlateCount = operationsInfo.ShiftedEndPlate;
                            shiftedEndPlateCount.Quantity = shiftedEndPlateCount.Quantity + 1;
                        }
                        break;
                    case IBeamSegmentStubParam beamSegmentStub:
                        if (operationsInfo.Stub == null)
                        {
                            var stubCount = new Stub();
                            stubCount.Quantity = 1;
                            operationsInfo.Stub = stubCount;
                        }
                        else
                        {
                            var stubCount = operationsInfo.Stub;
                            stubCount.Quantity = stubCount.Quantity + 1;
                        }
                        break;
                    // Plate-to-plate entries are counted in the property named PlateToColumn,
                    // which holds a PlateToPlate object.
                    case IPlate2PlateParam plate2plate:
                        if (operationsInfo.PlateToColumn == null)
                        {
                            var plate2plateCount = new PlateToPlate();
                            plate2plateCount.Quantity = 1;
                            operationsInfo.PlateToColumn = plate2plateCount;
                        }
                        else
                        {
                            var plate2plateCount = operationsInfo.PlateToColumn;
                            plate2plateCount.Quantity = plate2plateCount.Quantity + 1;
                        }
                        break;
                    case ISpliceParam spliceParam:
                        if (operationsInfo.Splice == null)
                        {
                            var spliceCount = new SplicePlate();
                            spliceCount.Quantity = 1;
                            operationsInfo.Splice = spliceCount;
                        }
                        else
                        {
                            var spliceCount = operationsInfo.Splice;
                            spliceCount.Quantity = spliceCount.Quantity + 1;
                        }
                        break;
                    // Steel and timber gussets share the single Gusset count. The first one
                    // creates it with its own material, and every later one adds one to Quantity
                    // and ORs its material in. For example, a steel gusset followed by a timber
                    // gusset gives Quantity 2 and MaterialType Steel | Timber.
                    case IGussetParam gusset:
                        if (operationsInfo.Gusset == null)
                        {
                            var gussetCount = new GussetPlate();
                            gussetCount.Quantity = 1;
                            gussetCount.MaterialType = PrideZa.ConDesignProposer.Common.MaterialType.Steel;
                            operationsInfo.Gusset = gussetCount;
                        }
                        else
                        {
                            var gussetCount = operationsInfo.Gusset;
                            gussetCount.Quantity = gussetCount.Quantity + 1;
                        }
                        {
                            // Runs after both branches. On the first entry it re-applies the flag
                            // it was just given, and on later entries it merges in this entry's
                            // material rather than overwriting the earlier one.
                            var gussetCount = operationsInfo.Gusset;
                            gussetCount.MaterialType = gussetCount.MaterialType | PrideZa.ConDesignProposer.Common.MaterialType.Steel;
                        }
                        break;
                    // Mirrors the steel gusset case but contributes the Timber flag, so the order
                    // in which steel and timber gussets arrive does not change the final flags.
                    case ITimberGussetPlateParam gusset:
                        if (operationsInfo.Gusset == null)
                        {
                            var gussetCount = new GussetPlate();
                            gussetCount.Quantity = 1;
                            gussetCount.MaterialType = PrideZa.ConDesignProposer.Common.MaterialType.Timber;
                            operationsInfo.Gusset = gussetCount;
                        }
                        else
                        {
                            var gussetCount = operationsInfo.Gusset;
                            gussetCount.Quantity = gussetCount.Quantity + +1;
                        }
                        {
                            var gussetCount = operationsInfo.Gusset;
                            gussetCount.MaterialType = gussetCount.MaterialType | PrideZa.ConDesignProposer.Common.MaterialType.Timber;
                        }
                        break;
                    // Tongue plates and timber connecting plates share ConnectingPlate in the same
                    // way that the two gusset kinds share Gusset, with Steel and Timber merged by
                    // OR.
                    case ITonguePlateParam tonguePlate:
                        if (operationsInfo.ConnectingPlate == null)
                        {
                            var connectingPlateCount = new ConnectingPlate();
                            connectingPlateCount.Quantity = 1;
                            connectingPlateCount.MaterialType = PrideZa.ConDesignProposer.Common.MaterialType.Steel;
                            operationsInfo.ConnectingPlate = connectingPlateCount;
                        }
                        else
                        {
                            var connectingPlateCount = operationsInfo.ConnectingPlate;
                            connectingPlateCount.Quantity = connectingPlateCount.Quantity + 1;
                        }
                        {
                            var connectingPlateCount = operationsInfo.ConnectingPlate;
                            connectingPlateCount.MaterialType = connectingPlateCount.MaterialType | PrideZa.ConDesignProposer.Common.MaterialType.Steel;
                        }
                        break;
                    // Timber counterpart of the tongue plate case. Its count adds to the same
                    // ConnectingPlate.Quantity.
                    case ITimberConnectingPlateParam timberConnectingPlate:
                        if (operationsInfo.ConnectingPlate == null)
                        {
                            var connectingPlateCount = new ConnectingPlate();
                            connectingPlateCount.Quantity = 1;
                            connectingPlateCount.MaterialType = PrideZa.ConDesignProposer.Common.MaterialType.Timber;
                            operationsInfo.ConnectingPlate = connectingPlateCount;
                        }
                        else
                        {
                            var connectingPlateCount = operationsInfo.ConnectingPlate;
                            connectingPlateCount.Quantity = connectingPlateCount.Quantity + 1;
                        }
                        {
                            var connectingPlateCount = operationsInfo.ConnectingPlate;
                            connectingPlateCount.MaterialType = connectingPlateCount.MaterialType | PrideZa.ConDesignProposer.Common.MaterialType.Timber;
                        }
                        break;
                    case IFinPlateParam finPlate:
                        if (operationsInfo.FinPlate == null)
                        {
                            var finPlateCount = new FinPlate();
                            finPlateCount.Quantity = 1;
                            operationsInfo.FinPlate = finPlateCount;
                        }
                        else
                        {
                            var finPlateCount = operationsInfo.FinPlate;
                            finPlateCount.Quantity = finPlateCount.Quantity + 1;
                        }
                        break;
                    case ICleatParam cleat:
                        if (operationsInfo.Cleat == null)
                        {
                            var cleatCount = new Cleat();
                            cleatCount.Quantity = 1;
                            operationsInfo.Cleat = cleatCount;
                        }
                        else
                        {
                            var cleatCount = operationsInfo.Cleat;
                            cleatCount.Quantity = cleatCount.Quantity + 1;
                        }
                        break;
                    // A base plate counts as anchoring only when the model has an anchor grid that
                    // carries anchor parameters. Otherwise the entry adds nothing at all.
                    case IBasePlateParam basePlate:
                        // Looks up the first anchor grid in the whole model, not one linked to
                        // this particular entry. Several base plate entries therefore all test the
                        // same model-wide condition.
                        var grid = model.GetFastenersAndConnectors().FirstOrDefault(p => p is IAnchorGrid) as IAnchorGrid;
                        if (grid == null)
                        {
                            break;
                        }
                        if (grid.GetAnchorParam() == null)
                        {
                            break;
                        }
                        // Anchoring is shared with the connector grid case below. Both base plate
                        // and connector grid entries add to the same Quantity.
                        if (operationsInfo.Anchoring == null)
                        {
                            var anchoringCount = new Anchoring();
                            anchoringCount.Quantity = 1;
                            anchoringCount.AnchoringType = AnchoringType.Plate;
                            operationsInfo.Anchoring = anchoringCount;
                        }
                        else
                        {
                            var anchoringCount = operationsInfo.Anchoring;
                            anchoringCount.Quantity = anchoringCount.Quantity + 1;
                        }
                        {
                            // ORs Plate into any type already set. A base plate entry and an
                            // anchored connector grid entry together leave both Plate and LFrame
                            // in AnchoringType.
                            var anchoringCount = operationsInfo.Anchoring;
                            anchoringCount.AnchoringType = anchoringCount.AnchoringType | AnchoringType.Plate;
                        }
                        break;
                    // Classifies the connector grid by the first fastener in the model that is an
                    // anchor grid or a bolt grid. The result is either anchoring of type LFrame or
                    // a bolt grid count, never both for one entry.
                    case IConnectorGridParam connectorGrid:
                        var fasteners = model.GetFastenersAndConnectors().FirstOrDefault(p => p is IAnchorGrid || p is IBoltGrid);
                        var anchor = fasteners as IAnchorGrid;
                        // An anchor grid only counts as LFrame anchoring when it has anchor
                        // parameters. Without them, control falls through to the bolt grid test,
                        // which can only succeed if that same object is also an IBoltGrid.
                        if (anchor != null)
                        {
                            if (anchor.GetAnchorParam() != null)
                            {
                                if (operationsInfo.Anchoring == null)
                                {
                                    var anchoringCount = new Anchoring();
                                    anchoringCount.Quantity = 1;
                                    anchoringCount.AnchoringType = AnchoringType.LFrame;
                                    operationsInfo.Anchoring = anchoringCount;
                                }
                                else
                                {
                                    var anchoringCount = operationsInfo.Anchoring;
                                    anchoringCount.Quantity = anchoringCount.Quantity + 1;
                                }
                                {
                                    var anchoringCount = operationsInfo.Anchoring;
                                    anchoringCount.AnchoringType = anchoringCount.AnchoringType | AnchoringType.LFrame;
                                }
                                // Moves straight to the next typology entry. This skips the bolt
                                // grid test below, which is what keeps an anchored grid from also
                                // being counted as bolts.
                                continue;
                            }
                        }
                        // Reached when the first fastener found is a bolt grid, or an anchor grid
                        // without anchor parameters. When the model has no such fastener at all,
                        // fasteners is null, this test fails, and nothing is counted.
                        if (fasteners is IBoltGrid)
                        {
                            if (operationsInfo.BoltGrid == null)
                            {
                                var boltCount = new BoltGrid();
                                boltCount.Quantity = 1;
                                operationsInfo.BoltGrid = boltCount;
                            }
                            else
                            {
                                var boltCount = operationsInfo.BoltGrid;
                                boltCount.Quantity = boltCount.Quantity + +1;
                            }
                        }

                        break;
                    // Plate openings get a plain count with no extra type information.
                    case IPlateOpeningParam opening:
                        if (operationsInfo.Opening == null)
                        {
                            var openingCount = new Opening();
                            openingCount.Quantity = 1;
                            operationsInfo.Opening = openingCount;
                        }
                        else
                        {
                            var openingCount = operationsInfo.Opening;
                            openingCount.Quantity = openingCount.Quantity + +1;
                        }
                        break;
                    case IGeneralPlateParam generalPlate:
                        // Only the existence of a member-related plate anywhere in the model
                        // matters here. The plate found is used solely in the null check below.
                        var plate = model.GetPlates().FirstOrDefault(p => p.RelatedTo == PlateRelatedTo.Member);
                        // Checks whether this general plate itself is related to a member,
                        // independently of the model-wide plate lookup above.
                        bool web = generalPlate.RelatedTo == PlateRelatedTo.Member;
                        GeneralPlateType type;

                        // Maps the part type to a GeneralPlateType. Any part type other than the
                        // three listed becomes None, which stops the entry from being counted.
                        switch (generalPlate.GetPartType())
                        {
                            case ConnectionPartType.PartOfBasePLateOnInsert:
                                {
                                    type = GeneralPlateType.Base;
                                }
                                break;
                            case ConnectionPartType.PartOfBasePlateOnError:
                                {
                                    type = GeneralPlateType.BasePlateOnError;
                                }
                                break;
                            case ConnectionPartType.StiffenerElement:
                                {
                                    type = GeneralPlateType.Stiffener;
                                }
                                break;
                            default:
                                {
                                    type = GeneralPlateType.None;
                                }
                                break;
                        }

                        // All three conditions must hold for the entry to count: a member-related
                        // plate exists in the model, this plate is member-related, and its part
                        // type was recognised.
                        if (plate != null && web && type != GeneralPlateType.None)
                        {
                            if (operationsInfo.GeneralPlate == null)
                            {
                                var generalPlateCount = new GeneralPlate();
                                generalPlateCount.Quantity = 1;
                                operationsInfo.GeneralPlate = generalPlateCount;
                            }
                            else
                            {
                                var generalPlateCount = operationsInfo.GeneralPlate;
                                generalPlateCount.Quantity = generalPlateCount.Quantity + 1;
                            }
                            {
                                // Accumulates the plate types seen across entries. For example, a
                                // stiffener element followed by a base plate on insert leaves
                                // GeneralPlateType as Stiffener | Base, with Quantity 2.
                                var generalPlateCount = operationsInfo.GeneralPlate;
                                generalPlateCount.GeneralPlateType = generalPlateCount.GeneralPlateType | type;
                            }
                        }

                        break;
                    // Stiffener parameters have a Stiffener count of their own. They are kept
                    // apart from general plates whose part type maps to
                    // GeneralPlateType.Stiffener.
                    case IStiffenerParam stiffener:
                        if (operationsInfo.Stiffener == null)
                        {
                            var stiffenerCount = new Stiffener();
                            stiffenerCount.Quantity = 1;
                            operationsInfo.Stiffener = stiffenerCount;
                        }
                        else
                        {
                            var stiffenerCount = operationsInfo.Stiffener;
                            stiffenerCount.Quantity = stiffenerCount.Quantity + +1;
                        }
                        break;
                    // Typology entries of any other kind are skipped silently, so they leave no
                    // trace in the result.
                    default:
                        break;
                }
            }
            // Count properties that stay unset mean the typology had no entries of that kind, or
            // none that passed that kind's checks.
            return operationsInfo;
        }
    }
}
