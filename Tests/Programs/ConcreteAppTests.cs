using System;
using System.Collections.Generic;
using App;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Services.Common;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using PrideZa.SMemberModel;
using SyneLin.SolverController;
using Xunit;
using R = SyneLin.OpenModel.Result;

namespace Tests.Programs
{
	public class ConcreteAppTests
	{
		// one cached runner per calculation type: asking again for a type gives the same entry
		[Fact]
		public void CacheKeepsOneEntryPerCalculationType()
		{
			var cache = new CalculationCache(null);

			var linear = cache.GetOrCreateEntry(CalculationType.Linear);
			var nla = cache.GetOrCreateEntry(CalculationType.NLA);

			Assert.NotSame(linear, nla);
			Assert.Equal(CalculationType.NLA, nla.CalculationType);
			Assert.Same(linear, cache.GetOrCreateEntry(CalculationType.Linear));
			Assert.Equal(CalculationType.Linear, linear.CalculationType);
			Assert.Same(nla, cache.GetOrCreateEntry(CalculationType.NLA));
		}

		public sealed class Plate
		{
			public int Width { get; set; } = 250;
			public string Grade { get; set; }
		}

		// the warning line: "WARNING OPENISSUE: value <type>: <name> = <value>", then the builder's
		// text and the issue note, joined by ": "; a property without value (null, unknown, or
		// named in another case) repeats the warning prefix with its name; with no component only
		// the name part stands
		[Fact]
		public void WarningLineJoinsComponentPropertyAndNote()
		{
			var plate = new Plate();
			string type = typeof(Plate).ToString();

			Assert.Equal("WARNING OPENISSUE: value " + type + ": Width = 250: propertyName: XZ-12", new PrimaryDescriptionBuilder(plate, "Width", "XZ-12").Describe());
			Assert.Equal("WARNING OPENISSUE: value " + type + ": WARNING OPENISSUE: value Grade: commandName", new SecondaryDescriptionBuilder(plate, "Grade", null).Describe());
			Assert.Equal("WARNING OPENISSUE: value " + type + ": WARNING OPENISSUE: value width: commandName", new SecondaryDescriptionBuilder(plate, "width", null).Describe());
			Assert.Equal("WARNING OPENISSUE: value Width: propertyName", new PrimaryDescriptionBuilder(null, "Width", null).Describe());
			Assert.Equal("commandName: XZ-1", new SecondaryDescriptionBuilder(null, null, "XZ-1").Describe());
		}

		private sealed class Element : IElement1D
		{
			public double RotationY => 0;
			public double RotationZ => 0;
			public Guid ContainerID => Guid.Empty;
			public int Id { get; set; }
			public string Name { get; set; }
			public ISegment3D Segment => null;
			public ICrossSection CrossSectionBegin => null;
			public ICrossSection CrossSectionEnd => null;
			public double RotationRx => 0;
			public double EccentricityBeginX => 0;
			public double EccentricityBeginY => 0;
			public double EccentricityBeginZ => 0;
			public double EccentricityEndX => 0;
			public double EccentricityEndY => 0;
			public double EccentricityEndZ => 0;
			public CardinalPoints CardinalPoints { get; set; }
			public void SetEccentricityReference(EccentricityReference eccentricityReference) { }
			public void SetCrossSection(ICrossSection crossSection) { }
			public void Modify() { }
			public void NotifyAllChanges() { }
		}

		private sealed class Member : IMember1D
		{
			public GALVENO.StructModel.Libraries.CrossSection.ICrossSection CrossSection => null;
			public Guid ContainerID => Guid.Empty;
			public int Id { get; set; }
			public string Name { get; set; }
			public IList<IElement1D> Elements1D { get; } = new List<IElement1D>();
			public IList<IElement1D> Elements => Elements1D;
			public IPolyLine3D Geometry => null;
			public bool IsTapered => false;
			public bool HasSpans => false;
			public ISpanDefinition SpanDefinition => null;
			public ISegment3D GetPointAt(double position, out double chord, out int segmentIndex) => throw new NotSupportedException();
			public double GetChord() => throw new NotSupportedException();
			public Matrix44 GetTransformationMatrix(double relativePosition) => throw new NotSupportedException();
			public void Modify() { }
			public void NotifyAllChanges() { }
		}

		private sealed class LoadCase : ILoadCase
		{
			public Guid ContainerID => Guid.Empty;
			public int Id { get; set; }
			public string Name { get; set; }
			public LoadCaseType LoadType => default;
			public bool IsPermanentRheoligical => false;
			public IList<ILoadOnSurface> LoadsOnSurface => null;
			public IList<ILoadOnLine> LoadsOnLine => null;
			public SyneLin.OpenModel.Loading.LoadCaseSubType SubType => default;
			public void Modify() { }
			public void NotifyAllChanges() { }
		}

		private sealed class CombiInput : ICombiInput
		{
			public Guid ContainerID => Guid.Empty;
			public int Id { get; set; }
			public string Name { get; set; }
			public TypeOfCombi CombiType() => default;
			public void Modify() { }
			public void NotifyAllChanges() { }
		}

		private sealed class Model : IStructuralModel
		{
			public IContainerStorage ContainerStorage { get; } = new ContainerStorageImmutable();
			public IStructuralModelOrigin Origin => null;
			public ICssFactory CrossSectionFactory => null;
			public IMaterialFactory MaterialFactory => null;
			public string ModelName => "m";
			public string CheckModelNetDrive => null;
			public IContainer<T> GetContainer<T>() => ContainerStorage.GetContainer<T>();
			public IStructuralModelModifyCtx UseModifyCtx() => throw new NotSupportedException();
			public void Commit() { }
		}

		private sealed class Input : IServiceInputParam
		{
			public IStructuralModel StructuralModel { get; } = new Model();
			public CI.ProjectData.IProjectData ProjectData { get; set; }
			public string ModelName { get; set; }
		}

		// a result member is found by id among the members, a result element through the member
		// listing it (the first such member); an element's owner is the member holding that very
		// element object; a loading maps to the load case, combination or result class of its id;
		// no match gives null; kinds with no mapping throw
		[Fact]
		public void ResultReferencesResolveToModelItems()
		{
			var input = new Input();
			var storage = input.StructuralModel.ContainerStorage;
			var e5 = new Element { Id = 5 };
			var e7 = new Element { Id = 7 };
			var m1 = new Member { Id = 1, Elements1D = { e5 } };
			var m2 = new Member { Id = 2, Elements1D = { e7 } };
			var m3 = new Member { Id = 3, Elements1D = { new Element { Id = 7 } } };
			storage.GetContainer<IMember1D>().Add(m1, 1);
			storage.GetContainer<IMember1D>().Add(m2, 2);
			storage.GetContainer<IMember1D>().Add(m3, 3);
			var lc = new LoadCase { Id = 4 };
			storage.GetContainer<ILoadCase>().Add(lc, 4);
			var combi = new CombiInput { Id = 4 };
			storage.GetContainer<ICombiInput>().Add(combi, 4);

			Assert.Same(m2, ModelItemResolver.ResolveMemberItem(new R.Member { Id = 2, MemberType = R.MemberType.Member1D }, input));
			Assert.Null(ModelItemResolver.ResolveMemberItem(new R.Member { Id = 9, MemberType = R.MemberType.Member1D }, input));
			Assert.Same(m1, ModelItemResolver.ResolveMemberItem(new R.Member { Id = 5, MemberType = R.MemberType.Element1D }, input));
			Assert.Same(m2, ModelItemResolver.ResolveMemberItem(new R.Member { Id = 7, MemberType = R.MemberType.Element1D }, input));
			Assert.Null(ModelItemResolver.ResolveMemberItem(new R.Member { Id = 1, MemberType = R.MemberType.Element1D }, input));
			Assert.Throws<InvalidOperationException>(() => ModelItemResolver.ResolveMemberItem(new R.Member { Id = 1, MemberType = (R.MemberType)9 }, input));

			Assert.Same(m3, ModelItemResolver.ResolveOwnerMember(m3.Elements[0], input));
			Assert.Same(m1, ModelItemResolver.ResolveOwnerMember(m1, input));
			Assert.Null(ModelItemResolver.ResolveOwnerMember(new Element { Id = 5 }, input));
			Assert.Throws<InvalidOperationException>(() => ModelItemResolver.ResolveOwnerMember(lc, input));

			Assert.Same(lc, ModelItemResolver.ResolveLoadingItem(new R.Loading { Id = 4, LoadingType = R.LoadingType.MemberCase }, input));
			Assert.Same(combi, ModelItemResolver.ResolveLoadingItem(new R.Loading { Id = 4, LoadingType = R.LoadingType.MemberCombi }, input));
			Assert.Null(ModelItemResolver.ResolveLoadingItem(new R.Loading { Id = 4, LoadingType = R.LoadingType.Result1D }, input));
			Assert.Throws<InvalidOperationException>(() => ModelItemResolver.ResolveLoadingItem(new R.Loading { Id = 4, LoadingType = R.LoadingType.LoadCase }, input));
		}
	}
}
