// diag REFS ROOT [FILTER]: every error of the suite's files (method bodies included, which csc holds back
// while any declaration has an error), for build/errors.sh --deep. Files and lists as in Suite.csproj.
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using System.Collections.Concurrent;

var refs = File.ReadAllLines(args[0]).Where(l => l.Length > 0).Select(p => MetadataReference.CreateFromFile(p)).ToList();
var root = args[1];
string filter = args.Length > 2 ? args[2] : null;
var files = new List<string>();
foreach (var d in Directory.GetDirectories(root))
{
    var n = Path.GetFileName(d);
    if (System.Text.RegularExpressions.Regex.IsMatch(n, @"^\d\d\d_") || n == "src")
        files.AddRange(Directory.GetFiles(d, "*.cs", SearchOption.AllDirectories));
}
var excl = new HashSet<string>(File.ReadAllLines(Path.Combine(root, "build/excluded.txt")).Select(l => l.Split('#')[0].Trim()).Where(l => l.Length > 0));
files = files.Where(f => { var r = Path.GetRelativePath(root, f); return !excl.Contains(r) && !r.Contains("/obj/") && !r.Contains("/bin/"); }).ToList();
var opts = new CSharpParseOptions(LanguageVersion.Latest, preprocessorSymbols: "TRACE;DEBUG;NETFRAMEWORK;NET48;NET48_OR_GREATER;NET472_OR_GREATER;NET47_OR_GREATER;NET46_OR_GREATER;NET45_OR_GREATER;NET40_OR_GREATER".Split(';'));
var trees = files.AsParallel().Select(f => CSharpSyntaxTree.ParseText(File.ReadAllText(f), opts, f)).ToList();
var comp = CSharpCompilation.Create("Suite", trees, refs, new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary, allowUnsafe: true));
var outp = new ConcurrentBag<string>();
var sel = trees.Where(t => filter == null || t.GetText().ToString().Contains(filter)).ToList();
Parallel.ForEach(sel, t =>
{
    var sm = comp.GetSemanticModel(t);
    foreach (var d in sm.GetDiagnostics())
        if (d.Severity == DiagnosticSeverity.Error)
        {
            var ls = d.Location.GetLineSpan();
            string extra = "";
            try
            {
                var node = t.GetRoot().FindNode(d.Location.SourceSpan, getInnermostNodeForTie: true);
                for (var n = node; n != null; n = n.Parent)
                {
                    if (n is Microsoft.CodeAnalysis.CSharp.Syntax.MemberAccessExpressionSyntax ma)
                    {
                        var ti = sm.GetTypeInfo(ma.Expression).Type ?? (sm.GetSymbolInfo(ma.Expression).Symbol as ITypeSymbol);
                        if (ti != null) extra = " [T=" + ti.ToDisplayString() + "]";
                        break;
                    }
                    if (n is Microsoft.CodeAnalysis.CSharp.Syntax.BaseObjectCreationExpressionSyntax oc)
                    {
                        var ti = sm.GetTypeInfo(oc).Type;
                        if (ti != null) extra = " [T=" + ti.ToDisplayString() + "]";
                        break;
                    }
                    if (n is Microsoft.CodeAnalysis.CSharp.Syntax.StatementSyntax) break;
                }
            }
            catch { }
            outp.Add($"{Path.GetRelativePath(root, ls.Path)}({ls.StartLinePosition.Line + 1},{ls.StartLinePosition.Character + 1}): error {d.Id}: {d.GetMessage()}{extra}");
        }
});
foreach (var l in outp.OrderBy(x => x)) Console.WriteLine(l);
