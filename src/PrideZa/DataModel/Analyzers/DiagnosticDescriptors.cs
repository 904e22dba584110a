/*
 * Defines the Roslyn diagnostic descriptors that report breaches of the data model's rules for
 * entity properties: supported types, auto getters and init setters, public accessibility, the
 * GetRef and SetRef family of accessor bodies, and immutable structs. Every descriptor is an error
 * in the "Usage" category and enabled by default, so a reported breach fails compilation unless
 * its severity is lowered in configuration. Placeholders in each message format are filled by
 * position from the arguments given when a Diagnostic is created from the descriptor.
 */
using Microsoft.CodeAnalysis;

namespace PrideZa.DataModel.Analyzers;

/// <summary>
/// The fields are static readonly, so each descriptor is built once and shared by every report.
/// Suppressions and editorconfig severity settings key on the id string, so renumbering an id
/// detaches existing configuration.
/// </summary>
public static class DiagnosticDescriptors
{
    /// <summary>
    /// Takes two message arguments in order: the type first for {0}, then the property name for
    /// {1}. Swapping them yields a message naming the wrong thing.
    /// </summary>
    public static readonly DiagnosticDescriptor UnsupportedPropertyTypeRule = new(
        id: "IDEADM0001",
        title: "Unsupported Type",
        messageFormat: "Type {0} for property {1} is unsupported. Only basic .NET types are supported or references to other entities.",
        category: "Usage",
        defaultSeverity: DiagnosticSeverity.Error,
        isEnabledByDefault: true);

    /// <summary>
    /// Takes one argument, the property name.
    /// </summary>
    public static readonly DiagnosticDescriptor PropertyMustHaveAutoGetterRule = new(
        id: "IDEADM0002",
        title: "Invalid getter",
        messageFormat: "Invalid getter method. Property {0} must have auto getter get;.",
        category: "Usage",
        defaultSeverity: DiagnosticSeverity.Error,
        isEnabledByDefault: true);

    /// <summary>
    /// Takes one argument, the property name, and requires an init-only accessor rather than set.
    /// </summary>
    public static readonly DiagnosticDescriptor PropertyMustHaveInitRule = new(
        id: "IDEADM0003",
        title: "Invalid setter",
        messageFormat: "Invalid setter method. Property {0} must have init only init;.",
        category: "Usage",
        defaultSeverity: DiagnosticSeverity.Error,
        isEnabledByDefault: true);

    /// <summary>
    /// This rule, IDEADM0005 and IDEADM0006 separate accessibility of the property itself, its get
    /// accessor and its set accessor, each taking the property name.
    /// </summary>
    public static readonly DiagnosticDescriptor PropertyMustBePublicRule = new(
        id: "IDEADM0004",
        title: "Invalid property accessibility",
        messageFormat: "Invalid property accessibility. Property {0} must be public.",
        category: "Usage",
        defaultSeverity: DiagnosticSeverity.Error,
        isEnabledByDefault: true);

    public static readonly DiagnosticDescriptor PropertyGetterMustBePublicRule = new(
        id: "IDEADM0005",
        title: "Invalid property getter accessibility",
        messageFormat: "Invalid property getter accessibility. Get method of property {0} must be public.",
        category: "Usage",
        defaultSeverity: DiagnosticSeverity.Error,
        isEnabledByDefault: true);

    public static readonly DiagnosticDescriptor PropertySetterMustBePublicRule = new(
        id: "IDEADM0006",
        title: "Invalid property setter accessibility",
        messageFormat: "Invalid property setter accessibility. Set method of property {0} must be public.",
        category: "Usage",
        defaultSeverity: DiagnosticSeverity.Error,
        isEnabledByDefault: true);

    /// <summary>
    /// The title is shared with IDEADM0009 and IDEADM0012, so only the id and message tell these
    /// getter rules apart.
    /// </summary>
    public static readonly DiagnosticDescriptor ReferencePropertyGetterMustUseGetRefRule = new(
        id: "IDEADM0007",
        title: "Invalid implementation of getter",
        messageFormat: "Invalid getter implementation for reference property. Get method of property {0} must be implemented as GetRef<T>.",
        category: "Usage",
        defaultSeverity: DiagnosticSeverity.Error,
        isEnabledByDefault: true);

    /// <summary>
    /// The message asks for SetRef&lt;T&gt;(value), passing the incoming setter value through.
    /// </summary>
    public static readonly DiagnosticDescriptor ReferencePropertySetterMustUseSetRefRule = new(
        id: "IDEADM0008",
        title: "Invalid implementation of setter",
        messageFormat: "Invalid setter implementation for reference property. Set method of property {0} must be implemented as SetRef<T>(value).",
        category: "Usage",
        defaultSeverity: DiagnosticSeverity.Error,
        isEnabledByDefault: true); 
    
    /// <summary>
    /// This rule and IDEADM0010 are the list counterparts of IDEADM0007 and IDEADM0008.
    /// </summary>
    public static readonly DiagnosticDescriptor ReferenceListPropertyGetterMustUseGetRefListRule = new(
        id: "IDEADM0009",
        title: "Invalid implementation of getter",
        messageFormat: "Invalid getter implementation for reference list property. Get method of property {0} must be implemented as GetRefList<T>.",
        category: "Usage",
        defaultSeverity: DiagnosticSeverity.Error,
        isEnabledByDefault: true);

    public static readonly DiagnosticDescriptor ReferenceListPropertySetterMustUseSetRefListRule = new(
        id: "IDEADM0010",
        title: "Invalid implementation of setter",
        messageFormat: "Invalid setter implementation for reference list property. Set method of property {0} must be implemented as SetRefList<T>.",
        category: "Usage",
        defaultSeverity: DiagnosticSeverity.Error,
        isEnabledByDefault: true);

    /// <summary>
    /// {0} is the struct type and {1} the property name, the same argument order as IDEADM0001.
    /// </summary>
    public static readonly DiagnosticDescriptor UnsupportedStructTypeRule = new(
        id: "IDEADM0011",
        title: "Unsupported struct type",
        messageFormat: "Unsupported type of struct '{0}' in Property {1}. Domain model only supports readonly structs or record structs to ensure immutability.",
        category: "Usage",
        defaultSeverity: DiagnosticSeverity.Error,
        isEnabledByDefault: true);

    /// <summary>
    /// Covers getters of nullable reference properties, which use GetRefNullable&lt;T&gt; instead
    /// of GetRef&lt;T&gt;; it takes only the property name.
    /// </summary>
    public static readonly DiagnosticDescriptor NullableReferencePropertyGetterMustUseGetRefNullableRule = new(
        id: "IDEADM0012",
        title: "Invalid implementation of getter",
        messageFormat: "Invalid getter implementation for nullable reference property. Get method of property {0} must be implemented as GetRefNullable<T>.",
        category: "Usage",
        defaultSeverity: DiagnosticSeverity.Error,
        isEnabledByDefault: true);
}
