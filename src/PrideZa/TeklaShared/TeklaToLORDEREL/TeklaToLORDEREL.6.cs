/*
 * Converts each beam of a connection descriptor into the LORDEREL open model. For every
 * SegmentData it builds a Member1D, an Element1D, a one-segment PolyLine3D and a LineSegment3D
 * that all share one Id. The segment runs between the first and last centre-line points and
 * carries the member's local axes. Tee and angle sections get extra eccentricities or flags. A
 * BeamData record is appended to the last ConnectionData of the model. Rebars found on the beam
 * are tied to the member and numbered by a counter that runs across all beams of one call.
 */
using App.Singletons;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Model;
using PrideZa.LinkTools;
using PrideZa.TeklaShared.Descriptors;
using PrideZa.TeklaShared.Tools;
using System;
using System.Collections;
using System.Collections.Generic;
using Tekla.Structures.Geometry3d;

using TSM = Tekla.Structures.Model;

namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
	public partial class TeklaToLORDEREL
	{
		/// <summary>
		/// Добавление балки в LORDEREL
		/// </summary>
		/// <param name="openModel">Модель LORDEREL в которую необходимо добавить балку</param>
		/// <param name="connection">Соединение, к которому необходимо добавить балку</param>
		/// <param name="conDescriptor">Дескриптор соединения</param>
		public void AddBeams(OpenModel openModel, ConnectionPoint connection, ConnectionDescriptor conDescriptor)
		{
			// Runs before the loop takes any Id from ConversionMemberIdTable.
			InitConversionTables();

			// инициализируем переменную которая будет считать количество армирований
			var rebarIteration = 0;

			// получаем все объекты Tekla соединения
			foreach (SegmentData member in conDescriptor.BeamsList)
			{
				TSM.Beam beamTS = member.Element;

				// пишем в лог что начали обработку элемента
				LogDescriptor.Log(Constants.ExportingBeamMessage, beamTS.Profile.ProfileString, beamTS.Material.MaterialString);

				// получаем из Tekla профайл
				CrossSection material = GetCrossSection(openModel, beamTS);

				// создаем объект элемента
				var elementTS = new Member1D()
				{
					Id = ConversionMemberIdTable.Add(beamTS.Identifier.ID.ToString())
				};

				// With member Id 7 this gives "Member_7", which is then prefixed to form the
				// element name.
				string sectionName = "Member_" + elementTS.Id.ToString();

				// The polyline, segment and element reuse the member Id, so one Tekla beam maps to
				// one Id across all these model lists.
				var polyLine = new PolyLine3D()
				{
					Id = elementTS.Id
				};
				var lineSegment = new LineSegment3D()
				{
					Id = elementTS.Id
				};

				var elementLorderel = new Element1D()
				{
					Id = elementTS.Id,
					Name = Constants.ElementNamePrefix + sectionName,
					Segment = new ReferenceElement(lineSegment)
				};

				openModel.PolyLine3D.Add(polyLine);
				openModel.LineSegment3D.Add(lineSegment);

				// начальная и конечная точки осевой линии балки
				ArrayList polyPoints = beamTS.GetCenterLine(false);
				// Only the end points of the centre line are used, and any intermediate points are
				// dropped. An empty list makes the index throw.
				Point teklaPoint1 = polyPoints[0] as Point;
				Point teklaPoint2 = polyPoints[polyPoints.Count - 1] as Point;
				Point3D beamPoint0 = TeklaPointToLorderel(teklaPoint1, openModel);
				Point3D beamPoint1 = TeklaPointToLorderel(teklaPoint2, openModel);
				// координаты линии
				lineSegment.StartPoint = new ReferenceElement(beamPoint0);
				lineSegment.EndPoint = new ReferenceElement(beamPoint1);

				CrossSectionParameter parameterCss = material as CrossSectionParameter;
				if (parameterCss != null)
				{
					// For rolled tees the member's local system is turned by pi about its X axis.
					// This happens before the axes are copied into the segment's coordinate system
					// below, so the flipped axes are the ones exported.
					if (parameterCss.CrossSectionType == CrossSectionType.RolledT)
					{
						member.LocalCoordinateSystem.Rotate(Math.PI, member.LocalCoordinateSystem.AxisX);

						var parameterHeight = parameterCss.Parameters.Find(p => p.Name == Constants.Height) as ParameterDouble;

						// Tekla offsets are in millimetres, so they are scaled by 0.001 and
						// negated, and the plane offset is also halved. For example, DepthOffset
						// 50 gives Z -0.05 and PlaneOffset 20 gives Y -0.01 at both ends.
						elementLorderel.EccentricityBeginZ = -(beamTS.Position.DepthOffset * 0.001);
						elementLorderel.EccentricityEndZ = -(beamTS.Position.DepthOffset * 0.001);
						elementLorderel.EccentricityBeginY = -(beamTS.Position.PlaneOffset * 0.001) / 2;
						elementLorderel.EccentricityEndY = -(beamTS.Position.PlaneOffset * 0.001) / 2;

						// This applies only for a non-zero depth offset and a found Height
						// parameter. With Height 0.2, the Z of -0.05 above becomes -0.05 - 0.1 =
						// -0.15.
						if ((beamTS.Position.DepthOffset > 0d || beamTS.Position.DepthOffset < 0d) && parameterHeight != null)
						{
							elementLorderel.EccentricityBeginZ = elementLorderel.EccentricityBeginZ - parameterHeight.Value / 2;
							elementLorderel.EccentricityEndZ = elementLorderel.EccentricityEndZ - parameterHeight.Value / 2;
						}
					}
				}

				// локальная система координат линии
				lineSegment.LocalCoordinateSystem = new CoordSystemByVector()
				{
					VecX = new Vector3D()
					{
						X = member.LocalCoordinateSystem.AxisX.DirectionX,
						Y = member.LocalCoordinateSystem.AxisX.DirectionY,
						Z = member.LocalCoordinateSystem.AxisX.DirectionZ
					},
					VecY = new Vector3D()
					{
						X = member.LocalCoordinateSystem.AxisY.DirectionX,
						Y = member.LocalCoordinateSystem.AxisY.DirectionY,
						Z = member.LocalCoordinateSystem.AxisY.DirectionZ
					},
					VecZ = new Vector3D()
					{
						X = member.LocalCoordinateSystem.AxisZ.DirectionX,
						Y = member.LocalCoordinateSystem.AxisZ.DirectionY,
						Z = member.LocalCoordinateSystem.AxisZ.DirectionZ
					}
				};

				polyLine.Segments.Add(new ReferenceElement(lineSegment));

				// добавляем всю информацию в модель балки
				elementLorderel.RotationRx = member.Rotation;
				// The same cross-section is set at both ends, so the element has no taper.
				elementLorderel.CrossSectionBegin = new ReferenceElement(material);
				elementLorderel.CrossSectionEnd = new ReferenceElement(material);
				openModel.Element1D.Add(elementLorderel);

				elementTS.Elements1D.Add(new ReferenceElement(elementLorderel));
				openModel.Member1D.Add(elementTS);

				// Without a connection, the member is still added to the model but is not listed
				// as connected.
				if (connection != null)
				{
					ConnectedMember connectedMember = new ConnectedMember()
					{
						Id = elementTS.Id,
						MemberId = new ReferenceElement(elementTS),
						IsContinuous = member.IsContinuous
					};
					connection.ConnectedMembers.Add(connectedMember);
				}

				// Only rolled angle sections are flagged as mirrored in Y.
				bool mirrorY = false;
				CrossSectionParameter parameterAngle = material as CrossSectionParameter;
				if (parameterAngle != null)
				{
					if (parameterAngle.CrossSectionType == CrossSectionType.RolledAngle)
					{
						mirrorY = true;
					}
				}

				BeamData beamData = new BeamData()
				{
					Id = elementTS.Id,
					OriginalModelId = beamTS.Identifier.ID.ToString(),
					IsAdded = false,
					MirrorY = mirrorY,
					RefLineInCenterOfGravity = false,
					IsBearingMember = true
				};

				CrossSectionParameter parameterTee = material as CrossSectionParameter;
				if (parameterTee != null)
				{
					if (parameterTee.CrossSectionType == CrossSectionType.RolledT)
					{
						// This matches the depth-offset case above, but it does not depend on the
						// Height parameter being present.
						if (beamTS.Position.DepthOffset > 0d || beamTS.Position.DepthOffset < 0d)
						{
							beamData.RefLineInCenterOfGravity = true;
						}
					}
				}

				if (connection != null)
				{
					// A ConnectionData is created only when a connection is given and the list is
					// empty. With no connection and an empty list, the BeamData is not stored
					// below.
					if (openModel.Connections.Count == 0)
					{
						openModel.Connections.Add(new ConnectionData());
					}
				}

				if (conDescriptor.CuttingObjects != null)
				{
					// Cut planes are added to beamData before it is stored.
					AddBeamCutPlanes(beamData, member, conDescriptor);
				}

				if (openModel.Connections.Count > 0)
				{
					// Beams always go to the last ConnectionData, and its list is created on first
					// use.
					List<BeamData> beams = openModel.Connections[openModel.Connections.Count - 1].Beams;
					if (beams == null)
					{
						beams = new List<BeamData>();
						openModel.Connections[openModel.Connections.Count - 1].Beams = beams;
					}
					beams.Add(beamData);
				}

				// получаем список арматуры прикрепленный к балке
				List<RebarGeneral> rebars = GetRebars(openModel, beamTS);

				// перебираем список арматуры
				for (int j = 0; j < rebars.Count; j++)
				{
					// задаем члена которому должен принадлежать текущий стержень арматуры
					rebars[j].Member = new ReferenceElement(elementTS);
					rebars[j].ReferenceMember = new ReferenceElement(elementTS);
					// The counter is not reset per beam. If the first beam has two bars, they get
					// shape Ids 1 and 2, and the next beam's first bar gets 3.
					rebarIteration++;

					// получаем форму стержня арматуры
					RebarShape rebarShape = rebars[j].RebarShape.Element as RebarShape;

					// устанавливаем его принадлежность к текущему армированию
					rebarShape.Id = rebarIteration;

					// добавляем в модель стержень арматуры
					openModel.RebarShape.Add(rebarShape);

					// добавляем свойства стержня в модель арматурных стержней
					openModel.RebarGeneral.Add(rebars[j]);
				}
			}
		}
	}
}
