/*
 * Converts Tekla cut features (cut planes, fittings and boolean cuts) into Cut objects for the BIM
 * API. GetIdeaObject accepts three kinds of input: a tuple pairing a part with its feature, the
 * feature alone (whose parent part comes from Father), or a global id string, which is resolved in
 * the running model and dispatched again. Each path asks the import context for a Cut keyed by the
 * feature's GUID. It sets the cut part as the first connected member, and as the second either a
 * work plane built from the feature's plane or the boolean's operative part. A trapezoid operative
 * member has its section rewritten in place.
 */
using PrideZa.BimApi;
using PrideZa.Diagnostics;
using PrideZa.TeklaStructuresPlugin.BimApi;
using PrideZa.TeklaStructuresPlugin.BimApi.Library;
using PrideZa.TeklaStructuresPlugin.Importer;
using PrideZa.TeklaStructuresPlugin.Properties;
using System;
using System.Linq;
using Tekla.Structures;
using Tekla.Structures.Model;
using TeklaModelObject = Tekla.Structures.Model.ModelObject;
using TeklaPart = Tekla.Structures.Model.Part;

namespace PrideZa.TeklaStructuresPlugin.Importers
{
	/// <summary>
	/// Importer for cuts
	/// </summary>
	internal class CutImporter : IImporter
	{
		/// <summary>
		/// Shared import context; every Cut, member, plate and work plane comes from it, so the
		/// importer keeps no state of its own.
		/// </summary>
		private readonly IImportContext context;

		/// <summary>
		/// Constructs cut importer
		/// </summary>
		/// <param name="context">context</param>
		public CutImporter(IImportContext context)
		{
			this.context = context;
		}

		/// <summary>
		/// You could get logger using LogManager.GetLogger();
		/// </summary>
		private static readonly IIdeaLogger ideaLogger = LogManager.GetLogger(ServiceContext.PluginComponentNs, default(LoggerCreationOptions));

		/// <inheritdoc />
		public IIdeaObject GetIdeaObject(object no)
		{
			// The tuple supplies the cut part explicitly as Item1 instead of the feature's Father;
			// any other Item2 type falls through to null.
			if (no is Tuple<TeklaPart, object> member)
			{
				if (member.Item2 is CutPlane cutPlane)
				{
					return CreateCutByCutPlane(member.Item1, cutPlane);
				}
				if (member.Item2 is Fitting fitting)
				{
					return CreateCutByFitting(member.Item1, fitting);
				}
				// Boolean parts of any other type are not treated as cuts and end at null.
				if (member.Item2 is BooleanPart booleanPart && booleanPart.Type == BooleanPart.BooleanTypeEnum.BOOLEAN_CUT)
				{
					return CreteCutBybooleanPart(member.Item1, booleanPart);
				}
			}
			else
			{
				if (no is CutPlane cutPlane)
				{
					return CreateCutByCutPlane(cutPlane.Father, cutPlane);
				}
				if (no is Fitting fitting)
				{
					return CreateCutByFitting(fitting.Father, fitting);
				}
				// When a boolean cut arrives alone, a 1D second member is wrapped as a non-nominal
				// beam connected member; the tuple path leaves it unwrapped.
				if (no is BooleanPart booleanPart && booleanPart.Type == BooleanPart.BooleanTypeEnum.BOOLEAN_CUT)
				{
					var ideaObject = CreteCutBybooleanPart(booleanPart.Father, booleanPart);
					var cut = ideaObject as Cut;
					if (cut != null)
					{
						if (cut.ConnectedMember2 is IIdeaMember1D member1D)
						{
							var connectedMember1D = new ConnectedMemberTS(member1D)
							{
								Type = PrideZa.BimApi.IdeaConnectedMemberType.Beam,
								IsNominal = false
							};
							cut.ConnectedMember2 = connectedMember1D;
						}
					}
					return ideaObject;
				}
				// A string is treated as a global id; if the model is not connected or the id
				// selects nothing, an error is logged and null returned.
				if (no is string globalId)
				{
					var model = TeklaStructuresModel.GetModel();
					if (!model.GetConnectionStatus())
					{
						ideaLogger.Error(TextsConnectionCheck.NotConnectedToTeklaStructures);
						return null;
					}

					var modelObject = model.SelectModelObject(new Identifier(globalId));
					if (modelObject == null)
					{
						ideaLogger.Error($"{TextsConnectionCheck.InvalidMemberId} : {globalId} . {TextsConnectionCheck.InvalidMemberId2}");
						return null;
					}

					// The selected object is run through the same type checks; a kind not handled
					// above yields null.
					return GetIdeaObject(modelObject);
				}
			}

			return null;
		}

		/// <summary>
		/// Chooses what the cut is made by: a contour plate operative part becomes a negative
		/// plate, otherwise a negative plate is tried first and a 1D member second.
		/// </summary>
		private IIdeaObject CreteCutBybooleanPart(TeklaModelObject member, BooleanPart booleanPart)
		{
			IIdeaObject connectedToMember;

			if (booleanPart.OperativePart is ContourPlate cp)
			{
				connectedToMember = context.GetIdeaObject<IIdeaNegativePlate>(cp);
			}
			else
			{
				// Negative plate?
				if (context.GetIdeaObject<IIdeaNegativePlate>(booleanPart.OperativePart) is IIdeaNegativePlate nPlate)
				{
					connectedToMember = nPlate;
				}
				else
				{
					connectedToMember = context.GetIdeaObject<IIdeaMember1D>(booleanPart.OperativePart);
					if (connectedToMember is IIdeaMember1D idea1DMember)
					{
						if (idea1DMember.CrossSection is CrossSectionByParameters crossSectionByParameters)
						{
							if (crossSectionByParameters.Type == SyneLin.OpenModel.CrossSection.CrossSectionType.Trapezoid)
							{
								// Single throws unless the trapezoid has exactly one parameter;
								// that one value is taken as the height.
								var height = (crossSectionByParameters.Parameters.Single() as SyneLin.OpenModel.CrossSection.ParameterDouble).Value;

								SyneLin.OpenModel.CrossSection.CrossSectionParameter prSide = new SyneLin.OpenModel.CrossSection.CrossSectionParameter
								{
									Name = crossSectionByParameters.Name
								};
								SyneLin.OpenModel.CrossSection.CrossSectionParameter pl = prSide;

								// The member's own section object is changed, so anything else
								// holding this member from the context sees the tube section too.
								crossSectionByParameters.Parameters.Clear();

								// The trapezoid is replaced by a circular hollow section whose
								// radius is half the height and whose wall is 0.001 thick, e.g.
								// height 0.2 gives radius 0.1. The tube parameters are filled into pl
								// and then copied into the section's own set.
								SyneLin.OpenModel.CrossSection.CrossSectionFactory.FillCssSteelCircularHollow(pl, 0.5 * height, 0.001);
								crossSectionByParameters.Parameters.UnionWith(pl.Parameters);

								crossSectionByParameters.Type = SyneLin.OpenModel.CrossSection.CrossSectionType.RolledCHS;
								// The section's display name is derived from the tube parameter
								// set's name.
								crossSectionByParameters.Name = PrideZa.Plugin.Import.GetCrossSectionName(pl.Name);
							}
						}
					}
				}
			}

			Cut cut = context.GetIdeaObject<Cut>(booleanPart.Identifier.GUID.ToString());
			cut.ConnectedMember1 = context.GetIdeaObject<IIdeaMember1D>(member);
			cut.ConnectedMember2 = connectedToMember;
			// Only boolean cuts set a method; plane-based cuts keep whatever method the Cut was
			// created with.
			cut.Method = SyneLin.OpenModel.Connection.CutMethod.PerpendicularToEdgeContour;

			return cut;
		}

		private IIdeaObject CreateCutByFitting(TeklaModelObject member, Fitting fitting)
		{
			var cut = context.GetIdeaObject<Cut>(fitting.Identifier.GUID.ToString());
			cut.ConnectedMember1 = context.GetIdeaObject<IIdeaMember1D>(member);
			// The fitting plane's origin and two axes define the work plane the member is cut by.
			cut.ConnectedMember2 = context.GetIdeaObject<IIdeaWorkPlane>(new WorkPlane(fitting.Plane.Origin, fitting.Plane.AxisX, fitting.Plane.AxisY));
			return cut;
		}

		private IIdeaObject CreateCutByCutPlane(TeklaModelObject member, CutPlane cutPlane)
		{
			var cut = context.GetIdeaObject<Cut>(cutPlane.Identifier.GUID.ToString());
			cut.ConnectedMember1 = context.GetIdeaObject<IIdeaMember1D>(member);
			// Same as for fittings, with the cut plane's origin and axes.
			cut.ConnectedMember2 = context.GetIdeaObject<IIdeaWorkPlane>(new WorkPlane(cutPlane.Plane.Origin, cutPlane.Plane.AxisX, cutPlane.Plane.AxisY));
			return cut;
		}
	}
}
