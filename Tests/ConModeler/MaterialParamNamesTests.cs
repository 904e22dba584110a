using System;
using System.Collections.Generic;
using GALVENO.StructModel.Libraries.CrossSection;
using PrideZa.ConnectionParamSet;
using SyneLin.MprlModel;
using SyneLin.MprlModel.StorageManager;
using SyneLin.WsLibCssService;
using Xunit;

namespace Tests.ConModeler
{
    public class MaterialParamNamesTests
    {
        private sealed class Header : IMprlElementHeader
        {
            public string Name { get; set; }
            public Guid DatabaseTableUniqueId { get; set; }
            public Guid UniqueElementId { get; set; } = Guid.NewGuid();
        }

        private static readonly object Gate = new object();
        private static bool filled;

        // the section library holds one table a profile family, as the real one does
        private static void FillLibrary()
        {
            lock (Gate)
            {
                if (filled)
                {
                    return;
                }

                var storage = (MemoryStorage)StorageManager.Instance.GetStorageByType(StorageType.CSS);
                void Table(CssType type, params string[] names)
                {
                    var table = Guid.NewGuid();
                    foreach (var name in names)
                    {
                        storage.Add(new Header { Name = name, DatabaseTableUniqueId = table }, new MprlFilter { ContainerType = TableContainerType.CRSC, CrossSectionTypeFilter = type }, null);
                    }
                }

                Table(CssType.I, "IPE80", "IPE100");
                Table(CssType.I, "HEA100", "HEA120");
                Table(CssType.I, "HEB100");
                Table(CssType.I, "IPN80");
                Table(CssType.U, "UPE80");
                Table(CssType.U, "UNP80");
                Table(CssType.U, "U40");
                Table(CssType.U, "UAP100");
                Table(CssType.U, "UE100");
                Table(CssType.RHS, "RHS50/30/2.5", "RHS60/40/3");
                Table(CssType.SHS, "SHS40/40/2.5");
                Table(CssType.L, "L20/3", "L30/3");
                Table(CssType.CHS, "CHS219.1/8.0");
                filled = true;
            }
        }

        // the European lists join the tables of a family: I of IPE, HEA, HEB and IPN, RHS of RHS and SHS;
        // a name finds its family with apostrophes dropped, an unknown name finds an empty list
        [Fact]
        public void EuropeanSectionNamesFindTheirFamily()
        {
            FillLibrary();
            var names = new MaterialParamNames(CodeType.EC);

            var i = names.GetCssNameList("HEA'120");
            Assert.Equal(new[] { "IPE80", "IPE100", "HEA100", "HEA120", "HEB100", "IPN80" }, i);
            Assert.Same(i, names.GetCssNameList(CrossSectionType.I));
            Assert.Equal(new[] { "RHS50/30/2.5", "RHS60/40/3", "SHS40/40/2.5" }, names.GetCssNameList("SHS40/40/2.5"));
            Assert.Equal(new[] { "UPE80", "UNP80", "U40", "UAP100", "UE100" }, names.GetCssNameList("U40"));
            Assert.Equal(new[] { "L20/3", "L30/3" }, names.GetCssNameList("L30/3"));
            Assert.Equal(new[] { "CHS219.1/8.0" }, names.GetCssNameList("CHS219.1/8.0"));
            Assert.Empty(names.GetCssNameList("W14X38"));
            Assert.Null(names.GetCssNameList(CrossSectionType.Uniform));
            Assert.Equal(new[] { "S 235", "S 275", "S 355", "S 450" }, names.SteelMaterialNames());

            // only the European and American codes have name sets
            Assert.Throws<NotImplementedException>(() => new MaterialParamNames(CodeType.CAN));
        }
    }
}
