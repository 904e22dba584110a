/*
 * For each beam segment of a Tekla connection, builds a cross-section, a Member1D, an Element1D, a
 * PolyLine3D and a LineSegment3D in the open model, then records a BeamData. The segment's beam
 * supplies profile, material, points and a center line. The segment supplies a coordinate matrix
 * and values that are written onto the element and the BeamData. Each BeamData is appended to the
 * list of the last entry in a model collection; an entry is created first if that collection is
 * empty.
 */
using System.Collections;
using System.Collections.Generic;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Model;
using PrideZa.TeklaShared.Descriptors;
using Singletons;
using TeklaBeam = Tekla.Structures.Model.Beam;
using TeklaPoint = Tekla.Structures.Geometry3d.Point;

namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
	public partial class TeklaToLORDEREL
	{
		private void ImportConnectionBeams(SyneLin.OpenModel.OpenModel openModel, ConnectionDescriptor connection)
		{
			// Every segment produces its own member, element, geometry objects and BeamData;
			// nothing is shared between iterations except the open model.
			foreach (BeamSegment segment in SingletonSlot100.Invoke(connection))
			{
				TeklaBeam beam = InstanceHolder75.Invoke(segment);
				string profileName = BeaconFoxtrot.Invoke(SentinelHolder063.Invoke(beam));
				string materialName = MemberNameWrapper.Invoke(InstanceHolder0922.Invoke(beam));
				SentinelHolder008.Call(ResourceStrings.Get(5992), profileName, materialName);

				CrossSection crossSection = SingletonHolder0823.Call(this, openModel, beam);
				Member1D member = SingletonHolder058.Call();
				SignalBravo.Invoke(member, Sentinel17.Invoke(SharedSingletonHolder145.Invoke(beam)));
				string nameFormat = ResourceStrings.Get(6007);
				int memberId = JasperEmitter.Invoke(member);
				string memberName = Sentinel3.Call(nameFormat, InstanceHolder028.Call(ref memberId));

				PolyLine3D polyLine = SingletonHolder0093.Call();
				// The polyline, line segment, element and BeamData all take the same value read
				// from the member, so they stay tied to it.
				SignalBravo.Invoke(polyLine, JasperEmitter.Invoke(member));
				LineSegment3D lineSegment = SingletonHolder0332.Call();
				SignalBravo.Invoke(lineSegment, JasperEmitter.Invoke(member));

				Element1D element = BeaconEcho.Call();
				SignalBravo.Invoke(element, JasperEmitter.Invoke(member));
				GarnetHarbor.Invoke(element, Sentinel3.Call(ResourceStrings.Get(6022), memberName));
				RelayCharlie.Invoke(element, SingletonHolder0303.Call(lineSegment));

				InstanceHolder19.Invoke(SingletonHolder34.Invoke(openModel), polyLine);
				Sentinel38.Invoke(InstanceHolder120.Invoke(openModel), lineSegment);

				TeklaPoint startPoint = InstanceHolder1004.Invoke(beam);
				TeklaPoint endPoint = InstanceHolder1332.Invoke(beam);
				SingletonHolder1183.Invoke(segment, 0.001 * SingletonHolder38.Call(SingletonHolder1154.Call(Sentinel109.Call(endPoint, startPoint))));
				ArrayList centerLine = SingletonSlot027.Invoke(beam, true);
				startPoint = SentinelAlpha.Invoke(centerLine, 0) as TeklaPoint;
				endPoint = SentinelAlpha.Invoke(centerLine, InstanceHolder0673.Invoke(centerLine) - 1) as TeklaPoint;

				// Eccentricity applies only when the segment's value exceeds the scaled
				// center-line measure and the beam's string matches resource 6025. Example: 2.5
				// against 2.3 gives an eccentricity of 0.2 and a half value of 0.1.
				if (InstanceHolder582.Invoke(segment) > 0.001 * SingletonHolder38.Call(SingletonHolder1154.Call(Sentinel109.Call(endPoint, startPoint))) &&
				    StringEqualityChecker.Call(SentinelHolder130.Invoke(beam), ResourceStrings.Get(6025)))
				{
					SingletonHolder1183.Invoke(segment, InstanceHolder582.Invoke(segment));
					double eccentricity = InstanceHolder582.Invoke(segment) - 0.001 * SingletonHolder38.Call(SingletonHolder1154.Call(Sentinel109.Call(endPoint, startPoint)));
					Sentinel42.Invoke(element, eccentricity);
					InstanceHolder090.Invoke(element, eccentricity / 2d);
				}
				else
				{
					SingletonHolder1183.Invoke(segment, 0.001 * SingletonHolder38.Call(SingletonHolder1154.Call(Sentinel109.Call(endPoint, startPoint))));
				}

				Point3D beginNode = KestrelDispatch.Call(this, startPoint, openModel);
				Point3D endNode = KestrelDispatch.Call(this, endPoint, openModel);
				EmberHarbor.Invoke(lineSegment, SingletonHolder0303.Call(beginNode));
				DeltaAnchor.Invoke(lineSegment, SingletonHolder0303.Call(endNode));

				CI.Geometry3D.Matrix44 coordinates = BeamFromObjectGetter.Invoke(segment);
				CoordSystemByVector coordSystem = SentinelWhiskey.Call();

				// Each axis is filled in three component steps, and the matrix vector is fetched
				// again before every step because it is passed by ref and may be changed by the
				// call.
				Vector3D axisX = VectorFactory.Call();
				CI.Geometry3D.Vector3D axis = SentinelHolder086.Invoke(coordinates);
				SingletonHolder1034.Invoke(axisX, SingletonHolder0923.Call(ref axis));
				axis = SentinelHolder086.Invoke(coordinates);
				SingletonHolder1222.Invoke(axisX, InstanceHolder098.Call(ref axis));
				axis = SentinelHolder086.Invoke(coordinates);
				SentinelHolder144.Invoke(axisX, BirchAnchor.Call(ref axis));
				SingletonHolder54.Invoke(coordSystem, axisX);

				Vector3D axisY = VectorFactory.Call();
				axis = InstanceHolder1122.Invoke(coordinates);
				SingletonHolder1034.Invoke(axisY, SingletonHolder0923.Call(ref axis));
				axis = InstanceHolder1122.Invoke(coordinates);
				SingletonHolder1222.Invoke(axisY, InstanceHolder098.Call(ref axis));
				axis = InstanceHolder1122.Invoke(coordinates);
				SentinelHolder144.Invoke(axisY, BirchAnchor.Call(ref axis));
				InstanceHolder0502.Invoke(coordSystem, axisY);

				Vector3D axisZ = VectorFactory.Call();
				axis = Sentinel61.Invoke(coordinates);
				SingletonHolder1034.Invoke(axisZ, SingletonHolder0923.Call(ref axis));
				axis = Sentinel61.Invoke(coordinates);
				SingletonHolder1222.Invoke(axisZ, InstanceHolder098.Call(ref axis));
				axis = Sentinel61.Invoke(coordinates);
				SentinelHolder144.Invoke(axisZ, BirchAnchor.Call(ref axis));
				SentinelHolder146.Invoke(coordSystem, axisZ);
				// The coordinate system is attached only after all three axes have been set.
				InstanceHolder352.Invoke(lineSegment, coordSystem);

				// Copy line to polyLine
				InstanceHolder0193.Invoke(InstanceHolder1343.Invoke(polyLine), SingletonHolder0303.Call(lineSegment));

				BeaconNovember.Invoke(element, Sentinel115.Invoke(segment));
				ElementSectionSetter.Invoke(element, SingletonHolder0303.Call(crossSection));
				Sentinel5.Invoke(element, SingletonHolder0303.Call(crossSection));

				TokenCharlie.Invoke(Sentinel139.Invoke(openModel), element);
				InstanceHolder0193.Invoke(SingletonSlot022.Invoke(member), SingletonHolder0303.Call(element));
				KestrelFeed.Invoke(SingletonHolder0413.Invoke(openModel), member);

				bool isMirrored = false;
				CrossSectionParameter parameter = crossSection as CrossSectionParameter;
				// isMirrored becomes true only for a parametric cross-section of type RolledAngle;
				// any other section, including one that is not a CrossSectionParameter, keeps it
				// false.
				if (parameter != null && SharedHolder127.Invoke(parameter) == CrossSectionType.RolledAngle)
				{
					isMirrored = true;
				}

				// Define the OM BeamData object based on the design member
				BeamData beamData = SingletonSlot098.Call();
				SignalBravo.Invoke(beamData, JasperEmitter.Invoke(member));
				memberId = Sentinel17.Invoke(SharedSingletonHolder145.Invoke(beam));
				InstanceHolder1153.Invoke(beamData, InstanceHolder028.Call(ref memberId));
				BirchFeed.Invoke(beamData, true);
				BeamMemberSetter.Invoke(beamData, SingletonHolder0303.Call(member));
				SingletonSlot030.Invoke(beamData, false);
				Sentinel32.Invoke(beamData, true);
				SingletonHolder035.Invoke(beamData, SingletonHolder0563.Invoke(segment));
				BeamBoolSetter.Invoke(beamData, isMirrored);
				SingletonHolder0663.Invoke(beamData, InstanceHolder582.Invoke(segment));

				// The empty case gets a default entry, so the index count - 1 used below is never
				// -1.
				if (BeamCountReader.Invoke(SingletonHolder57.Invoke(openModel)) == 0)
				{
					SingletonHolder1182.Invoke(SingletonHolder57.Invoke(openModel), DefaultHolder053.Call());
				}

				// Cut planes are added while beamData is fully configured but not yet stored.
				AddCutPlanesFromBeam(beamData, segment, connection);

				List<BeamData> beams = EmberIndex.Invoke(InstanceHolder104.Invoke(SingletonHolder57.Invoke(openModel), BeamCountReader.Invoke(SingletonHolder57.Invoke(openModel)) - 1));
				// The last entry may hold no list yet, so one is created and attached before
				// beamData is appended.
				if (beams == null)
				{
					InstanceHolder045.Invoke(InstanceHolder104.Invoke(SingletonHolder57.Invoke(openModel), BeamCountReader.Invoke(SingletonHolder57.Invoke(openModel)) - 1), beams = SingletonHolder1035.Call());
				}

				SingletonSlot074.Invoke(beams, beamData);
			}
		}
	}
}
