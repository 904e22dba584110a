using System;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using PrideZa.Services.Detail;
using PrideZa.SMemberModel;
using Xunit;

namespace Tests.Detail
{
    public class DetailLoadAndSumChecksTests
    {
        private sealed class Region : IRegion3D, IModelItem
        {
            public IPolyLine3D Outline { get; set; }
            public IList<IPolyLine3D> Openings { get; } = new List<IPolyLine3D>();
            public IMatrix44 LCS { get; set; }
            public Guid ContainerID => Guid.Empty;
            public int Id { get; set; }
            public string Name { get; set; }
            public void Modify() { }
            public void NotifyAllChanges() { }
        }

        private sealed class Element : IElement2D
        {
            public IMaterial Material { get; set; }
            public IRegion3D GeometricRegion { get; set; }
            public IList<IPolyLine3D> InnerLines { get; set; }
            public IList<IPoint3D> InnerPoints { get; set; }
            public double EccentricityZ { get; set; }
            public double Thickness { get; set; }
            public Element2DType ElementType { get; set; }
            public Guid ContainerID => Guid.Empty;
            public int Id { get; set; }
            public string Name { get; set; }
            public void Modify() { }
            public void NotifyAllChanges() { }
            public int CompareTo(object obj) => 0;
        }

        private sealed class LoadCase : ILoadCase
        {
            public int Id { get; set; }
            public string Name { get; set; }
            public LoadCaseType LoadType => default;
            public bool IsPermanentRheoligical => false;
            public IList<ILoadOnSurface> LoadsOnSurface { get; } = new List<ILoadOnSurface>();
            public IList<ILoadOnLine> LoadsOnLine => null;
            public SyneLin.OpenModel.Loading.LoadCaseSubType SubType => default;
            public Guid ContainerID => Guid.Empty;
            public void Modify() { }
            public void NotifyAllChanges() { }
        }

        private sealed class Load : ILoadOnSurface
        {
            public double Fx { get; set; }
            public double Fy { get; set; }
            public double Fz { get; set; }
            public object ReferencedGeometry { get; set; }
        }

        // per load case each element's summed area load is compared with the first element's:
        // LC1: region 1 gets Fz -5, region 2 gets -2 and -3 (sum -5), region 3 -5: equal, no warning;
        // LC2: region 1 -5, region 2 nothing (0), region 3 -4: two differ, one warning each
        [Fact]
        public void DifferentlyLoadedElementsOfOneThicknessGetAWarningPerElement()
        {
            Region r1 = new() { Id = 1 }, r2 = new() { Id = 2 }, r3 = new() { Id = 3 };
            var lc1 = new LoadCase { Id = 1, Name = "LC1" };
            lc1.LoadsOnSurface.Add(new Load { Fz = -5, ReferencedGeometry = r1 });
            lc1.LoadsOnSurface.Add(new Load { Fz = -2, ReferencedGeometry = r2 });
            lc1.LoadsOnSurface.Add(new Load { Fz = -3, ReferencedGeometry = r2 });
            lc1.LoadsOnSurface.Add(new Load { Fz = -5, ReferencedGeometry = r3 });
            var lc2 = new LoadCase { Id = 2, Name = "LC2" };
            lc2.LoadsOnSurface.Add(new Load { Fz = -5, ReferencedGeometry = r1 });
            lc2.LoadsOnSurface.Add(new Load { Fz = -4, ReferencedGeometry = r3 });
            var storage = new ContainerStorageImmutable();
            storage.GetContainer<ILoadCase>().Add(lc1, 1);
            storage.GetContainer<ILoadCase>().Add(lc2, 2);
            var group = new IElement2D[] { new Element { GeometricRegion = r1, Thickness = 0.2 }, new Element { GeometricRegion = r2, Thickness = 0.2 }, new Element { GeometricRegion = r3, Thickness = 0.2 } }
                .GroupBy(e => e.Thickness).Single();
            var validator = new DetailMembersValidator(null);

            validator.ValidateEqualElemsLoading(storage, group);

            Assert.Equal(2, validator.ValidationMessages.Count);
            Assert.All(validator.ValidationMessages, m =>
            {
                Assert.Equal(ValidationMessageType.Warning, m.MessageType);
                Assert.Contains("'LC2'", m.Message);
            });
        }

        // a negative limit is refused; clearing drops the messages and the collected sums, so a
        // later check has nothing to report (a sum left over would need the units provider, null here)
        [Fact]
        public void NegativeLimitIsRefusedAndClearingDropsTheSums()
        {
            var validator = new DetailMembersValidator(null);
            Assert.Throws<ArgumentException>(() => validator.ValidateSumForces(-1));

            validator.AddForceForSumValidation(1, "LC1", 25000);
            validator.ValidationMessages.Add(new DetailValidationMessage("old", ValidationMessageType.Error));
            validator.ClearValidationMessages();
            validator.ValidateSumForces(10000);

            Assert.Empty(validator.ValidationMessages);
        }
    }
}
