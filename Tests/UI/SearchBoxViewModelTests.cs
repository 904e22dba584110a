using System;
using PrideZa.ConDesignProposer.Common;
using PrideZa.Connections.PresentationLogic.ViewModels.Wizard;
using Xunit;

namespace Tests.UI
{
    public class SearchBoxViewModelTests
    {
        private sealed class Item : IConnectionDesignItemViewModel
        {
            public Item(Guid id, string name) { Id = id; ConnectionDesignItem = new ConDesignItem { Name = name }; }
            public IConDesignItem ConnectionDesignItem { get; }
            public Guid Id { get; }
            public string Name => ConnectionDesignItem.Name;
            public bool IsParametric => false;
            public byte[] Picture => null;
            public DateTime Created => default;
            public int SortPriorityByDesignSet => 0;
            public int SortPriorityByParametric => 0;
            public int SortPriorityByDirection => 0;
            public int SortPriorityByCrossSection => 0;
            public int SortPriorityByConnectors => 0;
        }

        // the wizard's search text: empty shows all, a GUID matches that id only, other text is a
        // case-insensitive part of the name (a nameless item never matches)
        [Fact]
        public void FiltersByIdOrCaseInsensitiveNamePart()
        {
            var id = Guid.NewGuid();
            var endPlate = new Item(id, "End Plate Moment");
            var other = new Item(Guid.NewGuid(), "Base plate");
            var nameless = new Item(Guid.NewGuid(), null);
            var search = new SearchBoxViewModel();

            Assert.True(search.FilterItem(nameless));

            search.FullText = "PLATE";
            Assert.True(search.FilterItem(endPlate));
            Assert.True(search.FilterItem(other));
            Assert.False(search.FilterItem(nameless));

            search.FullText = "moment";
            Assert.True(search.FilterItem(endPlate));
            Assert.False(search.FilterItem(other));

            search.FullText = id.ToString().ToUpperInvariant();
            Assert.True(search.FilterItem(endPlate));
            Assert.False(search.FilterItem(other));
        }
    }
}
