using System;
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using PrideZa.UserMprlCodeGen;
using Xunit;

namespace Tests.CodeGen
{
    public class CssShapeIdsGeneratorTests
    {
        // what the CssData project around the shapes gives: the formatter the interface names,
        // IsExternalInit for records on net48, and the implicit usings of an SDK project
        private const string Support = @"
global using System;
global using System.Collections.Generic;
namespace System.Runtime.CompilerServices { internal static class IsExternalInit { } }
namespace PrideZa.CssData.Shapes { public sealed class CssStringFormatter { } }
";

        private static readonly CSharpParseOptions Parse = new CSharpParseOptions(LanguageVersion.Latest);

        private static CSharpCompilation Compile(params string[] sources) =>
            CSharpCompilation.Create("Shapes",
                new[] { Support }.Concat(sources).Select(s => CSharpSyntaxTree.ParseText(s, Parse)),
                new[] { MetadataReference.CreateFromFile(typeof(object).Assembly.Location) },
                new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary));

        private static (Compilation Output, string[] Generated) Run(params string[] sources)
        {
            GeneratorDriver driver = CSharpGeneratorDriver.Create(new[] { new CssShapeIdsGenerator().AsSourceGenerator() }, parseOptions: Parse);
            driver = driver.RunGeneratorsAndUpdateCompilation(Compile(sources), out Compilation output, out _);
            string[] generated = driver.GetRunResult().GeneratedTrees.Select(t => t.ToString()).ToArray();
            return (output, generated);
        }

        private static string Lookup(string[] generated) => generated.SingleOrDefault(g => g.Contains("class ShapeIdsLookup"));

        // the generator gives the shapes their interface and a two-way lookup of the shapes' ids;
        // the whole compiles, and the id is written in Guid's own lower-case form
        [Fact]
        public void ShapeGetsInterfaceAndBothLookups()
        {
            const string shape = @"
namespace PrideZa.CssData.Shapes
{
    public sealed record ShapeBox : ICssShape
    {
        public static readonly Guid Id = new Guid(""C578FEE9-C54A-5B8E-8993-72E8967F9A72"");
        public string GetDefaultName(CssStringFormatter f) => ""Box"";
    }
}";
            var (output, generated) = Run(shape);

            Assert.Contains(generated, g => g.Contains("public interface ICssShape")
                && g.Contains("string GetDefaultName(global::PrideZa.CssData.Shapes.CssStringFormatter f);"));
            string lookup = Lookup(generated);
            Assert.NotNull(lookup);
            Assert.Contains("{ typeof(global::PrideZa.CssData.Shapes.ShapeBox), new Guid(\"c578fee9-c54a-5b8e-8993-72e8967f9a72\") },", lookup);
            Assert.Contains("{ new Guid(\"c578fee9-c54a-5b8e-8993-72e8967f9a72\"), typeof(global::PrideZa.CssData.Shapes.ShapeBox) },", lookup);
            Assert.Empty(output.GetDiagnostics().Where(d => d.Severity == DiagnosticSeverity.Error));
        }

        // only a public sealed record that implements ICssShape and has a public static readonly
        // Guid Id made from one string literal that parses as a Guid gets into the lookup
        [Fact]
        public void OnlyRecordsKeepingEveryRuleAreListed()
        {
            const string shapes = @"
namespace PrideZa.CssData.Shapes
{
    public sealed record Good : ICssShape
    { public static readonly Guid Id = new Guid(""00000000-0000-0000-0000-000000000001""); public string GetDefaultName(CssStringFormatter f) => """"; }

    public record NotSealed : ICssShape
    { public static readonly Guid Id = new Guid(""00000000-0000-0000-0000-000000000002""); public string GetDefaultName(CssStringFormatter f) => """"; }

    internal sealed record NotPublic : ICssShape
    { public static readonly Guid Id = new Guid(""00000000-0000-0000-0000-000000000003""); public string GetDefaultName(CssStringFormatter f) => """"; }

    public sealed record NoInterface
    { public static readonly Guid Id = new Guid(""00000000-0000-0000-0000-000000000004""); }

    public sealed record NotReadOnly : ICssShape
    { public static Guid Id = new Guid(""00000000-0000-0000-0000-000000000005""); public string GetDefaultName(CssStringFormatter f) => """"; }

    public sealed record OtherName : ICssShape
    { public static readonly Guid Key = new Guid(""00000000-0000-0000-0000-000000000006""); public string GetDefaultName(CssStringFormatter f) => """"; }

    public sealed record NotAGuid : ICssShape
    { public static readonly Guid Id = new Guid(""no-guid""); public string GetDefaultName(CssStringFormatter f) => """"; }

    public sealed record Parsed : ICssShape
    { public static readonly Guid Id = Guid.Parse(""00000000-0000-0000-0000-000000000008""); public string GetDefaultName(CssStringFormatter f) => """"; }

    public sealed record TextId : ICssShape
    { public static readonly string Id = ""00000000-0000-0000-0000-000000000009""; public string GetDefaultName(CssStringFormatter f) => """"; }
}";
            string lookup = Lookup(Run(shapes).Generated);

            Assert.NotNull(lookup);
            Assert.Contains("typeof(global::PrideZa.CssData.Shapes.Good)", lookup);
            foreach (string n in new[] { "2", "3", "4", "5", "6", "8", "9" })
                Assert.DoesNotContain("00000000-0000-0000-0000-00000000000" + n, lookup);
            Assert.DoesNotContain("NotAGuid", lookup);
        }

        // records are found in nested and file-scoped namespaces of every file, the interface may
        // come through another interface, and a target-typed new("...") counts as a creation
        [Fact]
        public void RecordsInAnyNamespaceAndIndirectInterfaceAreFound()
        {
            const string nested = @"
namespace Outer
{
    namespace Inner
    {
        public interface IMore : PrideZa.CssData.Shapes.ICssShape { }

        public sealed record Deep : IMore
        { public static readonly Guid Id = new(""00000000-0000-0000-0000-0000000000aa""); public string GetDefaultName(PrideZa.CssData.Shapes.CssStringFormatter f) => """"; }
    }
}";
            const string fileScoped = @"
namespace Flat;
public sealed record Plain : PrideZa.CssData.Shapes.ICssShape
{ public static readonly Guid Id = new Guid(""00000000-0000-0000-0000-0000000000bb""); public string GetDefaultName(PrideZa.CssData.Shapes.CssStringFormatter f) => """"; }
";
            string lookup = Lookup(Run(nested, fileScoped).Generated);

            Assert.NotNull(lookup);
            Assert.Contains("{ typeof(global::Outer.Inner.Deep), new Guid(\"00000000-0000-0000-0000-0000000000aa\") },", lookup);
            Assert.Contains("{ typeof(global::Flat.Plain), new Guid(\"00000000-0000-0000-0000-0000000000bb\") },", lookup);
        }

        // with no shape there is no lookup file at all, only the interface
        [Fact]
        public void NoShapeGivesNoLookup()
        {
            string[] generated = Run("namespace A { public sealed record R { } }").Generated;

            Assert.Single(generated);
            Assert.Contains("public interface ICssShape", generated[0]);
        }
    }
}
