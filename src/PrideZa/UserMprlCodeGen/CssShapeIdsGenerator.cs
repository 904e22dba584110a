using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Text;
using System.Threading;
using static Microsoft.CodeAnalysis.CSharp.SyntaxFactory;

namespace PrideZa.UserMprlCodeGen
{
    [Generator]
    public class CssShapeIdsGenerator : IIncrementalGenerator
    {
        private const string Namespace = "PrideZa.CssData.Shapes";
        private const string CssShapeInterface = "ICssShape";
        private const string LookupClass = "ShapeIdsLookup";

        private readonly struct ShapeIdExtractor
        {
            private readonly RecordDeclarationSyntax recordDeclaration;
            private readonly SemanticModel model;
            private readonly INamedTypeSymbol iCssShapeSymbol;
            private readonly INamedTypeSymbol guidSymbol;

            public ShapeIdExtractor(RecordDeclarationSyntax recordDeclaration, SemanticModel model, INamedTypeSymbol iCssShapeSymbol, INamedTypeSymbol guidSymbol)
            {
                this.recordDeclaration = recordDeclaration;
                this.model = model;
                this.iCssShapeSymbol = iCssShapeSymbol;
                this.guidSymbol = guidSymbol;
            }

            public Guid? GetId()
            {
                if (!CheckRecordDeclaration())
                {
                    return null;
                }

                string? idString = GetCssShapeId();
                if (idString is null)
                {
                    return null; // No valid GUID
                }

                if (!Guid.TryParse(idString, out Guid result))
                {
                    return null; // Invalid GUID
                }

                return result;
            }

            private bool CheckRecordDeclaration()
            {
                if (!HasKeywords(recordDeclaration.Modifiers, SyntaxKind.PublicKeyword, SyntaxKind.SealedKeyword))
                {
                    // Not a normal declaration
                    return false;
                }

                if (!DoesImplements(iCssShapeSymbol))
                {
                    // Does not implement required interface
                    return false;
                }

                return true;
            }

            private string? GetCssShapeId()
            {
                foreach (var member in recordDeclaration.ChildNodes())
                {
                    // Looking for field declaration
                    if (member is FieldDeclarationSyntax { Modifiers: var modifiers } field
                        && HasKeywords(modifiers, SyntaxKind.PublicKeyword, SyntaxKind.StaticKeyword, SyntaxKind.ReadOnlyKeyword)
                        && SymbolEqualityComparer.Default.Equals(model.GetTypeInfo(field.Declaration.Type).Type, guidSymbol)
                        && field.Declaration.Variables is { Count: 1 } variables
                        && variables[0] is { Identifier.ValueText: "Id" } variable
                        && variable.Initializer?.Value is BaseObjectCreationExpressionSyntax creationExpression // Is used object creation expression
                        && creationExpression.ArgumentList is var argumentList
                        && argumentList?.Arguments is { Count: 1 } arguments // In constructor there is one argument
                        && arguments[0].Expression is LiteralExpressionSyntax literal // The one argument is a literal
                        && literal.Token.Value is string idString // The token is string
                        )
                    {
                        return idString;
                    }
                }
                return null;
            }

            private static bool HasKeywords(SyntaxTokenList tokenList, params SyntaxKind[] keywords)
            {
                foreach (var keyword in keywords)
                {
                    if (!tokenList.Any(keyword)) { return false; }
                }
                return true;
            }

            private bool DoesImplements(INamedTypeSymbol iCssShapeSymbolLocal)
            {
                INamedTypeSymbol? recordSymbol = model.GetDeclaredSymbol(recordDeclaration);
                if (recordSymbol == null) { return false; }

                var interfaces = recordSymbol.AllInterfaces;

                return interfaces.Contains(iCssShapeSymbolLocal, SymbolEqualityComparer.Default);
            }
        }

        public void Initialize(IncrementalGeneratorInitializationContext context)
        {
            // Register generation of the interface
            context.RegisterPostInitializationOutput(CreateICssShapeSource);

            var recordsToGenerate = context.CompilationProvider
                .SelectMany(CssShapesData)
                .Collect();

            context.RegisterSourceOutput(recordsToGenerate, CreateLookupSource);
        }

        private static void CreateICssShapeSource(IncrementalGeneratorPostInitializationContext context)
        {
            var source = CompilationUnit()
                .AddMembers(NamespaceDeclaration(IdentifierName(Namespace))
                    .WithLeadingTrivia(TriviaList(Comment("// <auto-generated />")))
                    .AddMembers(
                        InterfaceDeclaration(CssShapeInterface)
                            .AddModifiers(Token(SyntaxKind.PublicKeyword))
                            .AddMembers(
                                MethodDeclaration(PredefinedType(Token(SyntaxKind.StringKeyword)), "GetDefaultName")
                                    .WithSemicolonToken(Token(SyntaxKind.SemicolonToken))
                                    .AddParameterListParameters(
                                        Parameter(Identifier("f")).WithType(IdentifierName("global::PrideZa.CssData.Shapes.CssStringFormatter"))
                                        )
                            ))
                ).NormalizeWhitespace();

            context.AddSource($"{nameof(CssShapeInterface)}.g.cs", source.GetText(Encoding.UTF8));
        }

        private static void CreateLookupSource(SourceProductionContext ctx, ImmutableArray<(string FullName, Guid Id)> records)
        {
            if (records.IsEmpty)
            {
                return;
            }

            var sb = new StringBuilder();
            sb.AppendLine("// <auto-generated />");
            sb.AppendLine("using System;");
            sb.AppendLine($"namespace {Namespace}");
            sb.AppendLine("{");
            sb.AppendLine($"\tinternal class {LookupClass}");
            sb.AppendLine("\t{");
            sb.AppendLine("\t\tpublic static readonly Dictionary<Type, Guid> Type2Guid = new Dictionary<Type, Guid>");
            sb.AppendLine("\t\t{");

            foreach (var (FullName, Id) in records)
            {
                sb.AppendLine($"\t\t\t{{ typeof({FullName}), new Guid(\"{Id}\") }},");
            }

            sb.AppendLine("\t\t};");

            sb.AppendLine("\t\tpublic static readonly Dictionary<Guid, Type> Guid2Type = new Dictionary<Guid, Type>");
            sb.AppendLine("\t\t{");

            foreach (var (FullName, Id) in records)
            {
                sb.AppendLine($"\t\t\t{{ new Guid(\"{Id}\"), typeof({FullName}) }},");
            }

            sb.AppendLine("\t\t};");


            sb.AppendLine("\t}"); // End class
            sb.AppendLine("}"); // End namespace

            ctx.AddSource("ShapeIdsData.g.cs", sb.ToString());
        }

        private static IEnumerable<(string FullName, Guid Id)> CssShapesData(Compilation compilation, CancellationToken cancellationToken)
        {

            var iCssShapeSymbol = compilation.GetTypeByMetadataName($"{Namespace}.{CssShapeInterface}");
            if (iCssShapeSymbol is null)
            {
                //Can not find symbol
                yield break;
            }

            var guidNamespace = typeof(Guid).FullName;
            if (guidNamespace is null)
            {
                yield break;
            }

            var guidSymbol = compilation.GetTypeByMetadataName(guidNamespace);

            if (guidSymbol is null)
            {
                yield break;
            }

            foreach (var tree in compilation.SyntaxTrees)
            {
                var root = tree.GetRoot(cancellationToken);
                var model = compilation.GetSemanticModel(tree);

                foreach (RecordDeclarationSyntax recordDeclaration in GetRecordNodes(root))
                {
                    var recordDeclarationInfo = new ShapeIdExtractor(recordDeclaration, model, iCssShapeSymbol, guidSymbol);

                    if (recordDeclarationInfo.GetId() is Guid id
                        && GetFullName(recordDeclaration, model) is string fullName)
                    {
                        yield return (fullName, id);
                    }
                }
            }
        }

        private static string? GetFullName(RecordDeclarationSyntax recordDeclaration, SemanticModel model)
        {
            INamedTypeSymbol? recordSymbol = model.GetDeclaredSymbol(recordDeclaration);
            if (recordSymbol == null) { return default; }

            return recordSymbol.ToDisplayString(SymbolDisplayFormat.FullyQualifiedFormat);
        }

        private static IEnumerable<RecordDeclarationSyntax> GetRecordNodes(SyntaxNode node)
        {
            foreach (var child in node.ChildNodes())
            {
                if (child is FileScopedNamespaceDeclarationSyntax file)
                {
                    // Recursion into file scoped namespace
                    foreach (var record in GetRecordNodes(file))
                    {
                        yield return record;
                    }
                }
                else if (child is NamespaceDeclarationSyntax)
                {
                    // Recursion
                    foreach (var record in GetRecordNodes(child))
                    {
                        yield return record;
                    }
                }
                else if (child is RecordDeclarationSyntax record)
                {
                    yield return record;
                }
            }
        }
    }

}
