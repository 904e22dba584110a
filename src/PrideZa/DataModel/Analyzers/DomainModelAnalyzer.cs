/*
 * Checks C# record types that derive from global::PrideZa.DataModel.Entity, and reports
 * diagnostics when their properties do not follow the data-model shape. For each property declared
 * on such a record, the access rules are checked first. Then one validation path is chosen by the
 * property's type: entity references, EntityList<T> lists, readonly structs, records, a few
 * read-only collection interfaces, or simple scalar types. Entity properties must route their
 * accessors through GetRef/GetRefNullable/SetRef or GetRefList/SetRefList, declared on Entity. All
 * other accepted properties must be public auto-getters with init setters. The class keeps no
 * per-call state; every check reads Roslyn symbols and syntax and reports straight into the passed
 * SyntaxNodeAnalysisContext.
 */
using System.Collections.Immutable;
using System.Linq;

using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Diagnostics;

namespace PrideZa.DataModel.Analyzers;

[DiagnosticAnalyzer(LanguageNames.CSharp)]
public partial class DomainModelAnalyzer : DiagnosticAnalyzer
{
    /// <summary>
    /// Types are compared by their FullyQualifiedFormat display strings, which carry the "global::"
    /// prefix, so these constants must keep that exact form and their generic parameter names (T,
    /// TKey, TValue).
    /// </summary>
    public const string EntityObjectTypeFullyQualifiedName = "global::PrideZa.DataModel.Entity";
    public const string EntityListTypeFullyQualifiedName = "global::PrideZa.DataModel.Collections.EntityList<T>";
    public const string EntityDictionaryTypeFullyQualifiedName = "global::PrideZa.DataModel.Collections.EntityDictionary<TKey, TValue>";

    /// <summary>
    /// Names an accessor must call. Each matching invocation must also resolve to a method declared
    /// directly on the Entity type named above.
    /// </summary>
    public const string GetRefName = "GetRef";
    public const string GetRefNullableName = "GetRefNullable";
    public const string GetRefsName = "GetRefList";
    public const string SetRefName = "SetRef";
    public const string SetRefsName = "SetRefList";

	public override ImmutableArray<DiagnosticDescriptor> SupportedDiagnostics
    {
        get
        {
            // Roslyn only accepts diagnostics whose descriptor is listed here, so every descriptor
            // passed to Diagnostic.Create below has to appear in this array.
            return ImmutableArray.Create(DiagnosticDescriptors.UnsupportedPropertyTypeRule,
            DiagnosticDescriptors.PropertyMustHaveAutoGetterRule,
            DiagnosticDescriptors.PropertyMustHaveInitRule,
            DiagnosticDescriptors.PropertyMustBePublicRule,
            DiagnosticDescriptors.PropertySetterMustBePublicRule,
            DiagnosticDescriptors.PropertyGetterMustBePublicRule,
            DiagnosticDescriptors.ReferencePropertyGetterMustUseGetRefRule,
            DiagnosticDescriptors.ReferencePropertySetterMustUseSetRefRule,
            DiagnosticDescriptors.ReferenceListPropertyGetterMustUseGetRefListRule,
            DiagnosticDescriptors.ReferenceListPropertySetterMustUseSetRefListRule,
            DiagnosticDescriptors.UnsupportedStructTypeRule,
            DiagnosticDescriptors.NullableReferencePropertyGetterMustUseGetRefNullableRule);
        }
    }

    /// <summary>
    /// Expects the analyzed node to be a record declaration, and casts it without a check.
    /// GetMembers yields only members declared on this record, not inherited ones, so base-record
    /// properties are checked when their own declaring record is analyzed.
    /// </summary>
    private void AnalyzeRecord(SyntaxNodeAnalysisContext context)
    {
        RecordDeclarationSyntax declarationSyntax = (RecordDeclarationSyntax)context.Node;
        INamedTypeSymbol? namedTypeSymbol = context.SemanticModel.GetDeclaredSymbol(declarationSyntax);

        // No symbol can be bound (for example, in broken code), so nothing is reported.
        if (namedTypeSymbol == null)
        {
            return;
        }

        // Entity itself counts as a subclass here, because IsEntityOrDerivedFrom also matches the
        // type equal to the target name.
        if (IsDataModelObjectSubclass(namedTypeSymbol))
        {
            foreach (var member in namedTypeSymbol.GetMembers())
            {
                if (member is IPropertySymbol propertySymbol)
                {
                    // EqualityContract is compiler-synthesized and not public, so without this
                    // skip every record would be flagged by the accessibility rule.
                    if (member.Name == "EqualityContract") // Id the record don't check
                        continue;
                    ITypeSymbol propertyType = propertySymbol.Type;
                    // Access rules run for every property, whichever type branch follows, so an
                    // EntityDictionary property gets only this check.
                    CheckAccessibilityRules(context, propertySymbol);

                    // Entity references come first, so an entity record never reaches the record
                    // branch below. No auto-getter check is done here because these accessors must
                    // have bodies.
                    if (IsDataModelObjectSubclass(propertyType))
                    {
                        // Getter and setter are validated separately, so a property can get both
                        // the getter diagnostic and the setter diagnostic at once.
                        ValidateGetRefMethodImplementation(context, propertySymbol, propertyType);
                        ValidateSetRefMethodImplementation(context, propertySymbol, propertyType);
                    }
                    else if (IsReferenceList(propertyType))
                    {
                        if (propertyType is INamedTypeSymbol namedType)
                        {
                            // From here on propertyType means the element type. For
                            // EntityList<Order>, the accessors must call GetRefList and SetRefList
                            // with type argument Order.
                            if (namedType.TypeArguments.Length == 1)
                            {
                                propertyType = namedType.TypeArguments[0];
                                ValidateGetRefListMethodImplementation(context, propertySymbol, propertyType);
                                ValidateSetRefListMethodImplementation(context, propertySymbol, propertyType);
                            }
                        }
                    }
                    else if (IsReferenceDictionary(propertyType))
                    {
                    }
                    else if (propertyType.TypeKind == TypeKind.Struct && !IsSupportedSimpleType(propertyType))
                    {
                        ValidateStructs(context, propertySymbol, propertyType);
                    }
                    else if (propertyType.TypeKind == TypeKind.Class && propertyType.IsRecord)
                    {
                        ValidateRecords(context, propertySymbol, propertyType);
                    }
                    else if (!ValidateCollections(context, propertySymbol, propertyType))
                    {
                        ValidateSimpleTypes(context, propertySymbol, propertyType);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Matched against the display of a type's ConstructedFrom definition. IReadOnlyList&lt;int&gt;
    /// has ConstructedFrom IReadOnlyList&lt;T&gt;, whose display is the first entry. List&lt;T&gt;
    /// and arrays never match.
    /// </summary>
    private readonly static string[] _supportedACollectionsForSimpleTypes =
    [
        "global::System.Collections.Generic.IReadOnlyList<T>",
        "global::System.Collections.Generic.IReadOnlyCollection<T>",
        "global::System.Collections.Generic.IReadOnlyDictionary<TKey, TValue>"
    ];

    /// <summary>
    /// The return value tells the caller whether the type was handled as a collection, not whether
    /// it passed the checks.
    /// </summary>
    private static bool ValidateCollections(SyntaxNodeAnalysisContext context, IPropertySymbol propertySymbol, ITypeSymbol propertyType)
    {
        if (propertyType is INamedTypeSymbol namedType && namedType.ConstructedFrom is not null)
        {
            // The open generic definition's display is used, so every constructed form of a listed
            // interface matches, whatever its type arguments.
            var typeName = namedType.ConstructedFrom.ToDisplayString(SymbolDisplayFormat.FullyQualifiedFormat);
            if (_supportedACollectionsForSimpleTypes.Contains(typeName))
            {
                // Every type argument is validated, so for IReadOnlyDictionary<TKey, TValue> both
                // the key and the value type must be acceptable.
                ValidateCollectionTypes(context, propertySymbol, namedType.TypeArguments.ToArray());
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The collection property itself must be an auto-getter with init. Each element type is then
    /// checked. Structs need only valid members here, with no readonly requirement as in
    /// ValidateStructs. Non-entity records are checked by their members. Any other non-simple type
    /// is rejected.
    /// </summary>
    private static void ValidateCollectionTypes(SyntaxNodeAnalysisContext context, IPropertySymbol propertySymbol, params ITypeSymbol[] arrayTypes)
    {
        ValidateAutoGetter(context, propertySymbol);
        ValidateInitOnly(context, propertySymbol);

        foreach (var collectionType in arrayTypes)
        { 
            if (collectionType.TypeKind == TypeKind.Struct && !IsSupportedSimpleType(collectionType))
            {
                ValidateStructMembers(context, collectionType);
            }
            else if (collectionType.TypeKind == TypeKind.Class && collectionType.IsRecord && !IsDataModelObjectSubclass(collectionType))
            {
                ValidateRecordMembers(context, collectionType);
            }
            else if (!IsSupportedSimpleType(collectionType))
            {
                // The message gets the element type's name, not the collection's name. For
                // IReadOnlyList<Foo> it names Foo.
                var diagnostic = Diagnostic.Create(DiagnosticDescriptors.UnsupportedPropertyTypeRule,
                    propertySymbol.Locations.FirstOrDefault(x => x.IsInSource),
                    collectionType.Name,
                    propertySymbol.Name);

                context.ReportDiagnostic(diagnostic);
            }
        }    
    }

    /// <summary>
    /// Only a struct declared readonly passes. Its members are then held to the same public,
    /// auto-getter and init rules.
    /// </summary>
    private static void ValidateStructs(SyntaxNodeAnalysisContext context, IPropertySymbol propertySymbol, ITypeSymbol propertyType)
    {
        if (propertyType.IsReadOnly)
        {
            ValidateAutoGetter(context, propertySymbol);
            ValidateInitOnly(context, propertySymbol);           
            ValidateStructMembers(context, propertyType);
            return;
        }

        // A mutable struct gets this single diagnostic. Its own getter and setter shape are not
        // checked any further.
        var diagnostic = Diagnostic.Create(DiagnosticDescriptors.UnsupportedStructTypeRule,
            propertySymbol.Locations.FirstOrDefault(x => x.IsInSource),
            propertyType.Name,
            propertySymbol.Name);

        context.ReportDiagnostic(diagnostic);
    }

    /// <summary>
    /// The member check does not recurse, so the types of the nested record's properties are not
    /// validated.
    /// </summary>
    private static void ValidateRecords(SyntaxNodeAnalysisContext context, IPropertySymbol propertySymbol, ITypeSymbol propertyType)
    {
        ValidateAutoGetter(context, propertySymbol);
        ValidateInitOnly(context, propertySymbol);

        ValidateRecordMembers(context, propertyType);
    }

    /// <summary>
    /// Checks each property declared on the record, but not the property's type. A record holding
    /// List&lt;int&gt; therefore passes this check.
    /// </summary>
    private static void ValidateRecordMembers(SyntaxNodeAnalysisContext context, ITypeSymbol recordType)
    {
        foreach (var member in recordType.GetMembers())
        {
            {
                if (member is IPropertySymbol prop)
                {
                    if (member.Name == "EqualityContract") // Id the record don't check
                        continue;

                    CheckAccessibilityRules(context, prop);
                    ValidateAutoGetter(context, prop);
                    ValidateInitOnly(context, prop);
                }
            }
        }
    }

    /// <summary>
    /// Has no EqualityContract skip. Like the record check, it looks only at the shape of each
    /// property's accessors, not at its type.
    /// </summary>
    private static void ValidateStructMembers(SyntaxNodeAnalysisContext context, ITypeSymbol structType)
    {
        foreach (var member in structType.GetMembers())
        {
            {
                if (member is IPropertySymbol prop)
                {
                    CheckAccessibilityRules(context, prop);
                    ValidateAutoGetter(context, prop);
                    ValidateInitOnly(context, prop);
                }
            }
        }
    }

    /// <summary>
    /// Accepts a getter only when it has a single accessor declaration whose body is exactly one
    /// invocation, as "get =&gt; GetRef&lt;T&gt;(...)" or "get { return GetRef&lt;T&gt;(...); }".
    /// Auto-getters, other statements and expression-bodied properties do not produce an
    /// AccessorDeclarationSyntax here, so they all end in the diagnostic.
    /// </summary>
    private static void ValidateGetRefMethodImplementation(SyntaxNodeAnalysisContext context, IPropertySymbol propertySymbol, ITypeSymbol propertyType)
    {
        bool isCorrectGetterImplementation = false;

        if (propertySymbol.GetMethod != null)
        {
            // Exactly one declaring syntax is required, so a getter with zero or several
            // declarations is reported as wrong.
            if (propertySymbol.GetMethod.DeclaringSyntaxReferences.Length == 1)
            {
                foreach (var syntaxRef in propertySymbol.GetMethod.DeclaringSyntaxReferences)
                {
                    if (syntaxRef.GetSyntax() is AccessorDeclarationSyntax accessorSyntax)
                    {
                        var block = accessorSyntax.Body;
                        var arrowClause = accessorSyntax.ExpressionBody;

                        // -------- body => GetRef(x) kind ------------
                        if (arrowClause != null)
                        {
                            if (arrowClause is ArrowExpressionClauseSyntax arrowExpressionSyntax)
                            {
                                if (arrowExpressionSyntax.Expression is InvocationExpressionSyntax invocation)
                                {
                                    isCorrectGetterImplementation = ValidateGetRefMethodInvocation(context, propertyType, invocation);
                                }
                            }
                        }

                        // --------- body {return GetRef(x);} -------- kind
                        else if (block != null)
                        {
                            // A block with any extra statement, such as logging before the return,
                            // is not accepted.
                            if (block.Statements.Count == 1)
                            {
                                if (block.Statements[0] is ReturnStatementSyntax returnSyntax && 
                                    returnSyntax.Expression is InvocationExpressionSyntax invocation)
                                {
                                    isCorrectGetterImplementation = ValidateGetRefMethodInvocation(context, propertyType, invocation);
                                }
                            }
                        }
                    }
                }
            }
        }

        // The rule is chosen the same way as the method name in ValidateGetRefMethodInvocation, so
        // the message names the method that was expected.
        if (!isCorrectGetterImplementation)
        {
            var rule = DiagnosticDescriptors.ReferencePropertyGetterMustUseGetRefRule;

            if (propertyType is INamedTypeSymbol namedType 
                && namedType.ConstructedFrom is not null
                && namedType.ConstructedFrom.ToDisplayString(SymbolDisplayFormat.FullyQualifiedFormat) == "global::System.Nullable<T>")
            {
                propertyType = namedType.TypeArguments[0];
                rule = DiagnosticDescriptors.NullableReferencePropertyGetterMustUseGetRefNullableRule;
            }

            // Order? in a nullable-enabled context is annotated, so the message asks for
            // GetRefNullable. The same type in an oblivious context has no annotation, so the
            // message asks for GetRef.
            if (propertyType.NullableAnnotation == NullableAnnotation.Annotated)
            {
                rule = DiagnosticDescriptors.NullableReferencePropertyGetterMustUseGetRefNullableRule;
            }

            var diagnostic = Diagnostic.Create(rule,
                propertySymbol.Locations.FirstOrDefault(x => x.IsInSource),
                propertySymbol.Name);

            context.ReportDiagnostic(diagnostic);
        }
    }

    /// <summary>
    /// Same accepted shapes as the single-reference getter, but there is no nullable variant, and
    /// propertyType is the list's element type passed in by AnalyzeRecord.
    /// </summary>
    private static void ValidateGetRefListMethodImplementation(SyntaxNodeAnalysisContext context, IPropertySymbol propertySymbol, ITypeSymbol propertyType)
    {
        bool isCorrectGetterImplementation = false;

        if (propertySymbol.GetMethod != null)
        {
            if (propertySymbol.GetMethod.DeclaringSyntaxReferences.Length == 1)
            {
                foreach (var syntaxRef in propertySymbol.GetMethod.DeclaringSyntaxReferences)
                {
                    if (syntaxRef.GetSyntax() is AccessorDeclarationSyntax accessorSyntax)
                    {
                        var block = accessorSyntax.Body;
                        var arrowClause = accessorSyntax.ExpressionBody;

                        // -------- body => GetRefList(x) kind ------------
                        if (arrowClause != null)
                        {
                            if (arrowClause is ArrowExpressionClauseSyntax arrowExpressionSyntax)
                            {
                                if (arrowExpressionSyntax.Expression is InvocationExpressionSyntax invocation)
                                {
                                    isCorrectGetterImplementation = ValidateGetRefListMethodInvocation(context, propertyType, invocation);
                                }
                            }
                        }

                        // --------- body {return GetRefList(x);} -------- kind
                        else if (block != null)
                        {
                            if (block.Statements.Count == 1)
                            {
                                if (block.Statements[0] is ReturnStatementSyntax returnSyntax &&
                                    returnSyntax.Expression is InvocationExpressionSyntax invocation)
                                {
                                    isCorrectGetterImplementation = ValidateGetRefListMethodInvocation(context, propertyType, invocation);
                                }
                            }
                        }
                    }
                }
            }
        }

        if (!isCorrectGetterImplementation)
        {
            var diagnostic = Diagnostic.Create(DiagnosticDescriptors.ReferenceListPropertyGetterMustUseGetRefListRule,
                propertySymbol.Locations.FirstOrDefault(x => x.IsInSource),
                propertySymbol.Name);

            context.ReportDiagnostic(diagnostic);
        }
    }

    /// <summary>
    /// Accepts "init =&gt; SetRef(value)" or a block holding only "SetRef(value);". It then checks
    /// on its own that the accessor is init-only, so "set =&gt; SetRef(value)" passes the first
    /// check but still fails the init rule.
    /// </summary>
    private static void ValidateSetRefMethodImplementation(SyntaxNodeAnalysisContext context, IPropertySymbol propertySymbol, ITypeSymbol propertyType)
    {
        bool isCorrectSetterImplementation = false;

        if (propertySymbol.SetMethod != null)
        {
            if (propertySymbol.SetMethod.DeclaringSyntaxReferences.Length == 1)
            {
                foreach (var syntaxRef in propertySymbol.SetMethod.DeclaringSyntaxReferences)
                {
                    if (syntaxRef.GetSyntax() is AccessorDeclarationSyntax accessorSyntax)
                    {
                        var block = accessorSyntax.Body;
                        var arrowClause = accessorSyntax.ExpressionBody;

                        // -------- body => SetRef(x); kind ------------
                        if (arrowClause != null)
                        {
                            if (arrowClause is ArrowExpressionClauseSyntax arrowExpressionSyntax)
                            {
                                if (arrowExpressionSyntax.Expression is InvocationExpressionSyntax invocation)
                                {
                                    isCorrectSetterImplementation = ValidateSetRefMethodInvocation(context, propertyType, invocation);
                                }
                            }
                        }
                        // --------- body { SetRef(x); } -------- kind
                        else if (block != null)
                        {
                            // A block setter must be one expression statement. A return or any
                            // extra statement fails.
                            if (block.Statements.Count == 1)
                            {
                                if (block.Statements[0] is ExpressionStatementSyntax exprStatemenSyntax &&
                                    exprStatemenSyntax.Expression is InvocationExpressionSyntax invocation)
                                {
                                    isCorrectSetterImplementation = ValidateSetRefMethodInvocation(context, propertyType, invocation);
                                }
                            }
                        }
                    }
                }
            }
        }

        if (!isCorrectSetterImplementation)
        {
            var diagnostic1 = Diagnostic.Create(DiagnosticDescriptors.ReferencePropertySetterMustUseSetRefRule,
                propertySymbol.Locations.FirstOrDefault(x => x.IsInSource),
                propertySymbol.Name);

            context.ReportDiagnostic(diagnostic1);
        }

        // A get-only reference property reaches here with SetMethod null, so it gets both the
        // setter diagnostic and this init diagnostic.
        if (propertySymbol.SetMethod == null || 
            !propertySymbol.SetMethod.IsInitOnly)
        {
            var diagnostic2 = Diagnostic.Create(DiagnosticDescriptors.PropertyMustHaveInitRule,
                propertySymbol.Locations.FirstOrDefault(x => x.IsInSource),
                propertySymbol.Name);

            context.ReportDiagnostic(diagnostic2);
        }
    }

    /// <summary>
    /// Mirrors the single-reference setter check, but requires SetRefList with the element type
    /// from the caller, and also needs an init accessor.
    /// </summary>
    private static void ValidateSetRefListMethodImplementation(SyntaxNodeAnalysisContext context, IPropertySymbol propertySymbol, ITypeSymbol propertyType)
    {
        bool isCorrectSetterImplementation = false;

        if (propertySymbol.SetMethod != null)
        {
            if (propertySymbol.SetMethod.DeclaringSyntaxReferences.Length == 1)
            {
                foreach (var syntaxRef in propertySymbol.SetMethod.DeclaringSyntaxReferences)
                {
                    if (syntaxRef.GetSyntax() is AccessorDeclarationSyntax accessorSyntax)
                    {
                        var block = accessorSyntax.Body;
                        var arrowClause = accessorSyntax.ExpressionBody;

                        // -------- body => SetRefList(x); kind ------------
                        if (arrowClause != null)
                        {
                            if (arrowClause is ArrowExpressionClauseSyntax arrowExpressionSyntax)
                            {
                                if (arrowExpressionSyntax.Expression is InvocationExpressionSyntax invocation)
                                {
                                    isCorrectSetterImplementation = ValidateSetRefListMethodInvocation(context, propertyType, invocation);
                                }
                            }
                        }
                        // --------- body { SetRefList(x); } -------- kind
                        else if (block != null)
                        {
                            if (block.Statements.Count == 1)
                            {
                                if (block.Statements[0] is ExpressionStatementSyntax exprStatemenSyntax &&
                                    exprStatemenSyntax.Expression is InvocationExpressionSyntax invocation)
                                {
                                    isCorrectSetterImplementation = ValidateSetRefListMethodInvocation(context, propertyType, invocation);
                                }
                            }
                        }
                    }
                }
            }
        }

        if (!isCorrectSetterImplementation)
        {
            var diagnostic = Diagnostic.Create(DiagnosticDescriptors.ReferenceListPropertySetterMustUseSetRefListRule,
                propertySymbol.Locations.FirstOrDefault(x => x.IsInSource),
                propertySymbol.Name);
            context.ReportDiagnostic(diagnostic);
        }

        if (propertySymbol.SetMethod == null ||
            !propertySymbol.SetMethod.IsInitOnly)
        {
            var diagnostic2 = Diagnostic.Create(DiagnosticDescriptors.PropertyMustHaveInitRule,
                propertySymbol.Locations.FirstOrDefault(x => x.IsInSource),
                propertySymbol.Name);

            context.ReportDiagnostic(diagnostic2);
        }
    }

    /// <summary>
    /// The expected method depends on nullability. Order? with nullable enabled, or a
    /// Nullable&lt;T&gt; wrapper, needs GetRefNullable; otherwise GetRef is needed.
    /// SymbolEqualityComparer.Default ignores nullable annotations, so GetRefNullable&lt;Order&gt;
    /// matches an Order? property.
    /// </summary>
    private static bool ValidateGetRefMethodInvocation(SyntaxNodeAnalysisContext context, ITypeSymbol propertyType, InvocationExpressionSyntax invocation)
    {
        var methodName = GetRefName;
        if (propertyType is INamedTypeSymbol namedType
            && namedType.ConstructedFrom is not null
            && namedType.ConstructedFrom.ToDisplayString(SymbolDisplayFormat.FullyQualifiedFormat) == "global::System.Nullable<T>")
        {
            propertyType = namedType.TypeArguments[0];
            methodName = GetRefNullableName;
        }

        if (propertyType.NullableAnnotation == NullableAnnotation.Annotated)
        {
            methodName = GetRefNullableName;
        }

        // Only a bare generic name is accepted, such as GetRef<Order>(id). Calls written
        // this.GetRef<Order>(id), or GetRef(id) with an inferred type argument, have other syntax
        // kinds and fail. The call's arguments are not inspected.
        if (invocation.Expression is GenericNameSyntax genericNameSyntax)
        {
            SymbolInfo symbolInfoIdName = context.SemanticModel.GetSymbolInfo(genericNameSyntax);
            var methodGetRef = symbolInfoIdName.Symbol as IMethodSymbol;
            // ContainingType must be exactly Entity, so a same-named method declared on a subclass
            // does not count.
            if (methodGetRef != null && methodGetRef.Name == methodName &&
                methodGetRef.ContainingType.ToDisplayString(SymbolDisplayFormat.FullyQualifiedFormat) == EntityObjectTypeFullyQualifiedName)
            {
                // only one type attribute because name like {methodName}
                if (methodGetRef.TypeArguments.Length == 1)
                {
                    if ((SymbolEqualityComparer.Default.Equals(methodGetRef.TypeArguments[0], propertyType)))
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Compares GetRefList's type argument to the list element type. For EntityList&lt;Order&gt;,
    /// only GetRefList&lt;Order&gt;(...) passes.
    /// </summary>
    private static bool ValidateGetRefListMethodInvocation(SyntaxNodeAnalysisContext context, ITypeSymbol propertyType, InvocationExpressionSyntax invocation)
    {
        if (invocation.Expression is GenericNameSyntax genericNameSyntax)
        {
            SymbolInfo symbolInfoIdName = context.SemanticModel.GetSymbolInfo(genericNameSyntax);
            var methodGetRef = symbolInfoIdName.Symbol as IMethodSymbol;
            if (methodGetRef != null && methodGetRef.Name == GetRefsName &&
                methodGetRef.ContainingType.ToDisplayString(SymbolDisplayFormat.FullyQualifiedFormat) == EntityObjectTypeFullyQualifiedName)
            {
                // only one type attribute because name like {methodName}
                if (methodGetRef.TypeArguments.Length == 1)
                {
                    if ((SymbolEqualityComparer.Default.Equals(methodGetRef.TypeArguments[0], propertyType)))
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Unlike the getter check, the call must be a plain identifier, for example SetRef(value), so
    /// an explicit SetRef&lt;Order&gt;(value) is a generic name and fails. It must pass one
    /// argument, while the resolved method must declare two parameters: "value" and one displayed
    /// as "string propertyName". So the second must be left to its default.
    /// </summary>
    private static bool ValidateSetRefMethodInvocation(SyntaxNodeAnalysisContext context, ITypeSymbol propertyType, InvocationExpressionSyntax invocation)
    {
        if (invocation.ArgumentList.Arguments.Count == 1)
        {
            if (invocation.Expression is IdentifierNameSyntax identifierNameSyntax)
            {
                SymbolInfo symbolInfoIdName = context.SemanticModel.GetSymbolInfo(identifierNameSyntax);
                var methodSetRef = symbolInfoIdName.Symbol as IMethodSymbol;
                if (methodSetRef != null && methodSetRef.Name == SetRefName &&
                    methodSetRef.ContainingType.ToDisplayString(SymbolDisplayFormat.FullyQualifiedFormat) == EntityObjectTypeFullyQualifiedName)
                {
                    // only one type attribute because name like {SetRef<IIdObject>()}
                    if (methodSetRef.TypeArguments.Length == 1)
                    {
                        // The resolved type argument is compared with nullable annotations
                        // ignored, so SetRef inferred as Order satisfies an Order? property.
                        if ((SymbolEqualityComparer.Default.Equals(methodSetRef.TypeArguments[0], propertyType)))
                        {
                            if (methodSetRef.Parameters.Length == 2)
                            {
                                if (methodSetRef.Parameters[0].Name == "value")
                                {
                                    if (methodSetRef.Parameters[1].ToDisplayString() == "string propertyName")
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Same rules as the SetRef check, but for SetRefList. Its resolved type argument must equal
    /// the list element type passed in by the setter validation.
    /// </summary>
    private static bool ValidateSetRefListMethodInvocation(SyntaxNodeAnalysisContext context, ITypeSymbol propertyType, InvocationExpressionSyntax invocation)
    {
        if (invocation.ArgumentList.Arguments.Count == 1)
        {
            if (invocation.Expression is IdentifierNameSyntax identifierNameSyntax)
            {
                SymbolInfo symbolInfoIdName = context.SemanticModel.GetSymbolInfo(identifierNameSyntax);
                var methodSetRef = symbolInfoIdName.Symbol as IMethodSymbol;
                if (methodSetRef != null && methodSetRef.Name == SetRefsName &&
                    methodSetRef.ContainingType.ToDisplayString(SymbolDisplayFormat.FullyQualifiedFormat) == EntityObjectTypeFullyQualifiedName)
                {
					// only one type attribute because name like {SetRefList<IIdObject>()}
					if (methodSetRef.TypeArguments.Length == 1)
                    {
                        if ((SymbolEqualityComparer.Default.Equals(methodSetRef.TypeArguments[0], propertyType)))
                        {
                            if (methodSetRef.Parameters.Length == 2)
                            {
                                if (methodSetRef.Parameters[0].Name == "value")
                                {
                                    if (methodSetRef.Parameters[1].ToDisplayString() == "string propertyName")
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// A get-only property, such as "public int Count { get; }", skips the auto-getter and init
    /// checks. Any property with a setter must be an auto-getter with init. Unsupported types such
    /// as List&lt;int&gt; are reported with the type's name.
    /// </summary>
    private static void ValidateSimpleTypes(SyntaxNodeAnalysisContext context, IPropertySymbol propertySymbol, ITypeSymbol propertyType)
    {
        if(IsSupportedSimpleType(propertyType))
        {
            if (!IsReadOnlySimpleType(propertySymbol))
            {
                ValidateAutoGetter(context, propertySymbol);
                ValidateInitOnly(context, propertySymbol);
            }
        }
        else
        {
            var diagnostic = Diagnostic.Create(DiagnosticDescriptors.UnsupportedPropertyTypeRule,
                propertySymbol.Locations.FirstOrDefault(x => x.IsInSource),
                propertyType.Name,
                propertySymbol.Name);

            context.ReportDiagnostic(diagnostic);
        }
    }

    /// <summary>
    /// A missing setter counts as a failure too, so callers that call this for get-only properties
    /// report the init rule for them.
    /// </summary>
    private static void ValidateInitOnly(SyntaxNodeAnalysisContext context, IPropertySymbol propertySymbol)
    {
        if (propertySymbol.SetMethod == null ||
            !propertySymbol.SetMethod.IsInitOnly)
        {
            var diagnostic = Diagnostic.Create(DiagnosticDescriptors.PropertyMustHaveInitRule,
                propertySymbol.Locations.FirstOrDefault(x => x.IsInSource),
                propertySymbol.Name);

            context.ReportDiagnostic(diagnostic);
        }
    }

    /// <summary>
    /// A getter counts as auto unless some accessor declaration has a block or arrow body.
    /// Declaring syntax of another kind, such as a positional record parameter, leaves the flag
    /// set. A property with no getter at all is reported.
    /// </summary>
    private static void ValidateAutoGetter(SyntaxNodeAnalysisContext context, IPropertySymbol propertySymbol)
    {
        bool isAutoGetter = false;

        if (propertySymbol.GetMethod != null)
        {
            isAutoGetter = true;
            var declaringSyntaxReferences = propertySymbol.GetMethod.DeclaringSyntaxReferences;
            foreach (var syntaxRef in declaringSyntaxReferences)
            {
                if (syntaxRef.GetSyntax() is AccessorDeclarationSyntax accessorSyntax)
                {
                    // One accessor declaration with a body is enough to reject the getter, so the
                    // loop stops at the first one.
                    if (accessorSyntax.Body != null 
                        || accessorSyntax.ExpressionBody != null)
                    {
                        isAutoGetter = false;
                        break;
                    }
                }
            }
        }

        if (!isAutoGetter)
        {
            var diagnostic = Diagnostic.Create(DiagnosticDescriptors.PropertyMustHaveAutoGetterRule,
                propertySymbol.Locations.FirstOrDefault(x => x.IsInSource),
                propertySymbol.Name);

            context.ReportDiagnostic(diagnostic);
        }
    }

    /// <summary>
    /// A non-public property gets one diagnostic and the accessor checks are skipped, so a private
    /// property is not also reported for its accessors. A public property with a private set or
    /// protected init gets the setter diagnostic.
    /// </summary>
    private static void CheckAccessibilityRules(SyntaxNodeAnalysisContext context, IPropertySymbol propertySymbol)
    {
        if (propertySymbol.DeclaredAccessibility != Accessibility.Public)
        {
            var diagnostic = Diagnostic.Create(DiagnosticDescriptors.PropertyMustBePublicRule,
                propertySymbol.Locations.FirstOrDefault(x => x.IsInSource),
                propertySymbol.Name);

            context.ReportDiagnostic(diagnostic);
            return;
        }

        if (propertySymbol.GetMethod != null &&
            propertySymbol.GetMethod.DeclaredAccessibility != Accessibility.Public)
        {
            var diagnostic1 = Diagnostic.Create(DiagnosticDescriptors.PropertyGetterMustBePublicRule,
                propertySymbol.Locations.FirstOrDefault(x => x.IsInSource),
                propertySymbol.Name);

            context.ReportDiagnostic(diagnostic1);
        }

        if (propertySymbol.SetMethod != null &&
            propertySymbol.SetMethod.DeclaredAccessibility != Accessibility.Public)
        {
            var diagnostic2 = Diagnostic.Create(DiagnosticDescriptors.PropertySetterMustBePublicRule,
                propertySymbol.Locations.FirstOrDefault(x => x.IsInSource),
                propertySymbol.Name);

            context.ReportDiagnostic(diagnostic2);
        }
    }

    /// <summary>
    /// Matches any construction of EntityList&lt;T&gt;, such as EntityList&lt;Order&gt;, through
    /// its generic definition's display string.
    /// </summary>
    private static bool IsReferenceList(ITypeSymbol propertyType)
    {
        if (propertyType is INamedTypeSymbol namedType &&
            namedType.ConstructedFrom != null &&
            namedType.ConstructedFrom.ToDisplayString(SymbolDisplayFormat.FullyQualifiedFormat) == EntityListTypeFullyQualifiedName)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// AnalyzeRecord only uses this to route such properties to an empty branch, so they are not
    /// sent to the other type checks.
    /// </summary>
    private static bool IsReferenceDictionary(ITypeSymbol propertyType)
    {
        if (propertyType is INamedTypeSymbol namedType &&
            namedType.ConstructedFrom != null &&
            namedType.ConstructedFrom.ToDisplayString(SymbolDisplayFormat.FullyQualifiedFormat) == EntityDictionaryTypeFullyQualifiedName)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Accepts null and returns false, so callers can pass a type without checking it first.
    /// </summary>
    private static bool IsDataModelObjectSubclass(ITypeSymbol? type)
    {
        return IsEntityOrDerivedFrom(type, EntityObjectTypeFullyQualifiedName);
    }

    // Recursive method to check if a type equals or is derived from a given type name
    private static bool IsEntityOrDerivedFrom(ITypeSymbol? type, string typeName)
    {
        // The recursion ends here when BaseType runs out, as it does above System.Object and for
        // interfaces.
        if (type == null)
        {
            return false;
        }

        // A Nullable<T> wrapper is unwrapped before the name comparison, so a nullable value type
        // is judged by its underlying type.
        if(type is INamedTypeSymbol namedType && 
            namedType.ConstructedFrom != null &&
            namedType.ConstructedFrom.ToDisplayString(SymbolDisplayFormat.FullyQualifiedFormat) == "global::System.Nullable<T>")
        {
            type = namedType.TypeArguments[0];
        }

        // Check if the current type equals the specified typeName
        if (type.ToDisplayString(SymbolDisplayFormat.FullyQualifiedFormat) == typeName)
        {
            // Only the class chain is followed. Implementing an interface never makes a type count
            // as derived.
            return true;
        }

        // Recursive call to inspect the base type chain
        return IsEntityOrDerivedFrom(type.BaseType, typeName);
    }

    /// <summary>
    /// True only when there is a getter and no setter at all. An init accessor counts as a setter
    /// here, so init properties still get the full checks.
    /// </summary>
    private static bool IsReadOnlySimpleType(IPropertySymbol propertySymbol)
    {
        return propertySymbol.GetMethod != null && propertySymbol.SetMethod == null;
    }

    /// <summary>
    /// Built-in numeric types, bool, char, string, DateTime, any enum and Guid count as simple.
    /// Everything else returns false, including int? (Nullable&lt;int&gt; has no special type and
    /// displays as "int?") and array types such as int[], whose special type is None.
    /// </summary>
    private static bool IsSupportedSimpleType(ITypeSymbol propertyType)
    {
        switch (propertyType.SpecialType)
        {
            case SpecialType.System_Boolean:
            case SpecialType.System_Byte:
            case SpecialType.System_SByte:
            case SpecialType.System_Int16:
            case SpecialType.System_UInt16:
            case SpecialType.System_Int32:
            case SpecialType.System_UInt32:
            case SpecialType.System_Int64:
            case SpecialType.System_UInt64:
            case SpecialType.System_Decimal:
            case SpecialType.System_Single:
            case SpecialType.System_Double:
            case SpecialType.System_Char:
            case SpecialType.System_String:
            case SpecialType.System_DateTime:
                return true;
            // These special types are judged by their containing type's result instead of their
            // own.
            case SpecialType.System_Array:
            case SpecialType.System_Collections_Generic_IReadOnlyList_T:
            case SpecialType.System_Collections_Generic_IReadOnlyCollection_T:
                return IsSupportedSimpleType(propertyType.ContainingType);
            default:
                {
                    if (propertyType.TypeKind == TypeKind.Enum)
                    {
                        return true;
                    }
                    // Guid has no SpecialType value, so it is recognized by its default display
                    // string instead.
                    if (propertyType.ToDisplayString() == "System.Guid")
                    {
                        return true;
                    }
                }
               
                return false;
        }
    }
}
