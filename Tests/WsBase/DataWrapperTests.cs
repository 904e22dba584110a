using SyneLin.WsLib;
using Xunit;

namespace Tests.WsBase
{
    public class DataWrapperTests
    {
        // a record without payload wraps a new (empty) value; a changed value is written to the
        // record only by UpdateData, and a copy of the record reads the same value back; the
        // type is kept in the record as the enum's name
        [Fact]
        public void ValueIsWrittenToTheRecordAndReadBackFromACopy()
        {
            var record = new DataRec { Id = 7 };
            var wrapper = new DataWrapper<StringParam>(record);
            Assert.Null(wrapper.Value.Value);

            wrapper.Value.Value = "M16 8.8";
            Assert.Null(record.Data);
            wrapper.UpdateData();
            wrapper.Type = TypeValue.String;
            Assert.Equal("String", record.Type);

            var copy = new DataRec(record);
            Assert.NotSame(record.Data, copy.Data);
            Assert.True(record.Equals(copy));
            Assert.Equal("M16 8.8", new DataWrapper<StringParam>(copy).Value.Value);
        }
    }
}
