using System;
using SyneLin.WsLib;
using Xunit;

namespace Tests.Framework
{
    public class LibraryItemsTests
    {
        // a library item copied in the working set owns its values: changing the copy's record
        // bytes leaves the source as it was; Copy overwrites the target, also with "no item"
        [Fact]
        public void WorkingSetCopiesOwnTheirLibraryItem()
        {
            var rec = new DataRec { Id = 3, Type = "Double", Data = new byte[] { 1, 2 } };
            var source = new WsLibData { TypeId = Guid.NewGuid(), LibData = new LibItemData { Name = "C30/37" } };
            source.LibData.Data[3] = rec;

            WsLibData clone = source.Clone();
            Assert.Equal(source.TypeId, clone.TypeId);
            Assert.NotSame(source.LibData, clone.LibData);
            clone.LibData.Data[3].Data[0] = 9;
            Assert.Equal(1, rec.Data[0]);

            var target = new WsLibData();
            WsLibData.Copy(source, target);
            Assert.Equal("C30/37", target.LibData.Name);
            Assert.NotSame(source.LibData, target.LibData);
            WsLibData.Copy(new WsLibData(), target);
            Assert.Null(target.LibData);
            Assert.Equal(Guid.Empty, target.TypeId);
        }

        // a record's stored type name reads back as its enum value; a name that is not one
        // (wrong case, null, unknown) reads as Unknown for records and for definitions alike
        [Fact]
        public void StoredTypeNamesThatAreNoTypeReadAsUnknown()
        {
            Assert.Equal(TypeValue.String, DataRec.ParseType("String"));
            Assert.Equal(TypeValue.Unknown, DataRec.ParseType("string"));
            Assert.Equal(TypeValue.Unknown, DataRec.ParseType(null));
            Assert.Equal(TypeValue.Unknown, new DataRec { Type = "Bogus" }.TypeValue);

            Assert.Equal(TypeValue.Int, new DefineRec { Type = "Int" }.TypeValue);
            Assert.Equal(TypeValue.Unknown, new DefineRec { Type = "int" }.TypeValue);
            var def = new DefineRec { TypeValue = TypeValue.String };
            Assert.Equal("String", def.Type);
        }
    }
}
