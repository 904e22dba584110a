using System;
using System.Collections.Immutable;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;
using PrideZa.DataModel;
using PrideZa.DataModel.Analyzers;
using Xunit;

namespace Tests.SMember
{
    // rules of the data-model analyzer that DomainModelAnalyzerTests does not reach: which records
    // it looks at, accessor accessibility, collection element types, the message arguments and the
    // exact shape a reference getter must have
    public class DomainModelAnalyzerRulesTests
    {
        private const string Head = @"
namespace System.Runtime.CompilerServices { internal static class IsExternalInit { } }
namespace M
{
    using System.Collections.Generic;
    using PrideZa.DataModel;
    using PrideZa.DataModel.Collections;

    public struct Mut { public double X; }
    public readonly struct RoPt { public double X { get; } }
    public record Tag { public string Text { get; init; } }
    public record BadTag { public string Text { get; set; } }
    public record Part : Entity { public string Name { get; init; } }
    public record SubPart : Part { }
";

        private static Diagnostic[] Run(string records)
        {
            string dir = Path.GetDirectoryName(typeof(object).Assembly.Location);
            var refs = new[] { typeof(object).Assembly.Location, typeof(Uri).Assembly.Location, typeof(Enumerable).Assembly.Location, typeof(Entity).Assembly.Location, Path.Combine(dir, "Facades", "netstandard.dll") }
                .Where(File.Exists).Select(p => (MetadataReference)MetadataReference.CreateFromFile(p));
            var tree = CSharpSyntaxTree.ParseText(Head + records + "\n}", new CSharpParseOptions(LanguageVersion.Latest));
            var compilation = CSharpCompilation.Create("M", new[] { tree }, refs, new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary, nullableContextOptions: NullableContextOptions.Enable));
            Assert.Empty(compilation.GetDiagnostics().Where(d => d.Severity == DiagnosticSeverity.Error));
            return compilation.WithAnalyzers(ImmutableArray.Create<DiagnosticAnalyzer>(new DomainModelAnalyzer())).GetAllDiagnosticsAsync().Result
                .Where(d => d.Id.StartsWith("IDEADM") || d.Id.StartsWith("AD")).ToArray();
        }

        // (rule id, name of the token it is reported on), sorted
        private static string[] Analyze(string records)
        {
            return Run(records).Select(d => d.Id + " " + d.Location.SourceTree.GetRoot().FindToken(d.Location.SourceSpan.Start).ValueText)
                .OrderBy(x => x, StringComparer.Ordinal).ToArray();
        }

        // a record deriving Entity through another record is checked (base chain walked), a record
        // outside the hierarchy is not, an EntityDictionary property is not checked at all; a
        // private getter of a public property is IDEADM0005
        [Fact]
        public void OnlyEntityRecordsAreCheckedAndGetterMustBePublic()
        {
            Assert.Equal(new[] { "IDEADM0003 S", "IDEADM0005 G" }, Analyze(@"
    public record Deep : SubPart
    {
        public string S { get; set; }
        public string G { private get; init; }
    }
    public record Loose { public object O { get; set; } }
    public record Holder : Entity { public EntityDictionary<string, Part> D { get; set; } }"));
        }

        // the property holding a read-only collection must be init; each type argument (both of a
        // dictionary) must be simple, a non-entity record with init members or a struct with init
        // members; an entity or object element is IDEADM0001
        [Fact]
        public void CollectionElementTypesAreChecked()
        {
            Assert.Equal(new[]
            {
                "IDEADM0001 Map", "IDEADM0001 Objs", "IDEADM0001 Parts",
                "IDEADM0003 Open", "IDEADM0003 Text", "IDEADM0003 X",
            }, Analyze(@"
    public record Coll : Entity
    {
        public IReadOnlyList<object> Objs { get; init; }
        public IReadOnlyCollection<Part> Parts { get; init; }
        public IReadOnlyList<Tag> Tags { get; init; }
        public IReadOnlyList<BadTag> BadTags { get; init; }
        public IReadOnlyList<RoPt> Points { get; init; }
        public IReadOnlyDictionary<string, object> Map { get; init; }
        public IReadOnlyList<double> Open { get; set; }
    }"));
        }

        // a record or readonly-struct value held directly must be an init property (records have
        // no get-only exemption, unlike simple types) and its own properties must be init too
        [Fact]
        public void HeldRecordsAndStructsMustBeInit()
        {
            Assert.Equal(new[] { "IDEADM0003 Fixed", "IDEADM0003 T", "IDEADM0003 X" }, Analyze(@"
    public record Vals : Entity
    {
        public Tag T { get; set; }
        public Tag Fixed { get; }
        public RoPt P { get; init; }
    }"));
        }

        // the two-argument messages take the type first, then the property (descriptor comments)
        [Fact]
        public void MessagesNameTypeThenProperty()
        {
            var messages = Run(@"
    public record Msg : Entity
    {
        public object Any { get; init; }
        public IReadOnlyList<object> Objs { get; init; }
        public Mut Mutable { get; init; }
    }").Select(d => d.GetMessage(CultureInfo.InvariantCulture)).OrderBy(x => x, StringComparer.Ordinal).ToArray();

            Assert.Equal(new[]
            {
                "Type Object for property Any is unsupported. Only basic .NET types are supported or references to other entities.",
                "Type Object for property Objs is unsupported. Only basic .NET types are supported or references to other entities.",
                "Unsupported type of struct 'Mut' in Property Mutable. Domain model only supports readonly structs or record structs to ensure immutability.",
            }, messages);
        }

        // a reference getter must be exactly one bare GetRef<T> of the property's own type (not
        // this.GetRef, not two statements, not GetRef<SubPart>, not GetRefNullable on a non-null
        // reference); a reference setter must be init, and a missing setter is both 0008 and 0003;
        // a block setter with a single SetRefList call passes
        [Fact]
        public void ReferenceAccessorsMustHaveTheExactShape()
        {
            Assert.Equal(new[]
            {
                "IDEADM0003 NoSet", "IDEADM0003 Set",
                "IDEADM0007 Nul", "IDEADM0007 This", "IDEADM0007 Two", "IDEADM0007 Wrong",
                "IDEADM0008 NoSet",
            }, Analyze(@"
    public record Refs : Entity
    {
        public Part This { get => this.GetRef<Part>(); init => SetRef(value); }
        public Part Two { get { var p = GetRef<Part>(); return p; } init => SetRef(value); }
        public Part Wrong { get => GetRef<SubPart>(); init => SetRef(value); }
        public Part Nul { get => GetRefNullable<Part>(); init => SetRef(value); }
        public Part Set { get => GetRef<Part>(); set => SetRef(value); }
        public Part NoSet { get => GetRef<Part>(); }
        public EntityList<Part> List { get => GetRefList<Part>(); init { SetRefList(value); } }
    }"));
        }
    }
}
