using System;
using System.Collections.Immutable;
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
    // the analyzer the data model is compiled with, run on records that derive the model's Entity
    public class DomainModelAnalyzerTests
    {
        private const string Head = @"
namespace System.Runtime.CompilerServices { internal static class IsExternalInit { } }
namespace M
{
    using System.Collections.Generic;
    using PrideZa.DataModel;
    using PrideZa.DataModel.Collections;

    public enum Kind { A, B }
    public readonly struct Pt { public double X { get; init; } }
    public struct Mut { public double X; }
    public record Tag { public string Text { get; init; } }
    public record BadTag { public string Text { get; set; } }

    public record Part : Entity
    {
        public string Name { get; init; }
        public double L { get; init; }
        public Kind K { get; init; }
        public System.Guid Key { get; init; }
        public System.DateTime At { get; init; }
        public IReadOnlyList<double> Xs { get; init; }
        public IReadOnlyDictionary<string, Pt> Points { get; init; }
        public Pt P { get; init; }
        public Tag T { get; init; }
        public double Area => L * L;
    }
";

        // (rule id, property) of each diagnostic the analyzer reports on the code
        private static string[] Analyze(string records)
        {
            string dir = Path.GetDirectoryName(typeof(object).Assembly.Location);
            var refs = new[] { typeof(object).Assembly.Location, typeof(Uri).Assembly.Location, typeof(Enumerable).Assembly.Location, typeof(Entity).Assembly.Location, Path.Combine(dir, "Facades", "netstandard.dll") }
                .Where(File.Exists).Select(p => (MetadataReference)MetadataReference.CreateFromFile(p));
            var tree = CSharpSyntaxTree.ParseText(Head + records + "\n}", new CSharpParseOptions(LanguageVersion.Latest));
            var compilation = CSharpCompilation.Create("M", new[] { tree }, refs, new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary, nullableContextOptions: NullableContextOptions.Enable));

            Assert.Empty(compilation.GetDiagnostics().Where(d => d.Severity == DiagnosticSeverity.Error));
            var found = compilation.WithAnalyzers(ImmutableArray.Create<DiagnosticAnalyzer>(new DomainModelAnalyzer())).GetAllDiagnosticsAsync().Result
                .Where(d => d.Id.StartsWith("IDEADM") || d.Id.StartsWith("AD"));
            return found.Select(d => d.Id + " " + tree.GetRoot().FindToken(d.Location.SourceSpan.Start).ValueText).OrderBy(x => x, StringComparer.Ordinal).ToArray();
        }

        // an entity written as the model requires (init-only plain values, read-only values,
        // supported collections, readonly structs, records, references through GetRef/SetRef,
        // GetRefNullable, GetRefList/SetRefList) passes without a diagnostic
        [Fact]
        public void ConformingEntityPasses()
        {
            Assert.Empty(Analyze(@"
    public record Good : Entity
    {
        public Part Main { get => GetRef<Part>(); init => SetRef(value); }
        public Part? Spare { get { return GetRefNullable<Part>(); } init { SetRef(value); } }
        public EntityList<Part> Parts { get => GetRefList<Part>(); init => SetRefList(value); }
    }"));
        }

        // each broken rule is reported on its property, a property that is not public only as such
        [Fact]
        public void BrokenRulesReportedOnTheirProperty()
        {
            var found = Analyze(@"
    public record Bad : Entity
    {
        public string Set { get; set; }
        private string Hidden { get; init; }
        public string Name { get; private init; }
        public string Body { get => """"; init { } }
        public object Any { get; init; }
        public List<int> Items { get; init; }
        public Mut Mutable { get; init; }
        public BadTag T { get; init; }
        public Part Direct { get; init; }
        public Part Explicit { get => GetRef<Part>(); init => SetRef<Part>(value); }
        public Part? Maybe { get => GetRef<Part>(); init => SetRef(value); }
        public EntityList<Part> Parts { get; init; }
    }");

            Assert.Equal(new[]
            {
                "IDEADM0001 Any", "IDEADM0001 Items", "IDEADM0002 Body", "IDEADM0003 Set", "IDEADM0003 Text",
                "IDEADM0004 Hidden", "IDEADM0006 Name", "IDEADM0007 Direct", "IDEADM0008 Direct", "IDEADM0008 Explicit",
                "IDEADM0009 Parts", "IDEADM0010 Parts", "IDEADM0011 Mutable", "IDEADM0012 Maybe",
            }, found);
        }
    }
}
