/*
 * Builds structural model objects from OpenModel objects by dispatching on the source object's
 * exact runtime type into per-type delegate tables: creators that make a new target object,
 * conversions that fill it, data checks, and editors run after creation. The creator methods here
 * each return null when the source is not of the type they handle. Material creators go through
 * the structural model's material factory and report a DataNotCorrect message when the factory
 * yields nothing. ConvertSubStructure rebuilds a substructure's connection points first and then
 * its connected and bearing members, linking each connected member to the points that list it.
 */
using System.Collections.Generic;
using System.Linq;
using SyneLin.OpenModel;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using SyneLin.OpenModel.Message;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Analysis;
using GALVENO.StructModel.DataStorage;
using GALVENO.StructModel.ComplexCheck;
using GALVENO.StructModel.LookupTable;
using GALVENO.StructModel.Structure.SectionCornerDefinition;
using SyneLin.OpenModel.Model;
using CI.Geometry3D;
using CI.Geometry2D;
using GALVENO.StructModel.Design;
using System;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Material;
using CI.Loading;
using LanguageExt;
using System.Windows;
using LanguageExt.ClassInstances.Pred;
using SyneLin.OpenModel.CrossSection;
using CI.CrossSection;
using CI.CrossSection.Pred;
using static LanguageExt.Prelude;
using System.Collections;

using PrideZa.Diagnostics;
using SyneLin.OpenModel.Geometry2D;

using GALVENO.StructModel.Simplified;
using CI.DataStorage;

namespace StructuralModelTools.Creator;

using StructuralModelTools.DataModel;

/// <summary>
/// Creates structural model objects from the OpenModel.
/// </summary>
public partial class ObjectsFactory
{
    /// <summary>
    /// Keyed by exact runtime type, because lookups use GetType(), so a subtype with no entry of
    /// its own is not matched by its base type's editor.
    /// </summary>
    private readonly IDictionary<Type, UserPostCreationEditDataFunc> userPostCreationEditors;

    /// <summary>
    /// Acts only when both objects are substructures of the expected kinds, and returns true in
    /// every case. Connection points must be rebuilt before members, because the connected-member
    /// loop links members to the points already in the list.
    /// </summary>
    private bool ConvertSubStructure(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
    {
        if (smObj is GALVENO.StructModel.Structure.SubStructure structure)
        {
            if (openObj is SyneLin.OpenModel.Model.SubStructure openSubStructure)
            {
                structure.Name = openSubStructure.Name;
                structure.Comment = openSubStructure.Comment;
                // Creates the container if it is missing so the Clear that follows has a target.
                structure.ConnectionPoint ??= new();
                structure.ConnectionPoint.ConnectionPoints.Clear();
                // Each reference element is resolved with its OpenModel id into a structural
                // connection point and stored under that point's name.
                foreach (var item in openSubStructure.ReferenceElements)
                {
                    var openElementId = openModel.GetID(item);
                    var cp = CreatorObjectType(creator, openElementId, typeof(ConnectionPoint), item, openModel, refMap, messages) as GALVENO.StructModel.Structure.ConnectionPoint;
                    // Logs and replaces the container if it is null at this point, so the Add
                    // below has something to add to.
                    if (structure.ConnectionPoint == null)
                    {
                        ideaLogger.LogInformation("Connection point cannot be null.", null);
                        structure.ConnectionPoint = new();
                    }

                    structure.ConnectionPoint.ConnectionPoints.Add(cp.Name, cp);
                }

                // Results and both member lists are cleared so the conversion replaces earlier
                // content rather than appending to it.
                structure.Results.Items.Clear();
                structure.ConnectionPoint.ConnectedMembers.Clear();
                structure.ConnectionPoint.BearingMembers.Clear();

                // Each connected member is converted, named after its underlying member, marked
                // Connected and stored under that name.
                foreach (SyneLin.OpenModel.Model.DesignMemberInSubStructure member in openSubStructure.DesignMembersNS)
                {
                    var designMember = (GALVENO.StructModel.Structure.DesignMemberInSubStructure)creator.ConvertObject(member, openModel, true, refMap, messages);
                    designMember.Name = designMember.Member.Name;
                    designMember.MemberType = ConnectedMemberType.Connected;
                    structure.ConnectionPoint.ConnectedMembers.Add(designMember.Member.Name, designMember);
                    // Links the member to every connection point whose ConnectedMembers holds its
                    // Id, and skips points it already has. For example, a member with Id 7 listed
                    // in points A and B that already has A only gets B added.
                    foreach (IConnectionPoint connectionPoint in structure.ConnectionPoint.ConnectionPoints)
                    {
                        if (connectionPoint.ConnectedMembers.Any(connectedMember => connectedMember.Id == designMember.Id))
                        {
                            if (!designMember.ConnectionPoints.Any(point => point.Id == connectionPoint.Id))
                            {
                                designMember.AddConnectionPoint(connectionPoint);
                            }
                        }
                    }
                }

                // Bearing members are converted, named and stored the same way and marked Bearing,
                // but they are not linked to connection points.
                foreach (SyneLin.OpenModel.Model.DesignMemberInSubStructure member in openSubStructure.BearingMembers)
                {
                    var designMember = (GALVENO.StructModel.Structure.DesignMemberInSubStructure)creator.ConvertObject(member, openModel, true, refMap, messages);
                    designMember.Name = designMember.Member.Name;
                    designMember.MemberType = ConnectedMemberType.Bearing;
                    structure.ConnectionPoint.BearingMembers.Add(designMember.Member.Name, designMember);
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Looks up a registered creator for the object's exact type and returns its result, or null
    /// when no creator is registered.
    /// </summary>
    internal object? UserCreator(StructuralModelCreator creator, object openObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
    {
        Type type = openObj.GetType();
        if (userCreators.TryGetValue(type, out var method))
        {
            return method(creator, openObj, openModel, refMap, messages);
        }

        return null;
    }

    /// <summary>
    /// Returns the registered conversion's result, or false when the type has no conversion.
    /// </summary>
    internal bool UserConversion(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
    {
        Type type = openObj.GetType();
        if (userConversions.TryGetValue(type, out UserConversionFunc? method))
        {
            return method(creator, openObj, smObj, openModel, refMap, messages);
        }

        return false;
    }

    /// <summary>
    /// Returns false when no check is registered. The &amp;&amp; short-circuits, so the delegate
    /// runs only when one was found.
    /// </summary>
    internal bool CheckData(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, OpenMessages messages)
    {
        Type type = openObj.GetType();
        return checkData.TryGetValue(type, out CheckDataFunc? method) && method(creator, openObj, smObj, openModel, messages);
    }

    /// <summary>
    /// Returns smObj unchanged when the type has no post-creation editor, so callers can always use
    /// the return value as the edited object.
    /// </summary>
    internal object UserPostCreationEditData(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
    {
        Type type = openObj.GetType();
        if (userPostCreationEditors.TryGetValue(type, out UserPostCreationEditDataFunc? method))
        {
            return method(creator, openObj, smObj, openModel, refMap, messages);
        }

        return smObj;
    }

    /// <summary>
    /// For a Point2D this returns a new Point at (0, 0). No coordinates are copied here.
    /// </summary>
    private object? CreatorPoint(StructuralModelCreator creator, object openObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
    {
        if (openObj is Point2D)
        {
            return new Point(0, 0);
        }

        return null;
    }

    /// <summary>
    /// For a Vector2D this returns a default-constructed Vector.
    /// </summary>
    private object? CreatorVector(StructuralModelCreator creator, object openObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
    {
        if (openObj is Vector2D)
        {
            return new Vector();
        }

        return null;
    }

    /// <summary>
    /// Reads OpenModelClassAttribute from the runtime type, including inherited attributes. It then
    /// resolves the class name the attribute reports with Type.GetType and creates it through its
    /// parameterless constructor. It returns null when the type has no such attribute.
    /// </summary>
    private object? CreatorElement1D(StructuralModelCreator creator, object openObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
    {
        if (openObj is Element1D element1D)
        {
            var attribute = openObj.GetType().GetCustomAttributes(typeof(OpenModelClassAttribute), true).FirstOrDefault() as OpenModelClassAttribute;
            if (attribute == null)
            {
                return null;
            }
            var type = Type.GetType(attribute.GetCompatibleClass());
            return Activator.CreateInstance(type);

        }
        return null;
    }

    /// <summary>
    /// A CrossSectionParameter is passed on to the CreatorObjectType overload that takes no element
    /// id.
    /// </summary>
    private object? CreatorCrossSection(StructuralModelCreator creator, object openObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
    {
        if (openObj is CrossSectionParameter)
        {
            return CreatorObjectType(creator, openObj, openModel, refMap, messages);
        }

        return null;
    }

    /// <summary>
    /// Creates steel only when design data is specified and creator, model and factory are all
    /// present. The null-conditional chain means a missing link returns null with no message. A
    /// null result from the factory adds a DataNotCorrect message, and null is still returned.
    /// </summary>
    private object? CreatorSteelMaterial(StructuralModelCreator creator, object openObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
    {
        if (openObj is MatSteel steel)
        {
            if (steel.SupportDesignSpecified())
            {
                var factory = creator?.StructuralModel?.MaterialFactory;
                if (factory != null)
                {
                    var material = creator!.StructuralModel!.MaterialFactory!.CreateSteel(steel.GetDesignData(), steel.Name);
                    if (material == null)
                    {
                        messages.Add(MessageNumber.DataNotCorrect.Create(steel, SR.GetString(SR.TypeMaterialSteel), string.Empty, null));
                    }

                    return material;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Follows the same pattern as steel, but uses the factory's concrete creation and the concrete
    /// type name in the message.
    /// </summary>
    private object? CreatorConcreteMaterial(StructuralModelCreator creator, object openObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
    {
        if (openObj is MatConcrete concrete)
        {
            if (concrete.SupportDesignSpecified())
            {
                var factory = creator?.StructuralModel?.MaterialFactory;
                if (factory != null)
                {
                    var material = creator!.StructuralModel!.MaterialFactory!.CreateConcrete(concrete.GetDesignData(), concrete.Name);
                    if (material == null)
                    {
                        messages.Add(MessageNumber.DataNotCorrect.Create(concrete, SR.GetString(SR.TypeMaterialConcrete), string.Empty, null));
                    }

                    return material;
                }
            }
        }

        return null;
    }

    private object? CreatorWeldingMaterial(StructuralModelCreator creator, object openObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
    {
        // Puts the type test and the design-data test in one condition. Otherwise it matches the
        // other material creators and reports a null factory result as DataNotCorrect.
        if (openObj is MatWelding welding && welding.SupportDesignSpecified())
        {
            var factory = creator?.StructuralModel?.MaterialFactory;
            if (factory != null)
            {
                var material = creator!.StructuralModel!.MaterialFactory!.CreateWelding(welding.GetDesignData(), welding.Name);
                if (material == null)
                {
                    messages.Add(MessageNumber.DataNotCorrect.Create(welding, SR.GetString(SR.TypeMaterialWelding), string.Empty, null));
                }

                return material;
            }
        }

        return null;
    }

    /// <summary>
    /// Follows the same pattern as steel, using the factory's reinforcement creation. Null comes
    /// back when design data is missing, the factory is unreachable, or creation fails.
    /// </summary>
    private object? CreatorReinforcementMaterial(StructuralModelCreator creator, object openObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
    {
        if (openObj is MatReinforcement reinforcement)
        {
            if (reinforcement.SupportDesignSpecified())
            {
                var factory = creator?.StructuralModel?.MaterialFactory;
                if (factory != null)
                {
                    var material = creator!.StructuralModel!.MaterialFactory!.CreateReinforcement(reinforcement.GetDesignData(), reinforcement.Name);
                    if (material == null)
                    {
                        messages.Add(MessageNumber.DataNotCorrect.Create(reinforcement, SR.GetString(SR.TypeMaterialReinforcement), string.Empty, null));
                    }

                    return material;
                }
            }
        }

        return null;
    }
}
