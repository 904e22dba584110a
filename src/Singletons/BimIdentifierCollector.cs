/*
 * Walks an Advance Steel model object and gathers the identifiers that describe it into one shared
 * list, checking the list first so the same identifier is not added twice. CollectIdentifiers
 * switches on the object type. Container objects recurse into their sub-objects. Beams add a
 * member identifier plus cut identifiers for their notches and shortenings. Plates, folded plates,
 * welds, bolt grids and anchor grids go through AddObjectIdentifier. ResolveElementName builds the
 * name for each identifier, prefixing the element's own value with a parent name when one is given
 * or can be found.
 */
using Autodesk.AdvanceSteel.CADAccess;
using PrideZa.BimApi;
using PrideZa.BimApiLink.Identifiers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Singletons
{
  static class BimIdentifierCollector
  {
    /// <summary>
    /// Returns the same list it was given by ref, after adding to it in place. Recursive calls pass
    /// only the parent name, so for sub-objects addBeamIdentifier falls back to true and
    /// referencePoint to null.
    /// </summary>
    internal static List<PrideZa.BimApiLink.Identifiers.IIdentifier> CollectIdentifiers(PrideZa.AdvanceSteelBIMApiLinkPlugin.ModelClient modelClient, Autodesk.AdvanceSteel.CADAccess.FilerObject element, ref List<IIdentifier> identifiers, string elementName = null, bool addBeamIdentifier = true, Autodesk.AdvanceSteel.Geometry.Point3d referencePoint = null)
    {
      // A null element adds nothing and hands the list back unchanged.
      if (element == null)
        return identifiers;
      Autodesk.AdvanceSteel.CADAccess.FilerObject.eObjectType? objectType = element == null ? null : (Autodesk.AdvanceSteel.CADAccess.FilerObject.eObjectType?) SelfInstanceHolder15.c4b4a9b57e2cf43911d0d352e2916ab93(element);
      // Resolved once up front. Each branch except the two container cases uses this composite
      // name.
      string name = ResolveElementName(element, elementName);
      // Object types not listed in the switch leave the list as it was.
      if (objectType.HasValue)
      {
        switch (objectType.Value)
        {
          case Autodesk.AdvanceSteel.CADAccess.FilerObject.eObjectType.kUserAutoConstructionObject:
            Autodesk.AdvanceSteel.ConstructionTypes.UserAutoConstructionObject userObject = element as Autodesk.AdvanceSteel.ConstructionTypes.UserAutoConstructionObject;
            // Each sub-object is collected under the container's SingletonHolder1103 value as its
            // parent name, so its identifiers carry that prefix. Reassigning identifiers keeps the
            // same list, since the call returns the instance it was given.
            foreach (Autodesk.AdvanceSteel.CADAccess.FilerObject subObject in InstanceHolder070.c4b4a9b57e2cf43911d0d352e2916ab93(userObject))
              identifiers = CollectIdentifiers(modelClient, subObject, ref identifiers, SingletonHolder1103.c4b4a9b57e2cf43911d0d352e2916ab93(userObject));
            break;
          case Autodesk.AdvanceSteel.CADAccess.FilerObject.eObjectType.kPassiveConstructionObject:
          case Autodesk.AdvanceSteel.CADAccess.FilerObject.eObjectType.kPassiveMemberEx:
            Autodesk.AdvanceSteel.ConstructionTypes.PassiveConstructionObject passiveObject = element as Autodesk.AdvanceSteel.ConstructionTypes.PassiveConstructionObject;
            // Only when InstanceHolder1132 reports true is the single object from
            // InstanceHolder0232 collected; otherwise the passive object contributes nothing.
            if (!InstanceHolder1132.c4b4a9b57e2cf43911d0d352e2916ab93(passiveObject))
              break;
            identifiers = CollectIdentifiers(modelClient, InstanceHolder0232.c4b4a9b57e2cf43911d0d352e2916ab93(passiveObject), ref identifiers, SingletonHolder1103.c4b4a9b57e2cf43911d0d352e2916ab93(passiveObject));
            break;
          case Autodesk.AdvanceSteel.CADAccess.FilerObject.eObjectType.kConstructionBeam:
          case Autodesk.AdvanceSteel.CADAccess.FilerObject.eObjectType.kKitBeam:
          case Autodesk.AdvanceSteel.CADAccess.FilerObject.eObjectType.kBeamMergeEx:
          {
            // The member identifier is added only when addBeamIdentifier is true and no
            // ConnectedMemberIdentifier already in the list maps to this name. The beam's cut
            // features below are collected even when it is false.
            if (!identifiers.Exists(identifier => identifier is PrideZa.BimApiLink.Identifiers.ConnectedMemberIdentifier<PrideZa.BimApi.IIdeaConnectedMember> memberIdentifier && string.Equals(InstanceHolder1213.c4b4a9b57e2cf43911d0d352e2916ab93(InstanceHolder0813.c4b4a9b57e2cf43911d0d352e2916ab93(memberIdentifier)), name)) && addBeamIdentifier)
              identifiers.Add(InstanceHolder0402.c949c1f9717b25ab294829b24496140f0(name));
            Autodesk.AdvanceSteel.Modelling.Beam beam = element as Autodesk.AdvanceSteel.Modelling.Beam;
            // Objects of these types that are not Beam instances get the member identifier but no
            // cuts.
            if (beam == null)
              break;
            // Each feature id is resolved through modelClient before its type can be tested;
            // feature types other than notches and shortenings are ignored.
            foreach (Autodesk.AdvanceSteel.CADLink.Database.ObjectId featureId in InstanceHolder1003.c4b4a9b57e2cf43911d0d352e2916ab93(beam, true))
            {
              Autodesk.AdvanceSteel.CADAccess.FilerObject feature = SingletonHolder0982.c4b4a9b57e2cf43911d0d352e2916ab93(modelClient, featureId);
              switch (SelfInstanceHolder15.c4b4a9b57e2cf43911d0d352e2916ab93(feature))
              {
                case Autodesk.AdvanceSteel.CADAccess.FilerObject.eObjectType.kBeamNotch2Ortho:
                case Autodesk.AdvanceSteel.CADAccess.FilerObject.eObjectType.kBeamNotchEx:
                  Autodesk.AdvanceSteel.Modelling.BeamNotchEx notch = feature as Autodesk.AdvanceSteel.Modelling.BeamNotchEx;
                  // && binds tighter than ||, so the notch is skipped either when it is non-null
                  // and the DeltaHolder result is empty, or when a cut identifier with the same id
                  // already exists. A null notch fails the first test and is still added unless
                  // duplicated.
                  if (notch != null && DeltaHolder.c4b4a9b57e2cf43911d0d352e2916ab93(SingletonHolder143.c4b4a9b57e2cf43911d0d352e2916ab93(notch)).Length == 0 || identifiers.Exists(identifier => identifier is PrideZa.BimApiLink.Identifiers.StringIdentifier<PrideZa.BimApi.IIdeaCut> cutIdentifier && string.Equals(cutIdentifier.Id, string.Concat(SingletonHolder1103.c4b4a9b57e2cf43911d0d352e2916ab93(beam), StringResources.c1e8a1deb8085032983d832a564241871(451), SingletonHolder1103.c4b4a9b57e2cf43911d0d352e2916ab93(feature)))))
                    break;
                  // Cut ids join the beam's value, the StringResources entry 451 string and the
                  // feature's value, matching the id tested just above.
                  identifiers.Add(InstanceHolder0912.c949c1f9717b25ab294829b24496140f0(string.Concat(SingletonHolder1103.c4b4a9b57e2cf43911d0d352e2916ab93(beam), StringResources.c1e8a1deb8085032983d832a564241871(451), SingletonHolder1103.c4b4a9b57e2cf43911d0d352e2916ab93(feature))));
                  break;
                case Autodesk.AdvanceSteel.CADAccess.FilerObject.eObjectType.kBeamShortening:
                  if (!identifiers.Exists(identifier => identifier is PrideZa.BimApiLink.Identifiers.StringIdentifier<PrideZa.BimApi.IIdeaCut> cutIdentifier && string.Equals(cutIdentifier.Id, string.Concat(SingletonHolder1103.c4b4a9b57e2cf43911d0d352e2916ab93(beam), StringResources.c1e8a1deb8085032983d832a564241871(451), SingletonHolder1103.c4b4a9b57e2cf43911d0d352e2916ab93(feature)))))
                  {
                    // Without a reference point every shortening on the beam is added; with one,
                    // only the shortening whose end matches the chosen end is added.
                    if (referencePoint != null)
                    {
                      Autodesk.AdvanceSteel.Geometry.Point3d firstEndPoint = StateHolder087.c4b4a9b57e2cf43911d0d352e2916ab93(beam);
                      Autodesk.AdvanceSteel.Geometry.Point3d secondEndPoint = InstanceHolder0783.c4b4a9b57e2cf43911d0d352e2916ab93(beam);
                      double distanceToSecond = ConstantGroup080.c4b4a9b57e2cf43911d0d352e2916ab93(referencePoint, secondEndPoint);
                      double distanceToFirst = ConstantGroup080.c4b4a9b57e2cf43911d0d352e2916ab93(referencePoint, firstEndPoint);
                      // The distances from the reference point to the second and first endpoints,
                      // plus the 1E-10 tolerance, go to SelfInstanceHolder30. A true result picks
                      // kStart and anything else picks kEnd.
                      Autodesk.AdvanceSteel.Modelling.Beam.eEnd nearEnd = SelfInstanceHolder30.c949c1f9717b25ab294829b24496140f0(distanceToSecond, distanceToFirst, 1E-10) ? Autodesk.AdvanceSteel.Modelling.Beam.eEnd.kStart : Autodesk.AdvanceSteel.Modelling.Beam.eEnd.kEnd;
                      Autodesk.AdvanceSteel.Modelling.BeamShortening shortening = feature as Autodesk.AdvanceSteel.Modelling.BeamShortening;
                      // This break leaves the inner switch for this feature only, so the loop goes
                      // on with the next feature.
                      if (nearEnd != Sentinel007.c4b4a9b57e2cf43911d0d352e2916ab93(shortening))
                        break;
                    }
                    identifiers.Add(InstanceHolder0912.c949c1f9717b25ab294829b24496140f0(string.Concat(SingletonHolder1103.c4b4a9b57e2cf43911d0d352e2916ab93(beam), StringResources.c1e8a1deb8085032983d832a564241871(451), SingletonHolder1103.c4b4a9b57e2cf43911d0d352e2916ab93(feature))));
                  }
                  break;
              }
            }
            break;
          }
          case Autodesk.AdvanceSteel.CADAccess.FilerObject.eObjectType.kConstructionPlate:
          case Autodesk.AdvanceSteel.CADAccess.FilerObject.eObjectType.kKitPlate:
            AddObjectIdentifier<IIdeaPlate>(identifiers, element, name);
            break;
          case Autodesk.AdvanceSteel.CADAccess.FilerObject.eObjectType.kKitFoldedPlate:
            AddObjectIdentifier<IIdeaFoldedPlate>(identifiers, element, name);
            break;
          case Autodesk.AdvanceSteel.CADAccess.FilerObject.eObjectType.kWeld:
          case Autodesk.AdvanceSteel.CADAccess.FilerObject.eObjectType.kKitWeld:
          case Autodesk.AdvanceSteel.CADAccess.FilerObject.eObjectType.kAutoWeldObject:
            AddObjectIdentifier<IIdeaWeld>(identifiers, element, name);
            break;
          case Autodesk.AdvanceSteel.CADAccess.FilerObject.eObjectType.kBoltGrid:
          case Autodesk.AdvanceSteel.CADAccess.FilerObject.eObjectType.kKitBoltGrid:
          case Autodesk.AdvanceSteel.CADAccess.FilerObject.eObjectType.kPatternedBoltGrid:
          case Autodesk.AdvanceSteel.CADAccess.FilerObject.eObjectType.kOnBeamBoltGrid:
          case Autodesk.AdvanceSteel.CADAccess.FilerObject.eObjectType.kOnPlateBoltGrid:
          case Autodesk.AdvanceSteel.CADAccess.FilerObject.eObjectType.kBracingConnBoltGrid:
          case Autodesk.AdvanceSteel.CADAccess.FilerObject.eObjectType.kCoupledBoltGrid:
            AddObjectIdentifier<IIdeaBoltGrid>(identifiers, element, name);
            break;
          case Autodesk.AdvanceSteel.CADAccess.FilerObject.eObjectType.kAnchorGrid:
            AddObjectIdentifier<IIdeaAnchorGrid>(identifiers, element, name);
            break;
        }
      }
      return identifiers;
    }

    /// <summary>
    /// Adds a StringIdentifier of the requested type under elementName unless one of that exact
    /// type already has either elementName or the element's bare SingletonHolder1103 value as its
    /// id. Identifiers of other types with the same id do not block the add.
    /// </summary>
    internal static void AddObjectIdentifier<TObject>(List<IIdentifier> identifiers, Autodesk.AdvanceSteel.CADAccess.FilerObject element, string elementName) where TObject : IIdeaObject
    {
      if (identifiers.Exists(identifier => identifier is StringIdentifier<TObject> stringIdentifier && (string.Equals(stringIdentifier.Id, SingletonHolder1103.c4b4a9b57e2cf43911d0d352e2916ab93(element)) || string.Equals(stringIdentifier.Id, elementName))))
        return;
      identifiers.Add(new StringIdentifier<TObject>(elementName));
    }

    /// <summary>
    /// Builds an element's name by joining the parent name, the StringResources entry 451 string
    /// and the element's own value. With no parent name it uses the element's value alone. For
    /// example, parent name P and element value E give P, then that string, then E.
    /// </summary>
    internal static string ResolveElementName(Autodesk.AdvanceSteel.CADAccess.FilerObject element, string elementName = null)
    {
      if (StringEmptyCheck.c949c1f9717b25ab294829b24496140f0(elementName))
      {
        // When no name is supplied, a construction element for which InstanceHolder1132 reports
        // true takes its parent name from the object InstanceHolder0232 returns.
        if (element is Autodesk.AdvanceSteel.ConstructionTypes.ConstructionElement constructionElement && InstanceHolder1132.c4b4a9b57e2cf43911d0d352e2916ab93(constructionElement))
          elementName = SingletonHolder1103.c4b4a9b57e2cf43911d0d352e2916ab93(InstanceHolder0232.c4b4a9b57e2cf43911d0d352e2916ab93(constructionElement));
      }
      // The same StringEmptyCheck test is repeated because the lookup above may not have run, or
      // may have produced a value that still passes the test.
      return !StringEmptyCheck.c949c1f9717b25ab294829b24496140f0(elementName) ? string.Concat(elementName, StringResources.c1e8a1deb8085032983d832a564241871(451), SingletonHolder1103.c4b4a9b57e2cf43911d0d352e2916ab93(element)) : SingletonHolder1103.c4b4a9b57e2cf43911d0d352e2916ab93(element);
    }
  }
}
