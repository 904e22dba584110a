using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using PrideZa.OpenModelLink;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using Xunit;

namespace Tests.Connections
{
    public class ConnectionDescriptorFactoryTests
    {
        // plate "P2" belongs to the second connection only: found there (the second of its two
        // plates), not in the first
        [Fact]
        public void PlateIsFoundByOriginalIdInItsConnectionOnly()
        {
            var first = new ConnectionData();
            first.Plates.Add(new PlateData { OriginalModelId = "P1" });
            var second = new ConnectionData();
            second.Plates.Add(new PlateData { OriginalModelId = "P1" });
            var p2 = new PlateData { OriginalModelId = "P2" };
            second.Plates.Add(p2);
            var model = new OpenModel();
            model.Connections.Add(first);
            model.Connections.Add(second);

            Assert.Same(p2, ConnectionDescriptorFactory.FindPlateById(model, "P2", 1));
            Assert.Null(ConnectionDescriptorFactory.FindPlateById(model, "P2"));
        }

        // a weld joining plate "P1" to beam "B1" gives one pair, stored with the beam first
        [Fact]
        public void PlateWeldedToBeamIsStoredOnceWithTheBeamFirst()
        {
            var connection = new ConnectionData();
            connection.Plates.Add(new PlateData { OriginalModelId = "P1" });
            connection.Beams.Add(new BeamData { OriginalModelId = "B1" });
            var model = new OpenModel();
            model.Connections.Add(connection);
            var descriptor = NewDescriptorWithoutWpfLists(model);
            descriptor.PltIdMap.Add("P1", 1);
            descriptor.BeamIdMap.Add("B1", 2);
            var weld = new WeldData();
            weld.ConnectedPartIds.Add("P1");
            weld.ConnectedPartIds.Add("B1");

            ConnectionDescriptorFactory.AddWeld(weld, descriptor, model);

            var pair = Assert.Single(descriptor.WeldDescriptors);
            Assert.Equal(AsObjectType.Beam, pair.FirstObjType);
            Assert.Equal("B1", pair.FirstObjAsId);
            Assert.Equal(2, pair.FirstObjOperationId);
            Assert.Equal(AsObjectType.Plate, pair.SecondObjType);
            Assert.Equal("P1", pair.SecondObjAsId);
            Assert.Equal(1, pair.SecondObjOperationId);
        }

        // ConnectionDescriptor's constructor makes lists of WPF-point descriptors, which Mono
        // cannot load; the weld pairing reads only the id maps and the weld list, so only those
        // are made here
        private static ConnectionDescriptor NewDescriptorWithoutWpfLists(OpenModel model)
        {
            var descriptor = (ConnectionDescriptor)FormatterServices.GetUninitializedObject(typeof(ConnectionDescriptor));
            SetBackingField(descriptor, "WeldDescriptors", new List<WeldDescriptor>());
            SetBackingField(descriptor, "PltIdMap", new Dictionary<string, int>());
            SetBackingField(descriptor, "BeamIdMap", new Dictionary<string, int>());
            descriptor.OpenModel = model;
            return descriptor;
        }

        private static void SetBackingField(object target, string property, object value)
        {
            target.GetType().GetField("<" + property + ">k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(target, value);
        }
    }
}
