using System;
using App.Singletons;
using PrideZa.TeklaStructuresPlugin.Exporters;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;
using Tekla.Structures.Catalogs;
using Xunit;

namespace Tests.Links
{
    public class ExporterTests
    {
        // the exporter hands each object to the converter of the asked Tekla type and keeps what
        // it made: a cross-section's material is found in the open model and read from the
        // material catalogue, and asked again it is the same item until the mapping is reset; a
        // profile not in the catalogue gives null, which is not kept, so it is found once the
        // catalogue has it; a type with no converter stops the export
        [Fact]
        public void ObjectsAreConvertedByTypeAndKept()
        {
            var steel = new MatSteelEc2 { Id = 1, Name = "S355" };
            var model = new OpenModel();
            model.AddObject(steel);
            var css = new CrossSectionParameter { Id = 1, Name = "HEA300", Material = new ReferenceElement(steel) };
            var exporter = new Exporter { OpenModel = model };
            exporter.AddExporter(typeof(MaterialItem), new MaterialExporter(exporter));
            exporter.AddExporter(typeof(LibraryProfileItem), new ProfileItemExporter(exporter));
            var s355 = new MaterialItem { MaterialName = "S355", ModulusOfElasticity = 210000 };
            var hea300 = new LibraryProfileItem { ProfileName = "HEA300" };
            CatalogHandler.Materials.Add(s355);
            try
            {
                var item = Assert.IsType<MaterialItem>(exporter.GetTeklaStructureObject(typeof(MaterialItem), css));
                Assert.Equal("S355", item.MaterialName);
                Assert.Equal(210000, item.ModulusOfElasticity);
                Assert.Same(item, exporter.GetTeklaStructureObject(typeof(MaterialItem), css));

                Assert.Null(exporter.GetTeklaStructureObject(typeof(LibraryProfileItem), css));
                ProfileCatalog.Profiles.Add(hea300);
                Assert.Equal("HEA300", Assert.IsType<LibraryProfileItem>(exporter.GetTeklaStructureObject(typeof(LibraryProfileItem), css)).ProfileName);

                exporter.ResetMapping();
                Assert.NotSame(item, exporter.GetTeklaStructureObject(typeof(MaterialItem), css));
                Assert.Throws<Exception>(() => exporter.GetTeklaStructureObject(typeof(string), css));
            }
            finally
            {
                CatalogHandler.Materials.Remove(s355);
                ProfileCatalog.Profiles.Remove(hea300);
            }
        }
    }
}
