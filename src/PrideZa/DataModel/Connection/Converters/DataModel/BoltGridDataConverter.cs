/*
 * Writes a bolt grid's settings into an existing LibItemData under fixed integer keys. The
 * caller's OriginDimensions sets the symmetry and position-reference keys. The grid's bolt
 * assembly, layer lists and shear options fill the rest. The three reference arguments are
 * null-checked before anything is written. Each private helper maps one value or collection into
 * the library's own enum or container type.
 */
using System;
using System.Linq;
using ConModeler.ConnectionPlugIn;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Parameters;
using SyneLin.WsLib;
using PrideZa.DataModel.Connection.ComplexTypes;
using PrideZa.DataModel.Connection.Entities;
using PrideZa.DataModel.Connection.Enums;

namespace PrideZa.DataModel.Connection.Converters.DataModel
{
    /// <summary>
    ///     Class that converts a bolt grid data to a lib data
    /// </summary>
    public static class BoltGridDataConverter
    {
        /// <summary>
        /// Converts a bolt grid data to a lib data
        /// </summary>
        /// <param name="boltGridData"></param>
        /// <param name="libData"></param>
        /// <param name="boltAssemblyProvider"></param>
        /// <param name="originDimensions">method of coordinates set</param>
        public static void ConvertToLibData(BoltGridData boltGridData, LibItemData libData, IDataContractBoltAssemblyProvider boltAssemblyProvider,
            OriginDimensions originDimensions)
        {
            // These checks all run before the first write, so a null argument throws
            // ArgumentNullException and leaves libData untouched; originDimensions is an enum and
            // is not checked here.
            _ = boltGridData ?? throw new ArgumentNullException(nameof(boltGridData));
            _ = libData ?? throw new ArgumentNullException(nameof(libData));
            _ = boltAssemblyProvider ?? throw new ArgumentNullException(nameof(boltAssemblyProvider));

            // Horizontal symmetry
            libData.WriteEnum(406, ConvertSymmetry(originDimensions));
            // Keys 406 and 411 always get the same symmetry value, because both come from the one
            // originDimensions.
            libData.WriteEnum(411, ConvertSymmetry(originDimensions));

            // Horizontal distance from
            libData.WriteEnum(407, ConvertRelatedTo(originDimensions));
            // Keys 407 and 412 likewise always receive the same reference, for example BeamEnd for
            // both when the origin is BottomAndLeft.
            libData.WriteEnum(412, ConvertRelatedTo(originDimensions));

            // Bolt_assembly
            BoltAssemblyOpCmdProp boltAssembly = boltAssemblyProvider.GetBoltAssembly(boltGridData.BoltAssembly);
            libData.WriteObject(401, boltAssembly);

            // Layers
            libData.WriteObject(404, ConvertToNumberGroups(boltGridData.TopLayers));
            libData.WriteObject(409, ConvertToNumberGroups(boltGridData.LeftLayers));
            libData.WriteObject(425, ConvertToNumberGroups(boltGridData.BottomLayers));
            libData.WriteObject(426, ConvertToNumberGroups(boltGridData.RightLayers));

            //Shear - Shear plane passes through the thread
            libData.WriteBool(422, boltGridData.ShearPlaneInThread);
            // A shear transfer outside the two values the reader maps (Friction, TensionShearInteraction) throws before this value is written.
            libData.WriteEnum(423, ConvertShearTransfer(boltGridData.ShearForceTransfer));
        }

        /// <summary>
        /// Only BottomAndRight and LeftAndTop give Symmetry.Yes; every other value, including
        /// Center and PlateGrid, gives No.
        /// </summary>
        private static Symmetry ConvertSymmetry(OriginDimensions originDimensions)
        {
            bool isLeftOrRight = originDimensions == OriginDimensions.BottomAndRight || originDimensions == OriginDimensions.LeftAndTop;
            return isLeftOrRight ? Symmetry.Yes : Symmetry.No;
        }

        /// <summary>
        /// Two origins share each beam-based reference, for example BottomAndLeft and
        /// BottomAndRight both give BeamEnd; PlateGrid gives Nothing, and an unlisted value throws
        /// SwitchExpressionException.
        /// </summary>
        private static PositionRelatedTo ConvertRelatedTo(OriginDimensions originDimensions)
        {
            return originDimensions switch
            {
                OriginDimensions.BottomAndLeft => PositionRelatedTo.BeamEnd,
                OriginDimensions.BottomAndRight => PositionRelatedTo.BeamEnd,
                OriginDimensions.Center => PositionRelatedTo.BeamCenter,
                OriginDimensions.LeftAndTop => PositionRelatedTo.BeamCenter,
                OriginDimensions.PlateGrid => PositionRelatedTo.Nothing,
                OriginDimensions.TopAndRight => PositionRelatedTo.BeamBegin,
                _ => throw new System.Runtime.CompilerServices.SwitchExpressionException(nameof(originDimensions)),
            };
        }

        /// <summary>
        /// Each inner group of positions becomes one list of ValueCount pairs, keeping group and
        /// item order; for example the group [(0.05, 2), (0.1, 1)] becomes ValueCount(0.05, 2) then
        /// ValueCount(0.1, 1). Empty Values yields an empty NumberGroups.
        /// </summary>
        private static NumberGroups ConvertToNumberGroups(GridPositions positions)
        {
            var numberGroups = new NumberGroups();
            numberGroups.AddRange(positions.Values.Select(group => group.Select(rv => ValueCount.Create(rv.Value, rv.RepeatCount)).ToList()));

            return numberGroups;
        }

        private static BoltShearType ConvertShearTransfer(BoltShearTransfer shearTransfer)
        {
            return shearTransfer switch
            {
                BoltShearTransfer.Friction => BoltShearType.InBasicMaterial,
                BoltShearTransfer.TensionShearInteraction => BoltShearType.InBolts,
                _ => throw new ArgumentOutOfRangeException(nameof(shearTransfer), shearTransfer, null),
            };
        }
    }
}
