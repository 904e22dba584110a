using System;
using GALVENO.Results;
using Xunit;

namespace Tests.Results
{
    // the float comparer of result arrays: each extreme item picks its value from its own array
    // by Index; as its code notes, the pair goes to the tolerance test as (item2's value, item1's
    // value), so IsBigger tells whether item2's value exceeds item1's by more than 1e-10
    public class ResultsFloatComparerTests
    {
        private sealed class Item : IExtremeItem
        {
            public Item(int index) { Index = index; }
            public int Index { get; }
        }

        private sealed class Prop : IResultsProperty
        {
            public Prop(int index, float factor) { Index = index; Factor = factor; }
            public int Index { get; }
            public float Factor { get; }
        }

        [Fact]
        public void ComparesTheIndexedValuesOfTwoArrays()
        {
            IResultsComparer comparer = new ResultsFloatComparer();
            float[] a1 = { 9f, 3f };
            float[] a2 = { 2f, 7f };

            // item1 -> a1[1] = 3, item2 -> a2[1] = 7: item2's value is the bigger one
            Assert.True(comparer.IsBigger(new Item(1), a1, new Item(1), a2));
            Assert.False(comparer.IsSmaller(new Item(1), a1, new Item(1), a2));
            // item1 -> a1[1] = 3, item2 -> a2[0] = 2: item2's value is the smaller one
            Assert.False(comparer.IsBigger(new Item(1), a1, new Item(0), a2));
            Assert.True(comparer.IsSmaller(new Item(1), a1, new Item(0), a2));
        }

        // equal values and a gap of 5e-11 are within the 1e-10 tolerance: neither bigger nor
        // smaller; a gap of 2e-10 counts
        [Fact]
        public void DifferencesWithinTheToleranceDoNotCount()
        {
            var comparer = new ResultsFloatComparer();
            float[] zero = { 0f };
            var i = new Item(0);

            Assert.False(comparer.IsBigger(i, zero, i, new[] { 0f }));
            Assert.False(comparer.IsSmaller(i, zero, i, new[] { 0f }));
            Assert.False(comparer.IsBigger(i, zero, i, new[] { 5e-11f }));
            Assert.False(comparer.IsSmaller(i, zero, i, new[] { -5e-11f }));
            Assert.True(comparer.IsBigger(i, zero, i, new[] { 2e-10f }));
            Assert.True(comparer.IsSmaller(i, zero, i, new[] { -2e-10f }));
        }

        // the presented value is the entry at the property's Index times its Factor: 2.5 * 4 = 10;
        // dx is left as it was
        [Fact]
        public void ValueFor3DPresenterIsTheIndexedEntryTimesTheFactor()
        {
            IResultsComparer comparer = new ResultsFloatComparer();
            float val = 0f, dx = 7f;

            Assert.True(comparer.GetValFor3DPresenter(new Prop(1, 4f), new[] { 1f, 2.5f }, ref val, ref dx));
            Assert.Equal(10f, val);
            Assert.Equal(7f, dx);
        }
    }
}
