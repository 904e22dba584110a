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
    // the data-model records that src/ adds (shapes and materials the program saves) under the analyzer the
    // data model is compiled with: a reference property is read by GetRef/GetRefNullable and set
    // by SetRef(value) alone (IDEADM0008)
    public class DataModelRecordsAnalyzerTests
    {
        private static string RepoRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Suite.sln")))
                dir = dir.Parent;
            Assert.NotNull(dir);
            return dir.FullName;
        }

        [Fact]
        public void EntityRecordsPassTheAnalyzer()
        {
            var files = new[] { "CrossSections/Shapes", "Materials" }
                .SelectMany(d => Directory.GetFiles(Path.Combine(RepoRoot(), "src", "PrideZa", "DataModel", d), "*.cs", SearchOption.AllDirectories))
                .Where(f => File.ReadAllText(f).Contains(": Entity") || File.ReadAllText(f).Contains("SetRef("))
                .ToArray();
            Assert.Contains(files, f => f.EndsWith("WeldData.cs"));

            var options = new CSharpParseOptions(LanguageVersion.Latest);
            var trees = files.Select(f => CSharpSyntaxTree.ParseText(File.ReadAllText(f), options, f))
                .Append(CSharpSyntaxTree.ParseText("namespace System.Runtime.CompilerServices { internal static class IsExternalInit { } }", options));
            string dir = Path.GetDirectoryName(typeof(object).Assembly.Location);
            var refs = new[] { typeof(object).Assembly.Location, typeof(Enumerable).Assembly.Location, typeof(Entity).Assembly.Location, Path.Combine(dir, "Facades", "netstandard.dll") }
                .Where(File.Exists).Select(p => (MetadataReference)MetadataReference.CreateFromFile(p));
            var compilation = CSharpCompilation.Create("M", trees, refs, new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary, nullableContextOptions: NullableContextOptions.Enable));
            Assert.Empty(compilation.GetDiagnostics().Where(d => d.Severity == DiagnosticSeverity.Error));

            var found = compilation.WithAnalyzers(ImmutableArray.Create<DiagnosticAnalyzer>(new DomainModelAnalyzer())).GetAllDiagnosticsAsync().Result
                .Where(d => d.Id.StartsWith("IDEADM"))
                .Select(d => d.Id + " " + Path.GetFileName(d.Location.SourceTree?.FilePath) + " " + d.GetMessage());
            Assert.Empty(found);
        }
    }
}
