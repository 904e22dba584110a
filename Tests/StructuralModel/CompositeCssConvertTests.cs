using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CI.DataModel;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using StructuralModelTools.Creator;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Material;
using Xunit;
using OpenCss = SyneLin.OpenModel.CrossSection;

namespace Tests.StructuralModel
{
    // export of composite beam sections to the open model: the first component is the steel
    // part (its material is the section's), the last the slab (its material a parameter)
    public class CompositeCssConvertTests
    {
        private sealed class Mat : IMaterial, IModelItem
        {
            public SyneLin.WsLibCssService.MaterialType GetMaterialType() => default;
            public double RotationMassDensity => 0;
            public void SetIsCustomMaterial(bool isCustomMaterial) { }
            public int Uid { get; private set; }
            public void SetMaterialUid(int uid) { Uid = uid; }
            public void SetAdditionalString(string additionalString) { }
            public void SetMaterialName(string name) { }
            public System.Guid ContainerID => System.Guid.Empty;
            public int Id { get; set; }
            public string Name { get; set; }
            public double E => 2.1e11;
            public double Poisson => 0.3;
            public void Modify() { }
            public void NotifyAllChanges() { }
        }

        private static readonly Mat Steel = new Mat { Id = 1, Name = "S355" }, Concrete = new Mat { Id = 2, Name = "C30/37" };
        private static readonly MatSteelEc2 OpenSteel = new MatSteelEc2 { Id = 11 };
        private static readonly MatConcreteEc2 OpenConcrete = new MatConcreteEc2 { Id = 12 };

        private static OpenCss.CrossSectionParameter Convert(string name, IRegion2D steelPart, IRegion2D slab)
        {
            var css = new CrossSection(5, "Composite");
            css.Components.Items.Add(new CssComponent(steelPart, Steel));
            css.Components.Items.Add(new CssComponent(slab, Concrete));
            var refMap = new Dictionary<IModelItem, OpenElementId> { { Steel, OpenSteel }, { Concrete, OpenConcrete } };
            var openModel = new OpenModel();
            var result = new OpenCss.CrossSectionParameter();

            MethodInfo method = typeof(OpenModelCreator).Assembly.GetType("StructuralModelTools.Creator.OpenModelCssConvert")
                .GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static);
            Assert.True((bool)method.Invoke(null, new object[] { new OpenModelCreator(openModel), result, css, openModel, refMap }));
            return result;
        }

        private static double Value(OpenCss.CrossSectionParameter css, string name) =>
            ((OpenCss.ParameterDouble)css.Parameters.Single(p => p.Name == name)).Value;

        private static OpenElementId Ref(OpenCss.CrossSectionParameter css, string name) =>
            ((OpenCss.ParameterReferenceElement)css.Parameters.Single(p => p.Name == name)).Value.Element;

        // trapezoid rib (height 0.3, top 0.2, bottom 0.1) under a slab 1.5 wide, 0.12 high:
        // h_t1 is the rib height, b_t1 its top and b_t2 its bottom width, b_c the slab width and
        // h_c its height. T rib (height 0.4, web 0.02, flange 0.2 wide and 0.03 thick, offset
        // 0.05) under a slab 1.2 wide, 0.15 high: the rib sizes under their names, the slab as bc
        // (width) and h_c (height)
        [Fact]
        public void CompositeRibsUnderSlab()
        {
            var css = Convert("ConvertCompositeBeamTrapezoid", new Trapezoid1(0.3, 0.2, 0.1), new Rectangle2D(1.5, 0.12, true));

            Assert.Equal(OpenCss.CrossSectionType.CompositeBeamTrapezoid, css.CrossSectionType);
            Assert.Equal("Composite", css.Name);
            Assert.Same(OpenSteel, css.Material.Element);
            Assert.Equal(0.3, Value(css, "h_t1"));
            Assert.Equal(0.2, Value(css, "b_t1"));
            Assert.Equal(0.1, Value(css, "b_t2"));
            Assert.Equal(1.5, Value(css, "b_c"));
            Assert.Equal(0.12, Value(css, "h_c"));
            Assert.Same(OpenConcrete, Ref(css, "material_c"));

            var t = new ShapeTBase { H = 0.4, TW = 0.02, BF = 0.2, TF = 0.03, Offset = 0.05 };
            css = Convert("ConvertCompositeBeamTresT", t, new Rectangle2D(1.2, 0.15, true));

            Assert.Equal(OpenCss.CrossSectionType.CompositeBeamTresT, css.CrossSectionType);
            Assert.Same(OpenSteel, css.Material.Element);
            Assert.Equal(0.4, Value(css, "h_t"));
            Assert.Equal(0.02, Value(css, "tw_t"));
            Assert.Equal(0.2, Value(css, "b_t"));
            Assert.Equal(0.03, Value(css, "tf_t"));
            Assert.Equal(0.05, Value(css, "a_hance"));
            Assert.Equal(1.2, Value(css, "bc"));
            Assert.Equal(0.15, Value(css, "h_c"));
            Assert.Same(OpenConcrete, Ref(css, "material_c"));
        }
    }
}
