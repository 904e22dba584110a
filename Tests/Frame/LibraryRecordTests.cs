using System;
using System.Collections.Generic;
using SyneLin.MprlModel;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using Xunit;

namespace Tests.Frame
{
    public class LibraryRecordTests
    {
        // a library section without dimensions is matched by name alone; one with dimensions by
        // its form code and every dimension, exactly, and never matches one without
        [Fact]
        public void CrossSectionRecordsMatchByNameOrByFormAndDimensions()
        {
            var byName = new CssMprlData { Name = "HEA200" };
            Assert.True(byName.Equals(new CssMprlData { Name = "HEA200", FormCode = "IShape", TableId = Guid.NewGuid() }));
            Assert.False(byName.Equals(new CssMprlData { Name = "HEA220" }));
            Assert.False(byName.Equals("HEA200"));

            var rect = new CssMprlData { Name = "R", FormCode = "Rect", ProfGeom = new List<double> { 0.3, 0.5 } };
            Assert.True(rect.Equals(new CssMprlData { Name = "R", FormCode = "Rect", ProfGeom = new List<double> { 0.3, 0.5 } }));
            Assert.False(rect.Equals(new CssMprlData { Name = "R", FormCode = "Rect", ProfGeom = new List<double> { 0.3, 0.50001 } }));
            Assert.False(rect.Equals(new CssMprlData { Name = "R", FormCode = "Rect", ProfGeom = new List<double> { 0.3 } }));
            Assert.False(rect.Equals(new CssMprlData { Name = "R", FormCode = "Round", ProfGeom = new List<double> { 0.3, 0.5 } }));
            Assert.False(rect.Equals(new CssMprlData { Name = "R", FormCode = "Rect" }));
        }

        // a clone owns its dimensions and characteristics: editing them leaves the original alone
        [Fact]
        public void CrossSectionCloneDoesNotShareItsLists()
        {
            var src = new CssMprlData { Name = "R", FormCode = "Rect", ProfGeom = new List<double> { 0.3, 0.5 }, Characteristics = new[] { 0.15 } };
            var cln = (CssMprlData)src.Clone();
            cln.ProfGeom[0] = 9;
            cln.Characteristics[0] = 9;
            Assert.Equal(0.3, src.ProfGeom[0]);
            Assert.Equal(0.15, src.Characteristics[0]);
            Assert.True(src.Equals(new CssMprlData { Name = "R", FormCode = "Rect", ProfGeom = new List<double> { 0.3, 0.5 } }));
        }

        // a form code names one or several families, '|' between; names that are no family are
        // skipped, and none at all gives no family
        [Fact]
        public void FormCodeNamesTheFamiliesOfTheSection()
        {
            Assert.Equal(CssType.IShape, new CssMprlData { FormCode = "IShape" }.GetCssType());
            Assert.Equal(CssType.ANGLE | CssType.RHS, new CssMprlData { FormCode = "L|zz|RHS" }.GetCssType());
            Assert.Equal(CssType.None, new CssMprlData { FormCode = "zz" }.GetCssType());
        }

        // two fasteners are the same when name, user edit, kind and code agree; the table id is
        // not compared
        [Fact]
        public void FastenersMatchByNameEditAndCode()
        {
            IEquatable<FastenerMprlData> m16 = new FastenerMprlData { Name = "M16", CountryCode = CodeType.ECEN, TableId = Guid.NewGuid() };
            Assert.True(m16.Equals(new FastenerMprlData { Name = "M16", CountryCode = CodeType.ECEN, TableId = Guid.NewGuid() }));
            Assert.False(m16.Equals(new FastenerMprlData { Name = "M20", CountryCode = CodeType.ECEN }));
            Assert.False(m16.Equals(new FastenerMprlData { Name = "M16", CountryCode = CodeType.AISC }));
            Assert.False(m16.Equals(new FastenerMprlData { Name = "M16", CountryCode = CodeType.ECEN, UserEdit = true }));
            Assert.False(m16.Equals(null));
        }

        // a copied bolt assembly gets its own fastener record, id and flags
        [Fact]
        public void BoltAssemblyCopyOwnsItsFastener()
        {
            var from = new BoltAssemblyData { Id = 4, Flags = LibraryItemFlags.Unavailable, MprlId = new FastenerMprlData { Name = "M16", CountryCode = CodeType.AISC } };
            var to = (BoltAssemblyData)from.Clone();
            Assert.Equal(4, to.Id);
            Assert.Equal(LibraryItemFlags.Unavailable, to.Flags);
            Assert.NotSame(from.MprlId, to.MprlId);
            Assert.Equal("M16", to.MprlId.Name);
            Assert.Equal(CodeType.AISC, to.MprlId.CountryCode);

            BoltAssemblyData.Copy(new BoltAssemblyData { Id = 1 }, to);
            Assert.Null(to.MprlId);
        }

        // an assembly is named by the user's name (parameter -1 of its library data); without one,
        // or with the library's own name, by the bolt; an unavailable one says so after the name,
        // and "???" stands in for a missing name
        [Fact]
        public void BoltAssemblyNameFallsBackToTheBolt()
        {
            var a = new BoltAssemblyData { MprlId = new FastenerMprlData { Name = "M16" } };
            Assert.Equal("M16", a.GetName());
            Assert.Equal("M16", a.ToString());

            a.LibData = new LibItemData();
            a.LibData.WriteObject(-1, new StringParam { Value = "Anchors A" });
            Assert.Equal("Anchors A", a.GetName());
            a.LibData.WriteObject(-1, new StringParam { Value = "" });
            Assert.Equal("M16", a.GetName());
            a.LibData.WriteObject(-1, new StringParam { Value = "M16" });
            Assert.Equal("M16", a.GetName());

            a.Flags = LibraryItemFlags.Unavailable;
            Assert.StartsWith("M16 (", a.ToString());
            Assert.EndsWith(")", a.ToString());
            a.LibData = null;
            a.MprlId.Name = "";
            Assert.StartsWith("??? (", a.ToString());
        }
    }
}
