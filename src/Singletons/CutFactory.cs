/*
 * Builds a cut object for a composite id by resolving a model object from the id's second part and
 * branching on its Advance Steel object type. Multi-contour notches, plates and fixed accessible
 * regions each produce an IdeaCut; any other type, or an object that cannot be resolved, gives
 * null. For a notch, the code first looks for a plate through the notch. If none is found and the
 * check on the notch passes, it scans the construction objects of the notch's auto-construction
 * object. Otherwise it falls back to the composite id.
 */
using System.Collections;
using System.Collections.Generic;
using Autodesk.AdvanceSteel.ConstructionTypes;
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.Modelling;
using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.Geometry;

using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Model;
using PrideZa.BimApi;
using PrideZa.Public;

namespace Singletons
{
	internal class CutFactory : BimObjectProvider<IIdeaCut>
    {
        public CutFactory(PrideZa.AdvanceSteelBIMApiLinkPlugin.ModelClient client) : base(client)
        {
        }
        /// <summary>
        /// Returns null instead of throwing when no cut can be built, so callers must handle a null
        /// result.
        /// </summary>
        public override IIdeaCut Create(string id)
        {
          // id is composed of cutId;featureId
          string[] parts = InstanceHolder020.Invoke(id, new char[] { ';' });

            // parts[1] selects the model object; parts[0] is reused below for every cut and weld
            // lookup.
            FilerObject obj = StateHolder099.Invoke(InstanceHolder0654.Call(this), parts[1]);

            // The cut is created before any type check and is simply dropped on every path that
            // returns null.
            IdeaCut idea = new IdeaCut(id);


            if (obj != null)
            {
                if (ObjectTypeChecker.Invoke(obj, FilerObject.eObjectType.kAstBeamMultiContourNotchObject))
                {
                    BeamMultiContourNotch multiContourNotch = obj as BeamMultiContourNotch;
                    // A plate found here takes precedence over both fallbacks in the else branch.
                    Plate feature = PlateFinder.Invoke(InstanceHolder0654.Call(this), SingletonHolder0122.Invoke(multiContourNotch), SaffronHolder.Invoke(multiContourNotch));

                    if (feature != null)
                    {
                        CobaltHolder.Invoke(idea, SingletonHolder1103.Invoke(feature));
                        Sentinel063.Invoke(idea, parts[0]);

                        // The notch, plate and construction-object paths all set the same method,
                        // orientation and distance comparison; a change here must be repeated in
                        // each of them.
                        ConstantGroup089.Invoke(idea, CutMethod.Surface);
                        InstanceHolder0293.Invoke(idea, CutOrientation.Parallel);
                        Sentinel082.Invoke(idea, DistanceComparison.Closer);
                        // The weld pattern is looked up with the same plate value given to
                        // CobaltHolder and with parts[0].
                        WeldPattern weldPattern = SingletonHolder0782.Invoke(InstanceHolder0654.Call(this), SingletonHolder1103.Invoke(feature), parts[0]);
                        // The conditional keeps a null pattern away from SingletonHolder1103.Call,
                        // so a cut with no weld pattern still gets built.
                        WeldNameSetter.Invoke(idea, weldPattern == null ? null : SingletonHolder1103.Call(weldPattern));

                        return idea;
                    }
                    else
                    {
                        if (InstanceHolder1132.Invoke(multiContourNotch))
                        {
                            UserAutoConstructionObject coordinateAutomaticObject = InstanceHolder0232.Invoke(multiContourNotch) as UserAutoConstructionObject;

                            // If this check against null succeeds, the whole cut is null, not an
                            // id-based fallback.
                            if (SingletonHolder048.Call(coordinateAutomaticObject, null)) return null;
                            IEnumerator<ObjectId> enumerator = SharedHolder29.Invoke(ConstructionObjects.Invoke(coordinateAutomaticObject));
                            try
                            {
                                // The loop returns on the first construction object that
                                // qualifies; later ones are never examined.
                                while (JettyHolder.Invoke(enumerator))
                                {
                                    ObjectId modelFatherId = SingletonHolder1442.Invoke(enumerator);
                                    // Construction objects for which this check against parts[0]
                                    // is true are skipped.
                                    if (!SelfInstanceHolder18.Call(SingletonHolder1412.Invoke(modelFatherId), parts[0]))
                                    {
                                        CobaltHolder.Invoke(idea, SingletonHolder1412.Invoke(modelFatherId));
                                        Sentinel063.Invoke(idea, parts[0]);

                                        ConstantGroup089.Invoke(idea, CutMethod.Surface);
                                        InstanceHolder0293.Invoke(idea, CutOrientation.Parallel);
                                        Sentinel082.Invoke(idea, DistanceComparison.Closer);
                                        WeldPattern weldPattern = SingletonHolder0782.Invoke(InstanceHolder0654.Call(this), SingletonHolder1412.Invoke(modelFatherId), parts[0]);
                                        WeldNameSetter.Invoke(idea, weldPattern == null ? null : SingletonHolder1103.Call(weldPattern));

                                        return idea;
                                    }
                                }
                            }
                            finally
                            {
                                // The finally block runs on both the early return and normal loop
                                // exit, so the enumerator is released either way.
                                if (enumerator != null)
                                {
                                    SingletonHolder1372.Invoke(enumerator);
                                }
                            }

                            // An empty or fully skipped construction list also yields null rather
                            // than reaching the id fallback below.
                            return null;

                        }
                        // Fallback for a notch with no plate that fails the check above: the
                        // composite id itself is used.
                        CobaltHolder.Invoke(idea, id);
                        Sentinel063.Invoke(idea, parts[0]);

                        ConstantGroup089.Invoke(idea, CutMethod.Surface);
                        InstanceHolder0293.Invoke(idea, CutOrientation.Parallel);
                        Sentinel082.Invoke(idea, DistanceComparison.Closer);

                        return idea;
                    }
                }
            }
          
            // The notch branch returns on every path, so these checks only run for other object
            // types.
            if (obj != null)
            {
                if (ObjectTypeChecker.Invoke(obj, FilerObject.eObjectType.kAstPlateObject))
                {
                    CobaltHolder.Invoke(idea, id);
                    Sentinel063.Invoke(idea, parts[0]);

                    ConstantGroup089.Invoke(idea, CutMethod.Surface);
                    InstanceHolder0293.Invoke(idea, CutOrientation.Parallel);
                    Sentinel082.Invoke(idea, DistanceComparison.Closer);

                    return idea;
                }
            }
            if (obj != null)
            {
                // Region cuts get only the two calls below, with no method, orientation or
                // distance comparison set.
                if (ObjectTypeChecker.Invoke(obj, FilerObject.eObjectType.kAstFixedAccessibleRegionObject))
                {
                    CobaltHolder.Invoke(idea, id);
                    Sentinel063.Invoke(idea, parts[0]);

                    return idea;
                }
            }
            // Reached when the object is null or its type is none of the three handled ones.
            return null;
        }
    }
}
