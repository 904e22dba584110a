using System;
using System.Linq;
using ConModeler.ConnectionPlugIn;
using PrideZa.DataModel.Connection.Converters;
using PrideZa.DataModel.Connection.Entities;
using PrideZa.DataModel.Materials.Welding;
using SyneLin.Connections.Data;
using SyneLin.OpenModel.Parameters;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using Xunit;
using BoltShearTransfer = PrideZa.DataModel.Connection.Enums.BoltShearTransfer;
using WeldData = PrideZa.DataModel.Materials.Welding.WeldData;
using ModelWeldType = PrideZa.DataModel.Common.Enums.WeldType;
using ToModel = PrideZa.DataModel.Connection.Converters.DataContract;
using ToLib = PrideZa.DataModel.Connection.Converters.DataModel;

namespace Tests.ConModeler
{
    public class ConnectionConvertersTests
    {
        private static LibItemData BoltGridLib(BoltShearType shear)
        {
            var lib = new LibItemData();
            lib.WriteObject(401, new BoltAssemblyOpCmdProp { Id = 7 });
            lib.WriteObject(404, new NumberGroups { new() { ValueCount.Create(0.05, 3) }, new() { ValueCount.Create(0.04, 1), ValueCount.Create(0.08, 2) } });
            lib.WriteObject(409, NumberGroups.Create(0.06));
            lib.WriteObject(425, NumberGroups.Create(0.07));
            lib.WriteObject(426, NumberGroups.Create(0.09));
            lib.WriteBool(422, true);
            lib.WriteEnum(423, shear);
            return lib;
        }

        // the bolt grid of a command is read from its slots: assembly 401, layers 404/409/425/426, thread 422, transfer 423
        [Fact]
        public void BoltGridIsReadFromTheCommandSlots()
        {
            var library = new LibraryDataMock();

            BoltGridData grid = ToModel.BoltGridDataConverter.ConvertFromLibData(BoltGridLib(BoltShearType.InBasicMaterial), library);

            Assert.Equal(7, grid.BoltAssembly.OriginalId);
            Assert.Equal(2, grid.TopLayers.Values.Count);
            Assert.Equal(0.05, grid.TopLayers.Values[0][0].Value);
            Assert.Equal(3, grid.TopLayers.Values[0][0].RepeatCount);
            Assert.Equal(new[] { 0.04, 0.08 }, grid.TopLayers.Values[1].Select(v => v.Value));
            Assert.Equal(new[] { 1, 2 }, grid.TopLayers.Values[1].Select(v => v.RepeatCount));
            Assert.Equal(0.06, grid.LeftLayers.Values.Single().Single().Value);
            Assert.Equal(0.07, grid.BottomLayers.Values.Single().Single().Value);
            Assert.Equal(0.09, grid.RightLayers.Values.Single().Single().Value);
            Assert.True(grid.ShearPlaneInThread);
            // transfer in the basic material is a friction (slip-resistant) joint
            Assert.Equal(BoltShearTransfer.Friction, grid.ShearForceTransfer);
        }

        // transfer in the bolts is bearing (tension-shear interaction); an unset transfer is refused;
        // a command without an assembly slot takes the default assembly (id 0)
        [Fact]
        public void BoltGridShearTransferAndMissingAssembly()
        {
            var library = new LibraryDataMock();
            var lib = BoltGridLib(BoltShearType.InBolts);
            lib.Data.Remove(401);

            var grid = ToModel.BoltGridDataConverter.ConvertFromLibData(lib, library);

            Assert.Equal(BoltShearTransfer.TensionShearInteraction, grid.ShearForceTransfer);
            Assert.Equal(0, grid.BoltAssembly.OriginalId);
            Assert.Throws<NotSupportedException>(() => ToModel.BoltGridDataConverter.ConvertFromLibData(BoltGridLib(BoltShearType.Unspecified), library));
            Assert.Throws<ArgumentNullException>(() => ToModel.BoltGridDataConverter.ConvertFromLibData(null, library));
        }

        private sealed class Assemblies : IDataContractBoltAssemblyProvider
        {
            public BoltAssemblyOpCmdProp GetBoltAssembly(PrideZa.DataModel.Connection.Fasteners.BoltAssembly boltAssembly) => new BoltAssemblyOpCmdProp { Id = boltAssembly.OriginalId };
        }

        // a grid written to a command reads back the same: the writer stores each shear transfer as the reader maps it
        [Fact]
        public void BoltGridRoundTripsThroughTheCommandData()
        {
            var library = new LibraryDataMock();
            foreach (BoltShearType shear in new[] { BoltShearType.InBasicMaterial, BoltShearType.InBolts })
            {
                BoltGridData grid = ToModel.BoltGridDataConverter.ConvertFromLibData(BoltGridLib(shear), library);
                var lib = new LibItemData();

                ToLib.BoltGridDataConverter.ConvertToLibData(grid, lib, new Assemblies(), PrideZa.DataModel.Connection.Enums.OriginDimensions.Center);
                BoltGridData back = ToModel.BoltGridDataConverter.ConvertFromLibData(lib, library);

                Assert.Equal(shear.ToString(), lib.ReadEnum(423));
                Assert.Equal(grid.ShearForceTransfer, back.ShearForceTransfer);
                Assert.Equal(7, back.BoltAssembly.OriginalId);
                Assert.Equal(new[] { 0.04, 0.08 }, back.TopLayers.Values[1].Select(v => v.Value));
            }
        }

        // a plate written to a command (material 150, thickness 151) reads back as the same grade and thickness
        [Fact]
        public void PlateRoundTripsThroughTheCommandData()
        {
            var library = new LibraryDataMock();
            var grade = library.GetSteelMaterial(new MatOpCmdProp { MatId = 12 });
            var lib = new LibItemData();

            ToLib.PlateDataConverter.ConvertToLibData(new PlateData { Material = grade, Thickness = 0.015 }, lib, library);
            var plate = ToModel.PlateDataConverter.ConvertFromLibData(lib, library);

            Assert.Equal(12, lib.ReadObject<MatOpCmdProp>(150).MatId);
            Assert.Same(grade, plate.Material);
            Assert.Equal(0.015, plate.Thickness);
        }

        // a model weld is stored in slot 105 as its code; intermittence is added to the base code
        [Fact]
        public void WeldIsWrittenToSlot105WithItsCode()
        {
            var library = new LibraryDataMock();
            var material = library.GetWeldMaterial(new MaterialMprlData { Id = 3 });
            var lib = new LibItemData();

            ToLib.WeldDataConverter.ConvertToLibData(new WeldData { Material = material, Size = 0.005, Type = ModelWeldType.Butt }, lib, library);
            var stored = lib.ReadObject<WeldDataCmdProp>(105);
            Assert.Equal(WeldTypeCode.ButtWeld, stored.WeldType);
            Assert.Equal(0.005, stored.Size);
            Assert.Equal(3, stored.Material.Id);

            Assert.Equal(WeldTypeCode.PartPenetrWeld, ToLib.WeldDataConverter.ConvertToObject(new WeldData { Material = material, Type = ModelWeldType.PartialPenetration }, library).WeldType);
            Assert.Equal(WeldTypeCode.DblFilletWeld, ToLib.WeldDataConverter.ConvertToObject(new WeldData { Material = material, Type = ModelWeldType.DoubleFilletOrPartialPenetration }, library).WeldType);
            Assert.Equal(WeldTypeCode.FilletWeld | WeldTypeCode.Intermittent, ToLib.WeldDataConverter.ConvertToObject(new IntermittentWeldData { Material = material, Type = ModelWeldType.Fillet }, library).WeldType);
        }

        // slot 105 reads back as a weld of the model: material, size and shape; the intermittent flag gives an intermittent weld
        [Fact]
        public void WeldIsReadFromSlot105()
        {
            var library = new LibraryDataMock();
            var lib = new LibItemData();
            lib.WriteObject(105, new WeldDataCmdProp { WeldType = WeldTypeCode.KSmooth, Size = 0.006, Material = new MaterialMprlData { Id = 4 } });

            var weld = ToModel.WeldDataConverter.ConvertFromLibData(lib, library);

            Assert.IsNotType<IntermittentWeldData>(weld);
            Assert.Equal(ModelWeldType.KSmooth, weld.Type);
            Assert.Equal(0.006, weld.Size);
            Assert.Same(library.GetWeldMaterial(new MaterialMprlData { Id = 4 }), weld.Material);

            var intermittent = ToModel.WeldDataConverter.ConvertFromObject(new WeldDataCmdProp { WeldType = WeldTypeCode.KFillet | WeldTypeCode.Intermittent, Material = new MaterialMprlData { Id = 4 } }, library);
            Assert.IsType<IntermittentWeldData>(intermittent);
            // no other kind of weld carries the intermittent flag
            foreach (WeldTypeCode kind in Enum.GetValues(typeof(WeldTypeCode)))
                if (kind != WeldTypeCode.Intermittent)
                    Assert.IsNotType<IntermittentWeldData>(ToModel.WeldDataConverter.ConvertFromObject(new WeldDataCmdProp { WeldType = kind, Material = new MaterialMprlData { Id = 4 } }, library));
        }

        // the butt shapes: a divided single bevel is a half-V, a divided double bevel a double-V; unknown codes fall back to a fillet
        [Fact]
        public void WeldCodesMapToModelShapes()
        {
            var library = new LibraryDataMock();
            ModelWeldType Shape(WeldTypeCode code) =>
                ToModel.WeldDataConverter.ConvertFromObject(new WeldDataCmdProp { WeldType = code, Material = new MaterialMprlData { Id = 1 } }, library).Type;

            Assert.Equal(ModelWeldType.KConcave, Shape(WeldTypeCode.KConcave));
            Assert.Equal(ModelWeldType.BWeldBeveled, Shape(WeldTypeCode.BWeldBeveled));
            Assert.Equal(ModelWeldType.BWeldHalfVWSided, Shape(WeldTypeCode.BWeldHalfVeeSided));
            Assert.Equal(ModelWeldType.BWeldHalfVWSided, Shape(WeldTypeCode.BWeldDividedSingleBeveled));
            Assert.Equal(ModelWeldType.BWeldDoubleVWSided, Shape(WeldTypeCode.BWeldDividedDoubleBeveled));
            Assert.Equal(ModelWeldType.KFillet, Shape(WeldTypeCode.PlugWeld));
        }

        // the library hands out one object per id and maps it back to that id; an object it never handed out is refused
        [Fact]
        public void LibraryKeepsOneObjectPerIdAndMapsItBack()
        {
            var library = new LibraryDataMock();
            var a = library.GetSteelMaterial(new MatOpCmdProp { MatId = 5 });
            var b = library.GetSteelMaterial(new MatOpCmdProp { MatId = 6 });

            Assert.Same(a, library.GetSteelMaterial(new MatOpCmdProp { MatId = 5 }));
            Assert.NotSame(a, b);
            Assert.Equal(6, library.GetSteelMaterial(b).MatId);
            Assert.Equal(5, library.GetSteelMaterial(a).MatId);

            var css = library.GetCrossSection(new CssOpCmdProp { CssId = 9 });
            library.GetCrossSection(new CssOpCmdProp { CssId = 10 });
            Assert.Equal(9, library.GetCrossSection(css).CssId);

            var other = new LibraryDataMock().GetSteelMaterial(new MatOpCmdProp { MatId = 5 });
            Assert.Throws<InvalidOperationException>(() => library.GetSteelMaterial(other));
        }
    }
}
