/*
 * Builds the member part of a structural report by writing headers, tables, HTML and exported
 * images into an IReportBuilder. Create fixes the order of the sections and checks for
 * cancellation only twice between them. Each section re-reads the substructure selected by
 * SubStructureId from the model's container and walks its design members and connected members.
 * The material type and the project's fire-design data decide which optional sections appear.
 * Images are written as randomly named files under outputDirectory and added to the report by
 * path, and the connection section is appended last.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text;
using System.Threading;
using CI;
using CI.ApplicationSettings;
using CI.ApplicationSettings.FireDesign;
using CI.Common.CheckMember;
using CI.Common.UnitConverters;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.ProjectData;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.Setup.Concrete.Ec2;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Loading.Types;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.FireExposure;
using GALVENO.UI.Common.Controls;
using ConModeler.Report.HtmlReport;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.Structure;
using SyneLin.WsLibCssService;
using PrideZa.Diagnostics;
using PrideZa.ReportTools;
using PrideZa.ReportTools.ReportBuilder;
using PrideZa.ReportTools.ReportModel;
using PrideZa.SMember.Services;
using PrideZa.Structure.Presentation;
using PrideZa.Structure.Presentation.ResultsData;
using Resources = PrideZa.SMember.Resources;
using StructureMemberType = GALVENO.StructModel.Structure.MemberType;

namespace PrideZa.SMember
{
	/// <summary>
	/// Report section for one substructure. The culture goes to the base class and comes back
	/// through Culture, which the restraint table uses for resource lookups.
	/// </summary>
	internal class ServerDesigner : ReportSection
	{
		/// <summary>
		/// Bit tested against IPlate.Flags. Plates with this bit set are dropped before a
		/// restraint's plate index is applied, so indices count only the plates that remain.
		/// </summary>
		private const int HiddenPlateFlag = 2048;

		/// <summary>
		/// Not used here except to pass unchanged to the ConnectionReportSection created at the end
		/// of Create.
		/// </summary>
		private readonly IPlateResultDataBuilder plateResultDataBuilder;

		public ServerDesigner(CultureInfo culture, IPlateResultDataBuilder plateResultDataBuilder) : base(culture)
		{
			this.plateResultDataBuilder = plateResultDataBuilder;
		}

		/// <summary>
		/// Shared by all instances. Only the missing-support case in ToSupportTypeString writes to
		/// it.
		/// </summary>
		private static readonly IIdeaLogger logger = IdeaDiagnostics.GetLogger("smember.report", LoggerCreationOptions.Default);

		/// <summary>
		/// The token is checked after the model overview and again before loads, then handed to the
		/// connection section. A cancellation raised during members, cross-sections or fire
		/// exposures surfaces only at the next check, after those sections have been written.
		/// </summary>
		public override void Create(IPresentationData source, string outputDirectory, IReportBuilder builder, CancellationToken token)
		{
			// Utility-function pages come first, ahead of the level-1 model overview chapter.
			AddUtilityFunctionPages(builder, Resources.SMemberModel.UtilityFunction);

			AddModelOverview(source, outputDirectory, builder);

			token.ThrowIfCancellationRequested();

			// These sections share no state and each fetches the substructure on its own, but
			// their call order is the order of chapters in the output.
			AddMembers(source, builder);
			AddConcreteMemberData(source, builder);
			AddLateralTorsionalRestraints(source, builder);
			AddCrossSections(source, outputDirectory, builder);
			AddConcreteFireExposures(source, outputDirectory, builder);

			token.ThrowIfCancellationRequested();

			AddLoads(source, outputDirectory, builder);
			AddSteelFireSettings(source, outputDirectory, builder);

			// Built here so the connection chapters share this section's culture and builder and
			// follow the loads and fire settings.
			new ConnectionReportSection(Culture, plateResultDataBuilder).Create(source, outputDirectory, builder, token);
		}

		/// <summary>
		/// Produces six "state, direction" pairs separated by semicolons, in the order ux, uy, uz,
		/// rx, ry, rz. A direction equal to Free gets the Free text, and every other value, rigid
		/// or flexible, gets the Fixed text. For example, a support free only in Z yields Fixed,
		/// Fixed, Free, Fixed, Fixed, Fixed in that order. A null support logs an error and returns
		/// only the bare Fixed text.
		/// </summary>
		private static string ToSupportTypeString(ISupportGeneral? support)
		{
			if (support == null)
			{
				logger.LogError("Support is null", null);
				return Resources.SMemberModel.Fixed;
			}
			string uxString = support.SupportTypeX == SupportTypeInDirrection.Free ? Resources.SMemberModel.Free : Resources.SMemberModel.Fixed;
			string uyString = support.SupportTypeY == SupportTypeInDirrection.Free ? Resources.SMemberModel.Free : Resources.SMemberModel.Fixed;
			string uzString = support.SupportTypeZ == SupportTypeInDirrection.Free ? Resources.SMemberModel.Free : Resources.SMemberModel.Fixed;
			string rxString = support.Rx == SupportTypeInDirrection.Free ? Resources.SMemberModel.Free : Resources.SMemberModel.Fixed;
			string ryString = support.SupportTypeRY == SupportTypeInDirrection.Free ? Resources.SMemberModel.Free : Resources.SMemberModel.Fixed;
			string rzString = support.SupportTypeRZ == SupportTypeInDirrection.Free ? Resources.SMemberModel.Free : Resources.SMemberModel.Fixed;

			return $"{uxString}, {Resources.SMemberModel.LowerUx}; {uyString}, {Resources.SMemberModel.LowerUy}; {uzString}, {Resources.SMemberModel.LowerUz}; {rxString}, {Resources.SMemberModel.LowerRx}; {ryString}, {Resources.SMemberModel.LowerRy}; {rzString}, {Resources.SMemberModel.LowerRz}";
		}

		/// <summary>
		/// Returns, in member and segment order, every support node whose Node is the same object
		/// as a segment start or end point. Both sides are interface-typed, so == here compares
		/// references. Results are not deduplicated: a point object that ends one segment and
		/// starts the next is looked up twice. Any such repeats count toward the supportNodes.Count
		/// branches in AddMemberInfo.
		/// </summary>
		private static IList<IPointSupportNode> GetIntersectedNodes(IList<IMember1D> members, IEnumerable<IPointSupportNode> allPointNodes)
		{
			List<IPointSupportNode> capturedNodes = new List<IPointSupportNode>();

			foreach (var mem in members)
			{
				var captureNodes = mem.Geometry.Segments.SelectMany(s => new IPoint3D[] { s.StartPoint, s.EndPoint });

				foreach (var pnt in captureNodes)
				{
					// Only the first node at a point is taken, so a second support node on the
					// same point is never returned.
					var resultNode = allPointNodes.FirstOrDefault(n => n.Node == pnt);

					if (resultNode != null)
					{
						capturedNodes.Add(resultNode);
					}
				}
			}

			return capturedNodes;
		}

		/// <summary>
		/// Gathers the cross-sections of all non-rigid design and connected members, including both
		/// element ends and, for tapered members, both ends of every span.
		/// </summary>
		private static IReadOnlyCollection<GALVENO.StructModel.Libraries.CrossSection.ICrossSection> GetCrossSections(IPresentationData presentation)
		{
			// The TryGetValue result is not checked, so the lookup is assumed to succeed for the
			// presentation's SubStructureId.
			presentation.Model.GetContainer<ISubStructure>().TryGetValue(presentation.SubStructureId, out ISubStructure structure);

			// Ordering and equality both come from Id. A second section with an Id already present
			// is rejected by Add, so the result holds one entry per Id in ascending order.
			SortedSet<GALVENO.StructModel.Libraries.CrossSection.ICrossSection> sortedCrossSections = new SortedSet<GALVENO.StructModel.Libraries.CrossSection.ICrossSection>(new CrossSectionIdComparer());

			var designMembers = structure.Geometry.DesignMembers.Concat(structure.Geometry.ConnectedMembers);

			foreach (var designMember in designMembers)
			{
				// Rigid members are skipped, so their sections get no image in AddCrossSections.
				if (designMember.IsRigid)
				{
					continue;
				}

				foreach (IModelItem item in designMember.DesignMember.Members)
				{
					// The direct cast throws InvalidCastException for any member item that is not
					// an IMember1D.
					IMember1D member1D = (IMember1D)item;

					foreach (IElement1D element in member1D?.Elements)
					{
						sortedCrossSections.Add(element.CrossSectionBegin);
						sortedCrossSections.Add(element.CrossSectionEnd);
					}

					// Spans can carry sections that differ from the element ends, so tapered
					// members add them as well.
					if (member1D != null && member1D.IsTapered)
					{
						foreach (ISpan span in member1D?.Tapering.Spans)
						{
							sortedCrossSections.Add(span.CrossSectionBegin);
							sortedCrossSections.Add(span.CrossSectionEnd);
						}
					}
				}
			}

			return sortedCrossSections;
		}

		/// <summary>
		/// Writes a two-column parameter/value table for one member-data entry. It is called once
		/// per distinct entry from AddConcreteMemberData.
		/// </summary>
		private void AddMemberDataTable(IReportBuilder builder, IMemberData memberData)
		{
			Table table = new Table();
			table.Columns.Add(new TableColumn { Header = GetText("Parameter", null) });
			table.Columns.Add(new TableColumn { Header = GetText("Value", Resources.SMemberModel.ResourceManager) });

			table.Rows.Add(new TableRow(new List<TableCell> { new TableCell(0) { Content = GetText("MemberData", null) }, new TableCell(1) { Content = memberData.MemberType } }));
			table.Rows.Add(new TableRow(new List<TableCell> { new TableCell(0) { Content = GetText("Member", Resources.SMemberModel.ResourceManager) }, new TableCell(1) { Content = memberData.Name } }));

			// The Eurocode 2 exposure-class interface is assumed. Each class prints as its enum
			// name, or as the localized None text when it equals ExposureClassEc2.None.
			var exposureClasses = memberData.ExposureClasses as IExpClassesEc2;

			string carbonation;
			if (exposureClasses.Carbonation != ExposureClassEc2.None)
			{
				carbonation = exposureClasses.Carbonation.ToString();
			}
			else
			{
				carbonation = Resources.SMemberModel.None;
			}
			table.Rows.Add(new TableRow(new List<TableCell> { new TableCell(0) { Content = Resources.SMemberModel.ExposureClassXC }, new TableCell(1) { Content = carbonation } }));

			table.Rows.Add(new TableRow(new List<TableCell> { new TableCell(0) { Content = Resources.SMemberModel.ExposureClassXD }, new TableCell(1) { Content = exposureClasses.Chlorides == ExposureClassEc2.None ? Resources.SMemberModel.None : exposureClasses.Chlorides.ToString() } }));
			table.Rows.Add(new TableRow(new List<TableCell> { new TableCell(0) { Content = Resources.SMemberModel.ExposureClassXS }, new TableCell(1) { Content = exposureClasses.ChloridesFromSea == ExposureClassEc2.None ? Resources.SMemberModel.None : exposureClasses.ChloridesFromSea.ToString() } }));
			table.Rows.Add(new TableRow(new List<TableCell> { new TableCell(0) { Content = Resources.SMemberModel.ExposureClassXF }, new TableCell(1) { Content = exposureClasses.FreezeThaw == ExposureClassEc2.None ? Resources.SMemberModel.None : exposureClasses.FreezeThaw.ToString() } }));
			table.Rows.Add(new TableRow(new List<TableCell> { new TableCell(0) { Content = Resources.SMemberModel.ExposureClassXA }, new TableCell(1) { Content = exposureClasses.ChemicalAttack == ExposureClassEc2.None ? Resources.SMemberModel.None : exposureClasses.ChemicalAttack.ToString() } }));

			// Only columns get structural type and second-order rows, and their data is read
			// through the Eurocode 2 column interface.
			if (memberData.MemberType == StructureMemberType.Column)
			{
				var columnData = memberData as IMemberColumnDataEc2;

				table.Rows.Add(new TableRow(new List<TableCell> { new TableCell(0) { Content = Resources.SMemberModel.StructuralTypeY }, new TableCell(1) { Content = columnData.StructuralTypeY } }));
				table.Rows.Add(new TableRow(new List<TableCell> { new TableCell(0) { Content = Resources.SMemberModel.StructuralTypeZ }, new TableCell(1) { Content = columnData.StructuralTypeZ } }));
				table.Rows.Add(new TableRow(new List<TableCell> { new TableCell(0) { Content = Resources.SMemberModel.SecondOrderEffectMethod }, new TableCell(1) { Content = columnData.SecondOrderEffectMethod } }));

				// Nominal stiffness lists the c0 coefficient source and then the calculated or
				// user value, whichever that source selects. For example, with ValueTypeC0Y set to
				// Calculated, the "Value (y)" row shows CalculatedC0Y.
				if (columnData.SecondOrderEffectMethod == SecondOrderEffectMethodEc2.NominalStiffness)
				{
					table.Rows.Add(new TableRow(new List<TableCell> { new TableCell(0) { Content = Resources.SMemberModel.CoefficientY }, new TableCell(1) { Content = columnData.ValueTypeC0Y } }));
					table.Rows.Add(new TableRow(new List<TableCell> { new TableCell(0) { Content = "Value (y)" }, new TableCell(1) { Content = columnData.ValueTypeC0Y == ValueTypec0.Calculated ? columnData.CalculatedC0Y : columnData.UserC0Y } }));
					table.Rows.Add(new TableRow(new List<TableCell> { new TableCell(0) { Content = Resources.SMemberModel.CoefficientZ }, new TableCell(1) { Content = columnData.ValueTypeC0Z } }));
					table.Rows.Add(new TableRow(new List<TableCell> { new TableCell(0) { Content = "Value (z)" }, new TableCell(1) { Content = columnData.ValueTypeC0Z == ValueTypec0.Calculated ? columnData.CalculatedC0Z : columnData.UserC0Z } }));
				}

				// Nominal curvature lists the c coefficient the same way. Any other second-order
				// method adds no coefficient rows, and the two blocks cannot both run because they
				// test different values of the same property.
				if (columnData.SecondOrderEffectMethod == SecondOrderEffectMethodEc2.NominalCurvature)
				{
					table.Rows.Add(new TableRow(new List<TableCell> { new TableCell(0) { Content = Resources.SMemberModel.CoefficientY }, new TableCell(1) { Content = columnData.ValueTypeCY } }));
					table.Rows.Add(new TableRow(new List<TableCell> { new TableCell(0) { Content = "Value (y)" }, new TableCell(1) { Content = columnData.ValueTypeCY == ValueTypec.Calculated ? columnData.CalculatedCY : columnData.UserCY } }));
					table.Rows.Add(new TableRow(new List<TableCell> { new TableCell(0) { Content = Resources.SMemberModel.CoefficientZ }, new TableCell(1) { Content = columnData.ValueTypeCZ } }));
					table.Rows.Add(new TableRow(new List<TableCell> { new TableCell(0) { Content = "Value (z)" }, new TableCell(1) { Content = columnData.ValueTypeCZ == ValueTypec.Calculated ? columnData.CalculatedCZ : columnData.UserCZ } }));
				}
			}

			builder.AddTable(table);
		}

		/// <summary>
		/// Writes one member's summary table: name, part names, section, length, rotations, end
		/// points and supports. AddMembers passes cancelHandle true with the rigid connected
		/// members for design members, and false with null for non-rigid connected members. That
		/// flag picks both the member-data row and the support layout.
		/// </summary>
		private void AddMemberInfo(
			IReportBuilder builder,
			IDesignMemberInSubStructure member,
			IPresentationData presentation,
			ISubStructureGeometry geometry,
			IEnumerable<IDesignMemberInSubStructure>? rigidMembers,
			bool cancelHandle = false)
		{
			// Values here are formatted with the current thread's culture, not the section's
			// Culture property.
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			GLConverter lenConverter = new GLConverter();
			PLConverter conv = new PLConverter();
			// Converting 1 with the "unit" parameter yields the unit text, which is appended after
			// each converted value below.
			string lengthUnit = lenConverter.Convert(1d, typeof(string), "unit", culture).ToString();
			string convUnit = conv.Convert(1d, typeof(string), "unit", culture).ToString();

			// Rotations come only from the first element of the first IMember1D. First() and [0]
			// throw if the design member has no IMember1D or that member has no elements.
			IElement1D firstElement = member.DesignMember.Members.OfType<IMember1D>().First().Elements[0];
			double rotationY = firstElement.RotationY;
			double rotationZ = firstElement.RotationZ;
			IMemberData memberData = member.MemberData;
			IMember1D[] members1D = member.DesignMember.Members.OfType<IMember1D>().ToArray();
			IElement1D startElement = members1D[0].Elements[0];
			// Start and end points span the whole chain: the start of the first element of the
			// first member and the end of the last element of the last member.
			IElement1D endElement = members1D[members1D.Length - 1].Elements.Last();
			IPoint3D startPoint = startElement.Segment.StartPoint;
			IPoint3D endPoint = endElement.Segment.EndPoint;
			GALVENO.StructModel.Libraries.CrossSection.ICrossSection crossSection = startElement.CrossSectionBegin;
			// Length is the sum of all IMember1D geometry lengths. For example, parts of 3.0 and
			// 4.5 give 7.5, which is then shown through the length converter.
			double totalLength = member.DesignMember.Members.OfType<IMember1D>().Sum(m => m.Geometry.GetLength());

			Table table = new Table();
			table.Columns.Add(new TableColumn { Header = GetText("Parameter", null) });
			table.Columns.Add(new TableColumn { Header = GetText("Value", Resources.SMemberModel.ResourceManager) });

			table.Rows.Add(new TableRow(new List<TableCell> { new TableCell(0) { Content = GetText("Member", Resources.SMemberModel.ResourceManager) }, new TableCell(1) { Content = member.DesignMember.Name } }));

			string memberNames = string.Join(", ", member.DesignMember.Members.Select(item => item.Name));
			table.Rows.Add(new TableRow(new List<TableCell> { new TableCell(0) { Content = GetText("Members", null) }, new TableCell(1) { Content = memberNames } }));

			table.Rows.Add(new TableRow(new List<TableCell> { new TableCell(0) { Content = GetText("CrossSection", Resources.SMemberModel.ResourceManager) }, new TableCell(1) { Content = crossSection.Name } }));

			string lengthText = lenConverter.Convert(totalLength, typeof(string), null, culture).ToString();
			table.Rows.Add(new TableRow(new List<TableCell> { new TableCell(0) { Content = GetText("Length", Resources.SMemberModel.ResourceManager) }, new TableCell(1) { Content = string.Concat(lengthText, " ", lengthUnit) } }));

			string rotationYText = conv.Convert(rotationY, typeof(string), null, culture).ToString();
			table.Rows.Add(new TableRow(new List<TableCell> { new TableCell(0) { Content = "αy" }, new TableCell(1) { Content = string.Concat(rotationYText, " ", convUnit) } }));

			string rotationZText = conv.Convert(rotationZ, typeof(string), null, culture).ToString();
			table.Rows.Add(new TableRow(new List<TableCell> { new TableCell(0) { Content = "αz" }, new TableCell(1) { Content = string.Concat(rotationZText, " ", convUnit) } }));

			string startX = lenConverter.Convert(startPoint.X, typeof(string), null, culture).ToString();
			string startY = lenConverter.Convert(startPoint.Y, typeof(string), null, culture).ToString();
			string startZ = lenConverter.Convert(startPoint.Z, typeof(string), null, culture).ToString();
			table.Rows.Add(new TableRow(new List<TableCell> { new TableCell(0) { Content = GetText("StartPoint", Resources.SMemberModel.ResourceManager) }, new TableCell(1) { Content = string.Concat(new[] { "[", startX, "; ", startY, "; ", startZ, "] ", lengthUnit }) } }));

			string endX = lenConverter.Convert(endPoint.X, typeof(string), null, culture).ToString();
			string endY = lenConverter.Convert(endPoint.Y, typeof(string), null, culture).ToString();
			string endZ = lenConverter.Convert(endPoint.Z, typeof(string), null, culture).ToString();
			table.Rows.Add(new TableRow(new List<TableCell> { new TableCell(0) { Content = GetText("EndPoint", Resources.SMemberModel.ResourceManager) }, new TableCell(1) { Content = string.Concat(new[] { "[", endX, "; ", endY, "; ", endZ, "] ", lengthUnit }) } }));

			// The member-data row is added only for design members of concrete models. A null
			// memberData or a null Name prints as an empty string.
			if (cancelHandle)
			{
				if (presentation.MaterialType == MaterialType.Concrete)
				{
					string memberDataName;
					if (memberData == null)
					{
						memberDataName = "";
					}
					else
					{
						memberDataName = memberData.Name ?? "";
					}
					table.Rows.Add(new TableRow(new List<TableCell> { new TableCell(0) { Content = GetText("MemberData", null) }, new TableCell(1) { Content = memberDataName } }));
				}
			}

			IList<IPointSupportNode> supportNodes = GetIntersectedNodes(members1D, geometry.PointSupports);
			string supportLabel = Resources.SMemberModel.Support;

			// This branch runs for design members when rigid connected members exist. It reports
			// supports only at ends whose connection-point centre coincides with one of the rigid
			// members' points, and otherwise adds no support rows.
			if ((rigidMembers != null && rigidMembers.Any()) && cancelHandle)
			{
				// These are the centres of all rigid members' connection points, as produced by
				// Collect. Equality in the Contains checks below uses the points' default
				// equality.
				IEnumerable<IPoint3D> rigidMembersConnPoints = rigidMembers.Select(m => m.ConnectionPoints).Collect(points => points.Select(p => p.Center));

				bool startConnected = rigidMembersConnPoints.Contains(member.ConnectionPoints?.First().Center);
				bool endConnected = rigidMembersConnPoints.Contains(member.ConnectionPoints?.Last().Center);

				if (startConnected)
				{
					// The node is matched against the first collected rigid point, not the
					// member's own start point, and the end case below uses the last collected
					// point. If no node matches, ToSupportTypeString receives null, logs an error
					// and shows the Fixed text.
					IPointSupportNode startSupport = supportNodes.FirstOrDefault(node => node.Node == rigidMembersConnPoints.FirstOrDefault());
					table.Rows.Add(new TableRow(new[]
					{
						new TableCell(0) { Content = string.Concat(supportLabel, " ", GetText("Start", Resources.ConnectionMenu.ResourceManager)) },
						new TableCell(1) { Content = ToSupportTypeString(startSupport as ISupportGeneral) }
					}));
				}

				if (endConnected)
				{
					IPointSupportNode endSupport = supportNodes.FirstOrDefault(node => node.Node == rigidMembersConnPoints.LastOrDefault());
					table.Rows.Add(new TableRow(new[]
					{
						new TableCell(0) { Content = string.Concat(supportLabel, " ", GetText("End", Resources.ConnectionMenu.ResourceManager)) },
						new TableCell(1) { Content = ToSupportTypeString(endSupport as ISupportGeneral) }
					}));
				}
			}
			else if (!cancelHandle || presentation.MaterialType == MaterialType.Concrete)
			{
				// Connected members always reach here, but design members reach here only in
				// concrete models without rigid connections. One node gives a single unlabelled
				// Support row, and two nodes are labelled Start and End in list order. Any other
				// count, including zero, falls to the per-node loop, which adds nothing for zero.
				if (supportNodes.Count == 1)
				{
					table.Rows.Add(new TableRow(new[]
					{
						new TableCell(0) { Content = supportLabel },
						new TableCell(1) { Content = ToSupportTypeString(supportNodes[0] as ISupportGeneral) }
					}));
				}
				else if (supportNodes.Count == 2)
				{
					table.Rows.Add(new TableRow(new[]
					{
						new TableCell(0) { Content = string.Concat(supportLabel, " ", GetText("Start", Resources.ConnectionMenu.ResourceManager)) },
						new TableCell(1) { Content = ToSupportTypeString(supportNodes[0] as ISupportGeneral) }
					}));
					table.Rows.Add(new TableRow(new[]
					{
						new TableCell(0) { Content = string.Concat(supportLabel, " ", GetText("End", Resources.ConnectionMenu.ResourceManager)) },
						new TableCell(1) { Content = ToSupportTypeString(supportNodes[1] as ISupportGeneral) }
					}));
				}
				else
				{
					// A foreach with a declared type converts each element explicitly, so a node
					// that is not an ISupportGeneral throws InvalidCastException. The row label
					// uses the node's Id, for example "Support 7".
					foreach (ISupportGeneral support in supportNodes)
					{
						table.Rows.Add(new TableRow(new[]
						{
							new TableCell(0) { Content = string.Format("{0} {1}", supportLabel, (support as IPointSupportNode).Id) },
							new TableCell(1) { Content = ToSupportTypeString(support) }
						}));
					}
				}
			}

			builder.AddTable(table);
		}

		/// <summary>
		/// Adds a level-2 chapter with one 200×200 image per section returned by GetCrossSections,
		/// captioned with the section name and the material of its first component. First() throws
		/// for a section without components.
		/// </summary>
		private void AddCrossSections(IPresentationData presentation, string outputDirectory, IReportBuilder builder)
		{
			var crossSections = GetCrossSections(presentation);

			builder.AddChapterHeader(new ChapterHeader { Title = GetText("CrossSection", Resources.SMemberModel.ResourceManager), Level = 2 });

			foreach (var crossSection in crossSections.Distinct())
			{
				// The GUID in "N" format gives 32 hex digits with no extension, so each image file
				// is unique within outputDirectory.
				string imagePath = Path.Combine(outputDirectory, Guid.NewGuid().ToString("N"));
				CrossSectionImageExporter.Export(CrossSectionDrawing.Create(crossSection), 200d, 200d, imagePath, false);

				var image = new ImageBox
				{
					Path = imagePath,
					SizeMode = ImageBox.ImageSizeMode.Stretch,
					Caption = string.Concat(new[]
					{
						crossSection.Name,
						", ",
						GetText("Material", Resources.SMemberModel.ResourceManager),
						": ",
						crossSection.Components.First().Material.Name
					})
				};
				builder.AddImage(image);
			}
		}

		/// <summary>
		/// Only concrete models get this chapter. MemberData is collected from design members only,
		/// and Distinct uses default equality, so an entry shared by several members gets a single
		/// header and table.
		/// </summary>
		private void AddConcreteMemberData(IPresentationData presentation, IReportBuilder builder)
		{
			ISubStructure structure;
			if (presentation.MaterialType == MaterialType.Concrete)
			{
				builder.AddChapterHeader(new ChapterHeader { Title = Resources.SMemberModel.ConcreteMembers, Level = 2 });

				presentation.Model.GetContainer<ISubStructure>().TryGetValue(presentation.SubStructureId, out structure);

				List<IMemberData> memberDataList = new List<IMemberData>();
				foreach (var member in structure.Geometry.DesignMembers)
				{
					memberDataList.Add(member.MemberData);
				}

				foreach (var memberData in memberDataList.Distinct())
				{
					builder.AddHeader(3, memberData.Name);
					AddMemberDataTable(builder, memberData);
				}
			}
		}

		/// <summary>
		/// Writes the level-1 chapter with an isometric model image, followed by a page break so
		/// that the member chapters start on a new page.
		/// </summary>
		private void AddModelOverview(IPresentationData presentation, string outputDirectory, IReportBuilder builder)
		{
			// A fresh GUID makes the bookmark unique each time the overview is written.
			string bookmark = string.Concat("model_", Guid.NewGuid().ToString());
			string title = GetText("ModelOverview", Resources.SMemberModel.ResourceManager);

			builder.AddChapterHeader(new ChapterHeader { Level = 1, Title = title, Bookmark = bookmark });

			var image = new ImageBox
			{
				SizeMode = ImageBox.ImageSizeMode.Stretch,
				Path = ReportImageCreator.CreateModelImage(outputDirectory, presentation, CI.GraphicModel.ViewType.Isometric, null)
			};

			builder.AddImage(image);
			builder.AddPageBreak();
		}

		/// <summary>
		/// Maps a line load's Direction to the resource text shown in the Direction column of the
		/// line-load table. Any Border value not listed returns an empty string.
		/// </summary>
		private string GetUserDefinedRestraints(ILoadOnLine memberLoad)
		{
			switch (memberLoad.Direction)
			{
				case Border.None:
					return Resources.SMemberModel.NewUserDefinedAxisRestrain;
				case Border.Top:
					return Resources.SMemberModel.UserDefinedXAxisRestrain;
				case Border.Bottom:
					return Resources.SMemberModel.UserDefinedYAxisRestrain;
				case Border.Right:
					return Resources.SMemberModel.UserDefinedZAxisRestrain;
				case Border.Left:
					return Resources.SMemberModel.UserDefinedMxRestrain;
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Lists lateral-torsional restraints that point to a plate of a connected beam. The
		/// restraints come from every design member's LatTorRestraints. Rows are produced only when
		/// the model is an ISteelStructureModel with a SubStructure, and the chapter is omitted
		/// when no restraint resolves to a plate.
		/// </summary>
		private void AddLateralTorsionalRestraints(IPresentationData presentation, IReportBuilder builder)
		{
			IList<IDesignMemberOperations> memberOperations = presentation.DesignMembers;
			var restraints = memberOperations.SelectMany(m => m.LatTorRestraints.OfType<MemberLatTorRestraintData>());
			ISteelStructureModel? steelModel = presentation.Model as ISteelStructureModel;

			int beamId = 0, plateIndex = 0;
			if (restraints.Any())
			{
				if (steelModel?.SubStructure != null)
				{
					var rows = new List<(MemberLatTorRestraintData, IPlate, string)>();

					foreach (var restraint in restraints)
					{
						foreach (IMemberInSubstructureModel memberModel in steelModel.Geometry.MembersInSubstructure)
						{
							if (restraint.DesignMemberId == memberModel.DesignMember.Id)
							{
								foreach (IConnectedBeam beam in memberModel.Beams.Values)
								{
									// SupportedPlate is parsed into a beam Id and a plate index,
									// and its success result is not checked. The parse is repeated
									// for every beam of the matching member and gives the same
									// values each time.
									PlateReferenceParser.TryParse(restraint.SupportedPlate, out beamId, out plateIndex);
									if (beam.Id == beamId)
									{
										// Hidden plates are removed first, and then the index is
										// applied to the remaining plates. For example, with flags
										// [0, 2048, 0] and plateIndex 1, the third plate is
										// chosen. An out-of-range index yields null, so that
										// restraint is skipped.
										IPlate? plate = beam.Model.Plates.Where(p => ((int)p.Flags & HiddenPlateFlag) == 0).ToList().ElementAtOrDefault(plateIndex);
										if (plate != null)
										{
											string plateName = PlateNameProvider.GetName(plate, memberModel);
											rows.Add((restraint, plate, plateName));
										}
									}
								}
							}
						}
					}

					if (rows.Count > 0)
					{
						AddLateralTorsionalRestraintTable(rows, builder);
					}
				}
			}
		}

		/// <summary>
		/// Adds a level-2 chapter and a hand-built HTML table with plate, torsional and lateral
		/// columns, one row per resolved restraint in input order.
		/// </summary>
		private void AddLateralTorsionalRestraintTable(IList<(MemberLatTorRestraintData, IPlate, string)> rows, IReportBuilder builder)
		{
			ResourceManager res = Resources.LateralTorsional.ResourceManager;

			// Only Rigid, Free and Flexible have texts. Any other value throws
			// ArgumentOutOfRangeException and stops the report.
			string GetSupportTypeText(SupportTypeInDirrection supportType)
			{
				switch (supportType)
				{
					case SupportTypeInDirrection.Rigid:
						return res.GetString("Rigid", Culture);
					case SupportTypeInDirrection.Free:
						return res.GetString("Free", Culture);
					case SupportTypeInDirrection.Flexible:
						return res.GetString("Flexible", Culture);
					default:
						throw new ArgumentOutOfRangeException(nameof(supportType));
				}
			}

			StringBuilder html = new StringBuilder();
			string title = res.GetString("LateralTorsionalRestraints", Culture);

			builder.AddChapterHeader(new ChapterHeader { Title = title, Level = 2 });

			TorsionalRestraintStiffnessConverter stiffnessConverter = new TorsionalRestraintStiffnessConverter();
			ForceConverter forceConverter = new ForceConverter();
			SpecialCharactersConverter specialCharactersConverter = new SpecialCharactersConverter();

			// Headers carry a subscripted symbol and a unit symbol from the converter, which is
			// called with the "unitSymbol" parameter. The result takes the form "(kt [unit])".
			string torsionalUnit = string.Format("{0} [{1}]", HtmlFormatter.WithSubscript("k", "t"), stiffnessConverter.Convert(1d, typeof(string), "unitSymbol", Culture));
			string torsionalUnitText = string.Format("({0})", torsionalUnit);
			string lateralUnit = string.Format("{0} [{1}]", HtmlFormatter.WithSubscript("k", "l"), forceConverter.Convert(1d, typeof(string), "unitSymbol", Culture));
			string lateralUnitText = string.Format("({0})", lateralUnit);

			object[] headers = new object[]
			{
				res.GetString("Plate", Culture),
				string.Concat(res.GetString("TorsionalRestraint", Culture), torsionalUnitText),
				string.Concat(res.GetString("LateralRestraint", Culture), lateralUnitText)
			};

			html.Append("<table>");
			html.Append("<thead><tr>");
			foreach (object header in headers)
			{
				html.AppendFormat("<th>{0}</th>", header);
			}
			html.Append("</tr></thead>");
			html.Append("<tbody>");

			foreach (var row in rows)
			{
				MemberLatTorRestraintData restraint = row.Item1;

				object torsional;
				// A flexible restraint shows its stiffness through the converter. Any other type
				// shows a localized word in place of a number.
				if (restraint.TorsionalRestraintType == SupportTypeInDirrection.Flexible)
				{
					torsional = stiffnessConverter.Convert(restraint.TorsionalRestraintStiffness, typeof(double), null, null);
				}
				else
				{
					torsional = GetSupportTypeText(restraint.TorsionalRestraintType);
				}

				object lateral;
				if (restraint.LateralRestraintType == SupportTypeInDirrection.Flexible)
				{
					lateral = forceConverter.Convert(restraint.LateralRestraintStiffness, typeof(double), null, null);
				}
				else
				{
					lateral = GetSupportTypeText(restraint.LateralRestraintType);
				}

				// Each cell is a text and alignment pair. The plate name, passed through the
				// special-characters converter, uses the default alignment, and the two value
				// columns are right-aligned.
				List<Tuple<string, string>> cells = new List<Tuple<string, string>>(1);
				cells.Add(Tuple.Create((string)specialCharactersConverter.Convert(row.Item3, typeof(string), null, null), string.Empty));
				cells.Add(Tuple.Create((string)torsional, "right"));
				cells.Add(Tuple.Create((string)lateral, "right"));
				html.AppendTableRow(cells, "");
			}

			html.Append("</tbody>");
			html.Append("</table>");
			builder.AddHtml(html.ToString());
		}

		/// <summary>
		/// Adds a Loads chapter and, for every load case with HasLoads, a "LC&lt;id&gt;" header
		/// with its type name. Below that go a line-load table and a point-load table, each only
		/// when it has rows. A load case can therefore produce a header with no tables under it.
		/// </summary>
		private void AddLoads(IPresentationData presentation, string outputDirectory, IReportBuilder builder)
		{
			GLConverter lengthConverter = new GLConverter();
			PLConverter conv = new PLConverter();
			F_LConverter lineForceConverter = new F_LConverter();
			ForceConverter forceConverter = new ForceConverter();

			builder.AddChapterHeader(new ChapterHeader { Title = Resources.SMemberModel.Loads, Level = 2 });

			presentation.Model.GetContainer<ISubStructure>().TryGetValue(presentation.SubStructureId, out ISubStructure structure);
			// Loads are matched against both design and connected members, including rigid ones.
			IDesignMemberInSubStructure[] designMembers = structure.Geometry.DesignMembers.Concat(structure.Geometry.ConnectedMembers).ToArray();

			foreach (IStructureLoadCase loadCase in structure.Loading.LoadCases)
			{
				if (loadCase.HasLoads)
				{
					var lineLoadRows = new List<Tuple<ILoadOnLine, double, double, string?, int, Tuple<double, double, double, string>>>();

					foreach (ILoadOnLine lineLoad in loadCase.LoadsOnLine)
					{
						// Positions are stored relative to the load geometry and become absolute
						// lengths here. For example, on a 6.0 axis, 0.25 and 0.75 give 1.5 and
						// 4.5.
						double axisLength = lineLoad.Geometry.GetLength();
						double startPosition = lineLoad.StartPosition * axisLength;
						double endPosition = lineLoad.EndPosition * axisLength;

						// A member without an Axis matches when any of its IMember1D geometries is
						// the load geometry. Otherwise its Axis itself must match, and the first
						// match wins. With no match the name stays null, so the member cell stays
						// empty.
						IDesignMemberInSubStructure? loadedMember = designMembers.FirstOrDefault(m => m.Axis == null
							? m.DesignMember.Members.OfType<IMember1D>().Any(member1D => member1D.Geometry == lineLoad.Geometry)
							: m.Axis == lineLoad.Geometry);
						IDesignMember? designMember = loadedMember?.DesignMember;
						string? memberName = designMember != null ? designMember.Name : null;

						// SimpleTable reads fields by path, so the tuple layout must stay in step
						// with the column definitions: Item4 is the name, Item2 and Item3 are
						// positions, Item6 holds the impulse components and direction text, and
						// Item1 supplies the eccentricities.
						var row = new Tuple<ILoadOnLine, double, double, string?, int, Tuple<double, double, double, string>>(
							lineLoad,
							startPosition,
							endPosition,
							memberName,
							lineLoad.Id,
							new Tuple<double, double, double, string>(lineLoad.Impulse.X, lineLoad.Impulse.Y, lineLoad.Impulse.Z, GetUserDefinedRestraints(lineLoad)));

						lineLoadRows.Add(row);
					}

					string sectionName = GetLoadSectionName(loadCase);
					builder.AddHeader(3, string.Concat(string.Format("LC{0}", loadCase.Id), Resources.SMemberModel.LoadCaseTitleSeparator, " ", sectionName));

					if (lineLoadRows.Any())
					{
						var columns = new List<TableColumnDefinition>();
						columns.Add(new TableColumnDefinition("Item4", GetText("LoadedMember", Resources.SMemberModel.ResourceManager), null));
						columns.Add(new TableColumnDefinition("Item2", GetText("StartPoint", Resources.SMemberModel.ResourceManager), lengthConverter));
						columns.Add(new TableColumnDefinition("Item3", GetText("EndPoint", Resources.SMemberModel.ResourceManager), lengthConverter));
						columns.Add(new TableColumnDefinition("Item6.Item1", "qx", lineForceConverter));
						columns.Add(new TableColumnDefinition("Item6.Item2", "qy", lineForceConverter));
						columns.Add(new TableColumnDefinition("Item6.Item3", "qz", lineForceConverter));
						columns.Add(new TableColumnDefinition("Item6.Item4", GetText("Direction", Resources.SMemberModel.ResourceManager), null));
						columns.Add(new TableColumnDefinition("Item1.EccentricityY", Resources.SMemberModel.EccentricityY, conv));
						columns.Add(new TableColumnDefinition("Item1.EccentricityZ", "ez", conv));

						var table = new SimpleTable(lineLoadRows, columns);
						builder.AddHeader(4, "LineLoads");
						builder.AddSimpleTable(table);
					}

					var pointLoadRows = new List<Tuple<IPointLoadOnLine, string, int>>();
					foreach (IPointLoadOnLine pointLoad in loadCase.GetPointLoadsOnLine())
					{
						IDesignMemberInSubStructure? loadedMember = designMembers.FirstOrDefault(m => m.Axis == null
							? m.DesignMember.Members.OfType<IMember1D>().Any(member1D => member1D.Geometry == pointLoad.Axis)
							: m.Axis == pointLoad.Axis);
						IDesignMember? designMember = loadedMember?.DesignMember;
						string? memberName = designMember?.Name;

						double position = pointLoad.Position;
						string positionText;
						// Position is relative along the axis. Values within the tolerances of 0
						// or 1 print as Start or End, and any other value prints with three
						// decimals in the current culture, for example 0.5 gives "0.500".
						if (position.IsZero(1e-09))
						{
							positionText = Resources.SMemberModel.Start;
						}
						else if (position.IsEqual(1d, 1e-10))
						{
							positionText = Resources.SMemberModel.End;
						}
						else
						{
							positionText = position.ToString("F3");
						}

						// string.Concat treats a null member name as empty, so an unmatched load
						// shows " - 0.500".
						string positionDescription = string.Concat(memberName, " - ", positionText);
						pointLoadRows.Add(Tuple.Create(pointLoad, positionDescription, pointLoad.Id));
					}

					if (pointLoadRows.Any())
					{
						var columns = new List<TableColumnDefinition>();
						columns.Add(new TableColumnDefinition("Item2", Resources.SMemberModel.Position, null));
						columns.Add(new TableColumnDefinition("Item1.N", "N", forceConverter));
						columns.Add(new TableColumnDefinition("Item1.Vy", "Vy", forceConverter));
						columns.Add(new TableColumnDefinition("Item1.Vz", "Vz", forceConverter));
						columns.Add(new TableColumnDefinition("Item1.Mx", "Mx", forceConverter));
						columns.Add(new TableColumnDefinition("Item1.My", "My", forceConverter));
						columns.Add(new TableColumnDefinition("Item1.Mz", "Mz", forceConverter));

						var table = new SimpleTable(pointLoadRows, columns);
						builder.AddHeader(4, "PointLoads");
						builder.AddSimpleTable(table);
					}
				}
			}
		}

		/// <summary>
		/// Picks the load-type text shown after the load-case id. Check types without their own
		/// case, including permanent load, fall to the LoadDLO text.
		/// </summary>
		private string GetLoadSectionName(GALVENO.StructModel.Loading.IStructureLoadCase memberLoad)
		{
			return memberLoad.GetLoadCaseCheckType() switch
			{
				LoadCaseCheckType.LiveLoad => Resources.SMemberModel.Load,
				LoadCaseCheckType.WindLoad => Resources.SMemberModel.LoadWO,
				LoadCaseCheckType.SnowLoad => Resources.SMemberModel.LoadSO,
				LoadCaseCheckType.NotionalLoad => Resources.SMemberModel.LoadNO,
				LoadCaseCheckType.TemperatureLoad => Resources.SMemberModel.LoadTO,
				_ => Resources.SMemberModel.LoadDLO,
			};
		}

		/// <summary>
		/// Runs only for fire-design projects whose code data is IProjectDataEc and whose concrete
		/// fire settings are present. It writes the fire curve and then, per exposure, a one-row
		/// table followed by section images with the exposed edges marked.
		/// </summary>
		private void AddConcreteFireExposures(IPresentationData presentation, string outputDirectory, IReportBuilder builder)
		{
			IProjectData projectData = presentation.Project.ServiceInputParam.ProjectData;
			if (projectData == null || !projectData.IsFireDesign)
			{
				return;
			}
			if (!(projectData.CodeData is IProjectDataEc))
			{
				return;
			}

			var fireSettings = presentation.Settings.GetSettings(SettingsType.ConcreteFireDesign) as IConcreteFireDesignSettings;
			if (fireSettings == null)
			{
				return;
			}

			RelativeHumidityConverter humidityConverter = new RelativeHumidityConverter();
			TemperatureConverter temperatureConverter = new TemperatureConverter();

			builder.AddChapterHeader(new ChapterHeader { Title = Resources.SMemberModel.ConcreteFireResistance, Level = 2 });

			var fireCurveNames = new Dictionary<FireCurveType, string>
			{
				{ FireCurveType.CurveEuropeanStandard, Resources.SMemberModel.StandardFireCurve },
				{ FireCurveType.CurveEuropeanExternal, Resources.SMemberModel.ExternalFireCurve },
				{ FireCurveType.CurveEuropeanHydrocarbon, Resources.SMemberModel.HydrocarbonFireCurve },
				{ FireCurveType.Smouldering, Resources.SMemberModel.SmoulderingFireCurve },
			};

			// The indexer throws KeyNotFoundException for a fire curve type outside the four
			// listed.
			builder.AddHeader(4, string.Concat(Resources.SMemberModel.FireCurve, ": ", fireCurveNames[fireSettings.FireCurveType]));

			ISteelStructureModel? steelModel = presentation.Model as ISteelStructureModel;
			if (presentation.SubStructure.FireDesign.FireExposures.Any())
			{
				// Exposures are listed only when the model is an ISteelStructureModel with a
				// SubStructure, even though this is the concrete branch.
				if (steelModel?.SubStructure != null)
				{
					foreach (IFireExposureInSubStructure exposure in presentation.SubStructure.FireDesign.FireExposures)
					{
						builder.AddChapterHeader(new ChapterHeader { Title = exposure.Name, Level = 3 });

						List<IDesignMemberInSubStructure> exposedMembers = new List<IDesignMemberInSubStructure>();
						foreach (IFireExposureIdentifier identifier in exposure.Identifiers)
						{
							if (identifier is DesignMemberIdentifier memberIdentifier)
							{
								int id = memberIdentifier.DesignMemberId;
								// Design members are searched first, and a connected member with
								// the same Id is used only when none matches. Ids found in neither
								// list are dropped.
								var designMember = presentation.SubStructure.Geometry.DesignMembers.FirstOrDefault(m => m.DesignMember.Id == id);
								if (designMember == null)
								{
									var connectedMember = presentation.SubStructure.Geometry.ConnectedMembers.FirstOrDefault(m => m.DesignMember.Id == id);
									if (connectedMember != null)
									{
										exposedMembers.Add(connectedMember);
									}
								}
								else
								{
									exposedMembers.Add(designMember);
								}
							}
						}

						List<GALVENO.StructModel.Libraries.CrossSection.ICrossSection> crossSections = new List<GALVENO.StructModel.Libraries.CrossSection.ICrossSection>();
						string memberNames = string.Empty;
						// Joins the names with ", ", for example "B1, B2, C3", and leaves the text
						// empty when no member resolved.
						bool first = true;
						foreach (var exposedMember in exposedMembers)
						{
							if (first)
							{
								memberNames = exposedMember.DesignMember.Name;
								first = false;
							}
							else
							{
								memberNames = string.Concat(memberNames, ", ", exposedMember.DesignMember.Name);
							}
							// Sections are taken from each part's own CrossSection and may repeat
							// across members. Distinct below removes the repeats by default
							// equality.
							crossSections.AddRange(exposedMember.DesignMember.Members.Select(item => (item as IMember1D).CrossSection));
						}

						var concreteExposure = exposure as IConcreteFireExposure;
						// Only concrete exposures produce output. Other exposure kinds keep just
						// their chapter header.
						if (concreteExposure != null)
						{
							var settings = presentation.Settings.GetSettings(SettingsType.ConcreteFireDesign) as IConcreteFireDesignSettings;
							// The tuple feeds the columns below by path: Item1 holds the names,
							// Item3 the method enum name, Item4 a fixed resource text, and Item2
							// supplies humidity and initial temperature through their converters.
							var row = Tuple.Create(memberNames, concreteExposure, settings.Method.ToString(), Resources.SMemberModel.FireAnalysisMethod);
							var rows = new List<Tuple<string, IConcreteFireExposure, string, string>>();
							rows.Add(row);

							var columns = new List<TableColumnDefinition>();
							columns.Add(new TableColumnDefinition("Item1", Resources.SMemberModel.FireExposedMembers, null));
							columns.Add(new TableColumnDefinition("Item3", Resources.SMemberModel.FireAnalysisType, null));
							columns.Add(new TableColumnDefinition("Item2.RelativeHumidity", Resources.SMemberModel.RelativeHumidity, humidityConverter));
							columns.Add(new TableColumnDefinition("Item4", Resources.SMemberModel.Method, null));
							columns.Add(new TableColumnDefinition("Item2.InitialTemperature", Resources.SMemberModel.InitialTemperature, temperatureConverter));

							var table = new SimpleTable(rows, columns);
							builder.AddSimpleTable(table);

							foreach (var crossSection in crossSections.Distinct())
							{
								// The four exposure flags select which edges
								// GetFireExposedSegments returns, and the drawing shows those
								// edges on the section image.
								IList<ISegment2D> segments = crossSection.GetFireExposedSegments(concreteExposure.ExposedTop, concreteExposure.ExposedBottom, concreteExposure.ExposedLeft, concreteExposure.ExposedRight);
								string imagePath = Path.Combine(outputDirectory, Guid.NewGuid().ToString("N"));
								CrossSectionImageExporter.Export(CrossSectionDrawing.Create(crossSection, segments), 200d, 200d, imagePath, false);

								var image = new ImageBox
								{
									Path = imagePath,
									SizeMode = ImageBox.ImageSizeMode.Stretch,
									Caption = crossSection.Name ?? ""
								};
								builder.AddImage(image);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Runs only for fire-design projects whose code data is IProjectDataSteel. It writes the
		/// yield strength, elastic modulus and proportional limit degradation choices as a
		/// two-column list.
		/// </summary>
		private void AddSteelFireSettings(IPresentationData presentation, string outputDirectory, IReportBuilder builder)
		{
			IProjectData projectData = presentation.Project.ServiceInputParam.ProjectData;
			if (projectData == null || !projectData.IsFireDesign)
			{
				return;
			}
			if (!(projectData.CodeData is IProjectDataSteel))
			{
				return;
			}

			var fireSettings = presentation.Settings.GetSettings(SettingsType.SteelFireDesign) as ISteelFireDesignSettings;

			builder.AddChapterHeader(new ChapterHeader { Title = Resources.SMemberModel.FireResistance, Level = 2 });
			builder.AddChapterHeader(new ChapterHeader { Title = Resources.SMemberModel.MaterialDegradation, Level = 3 });

			// The labels are fixed English words rather than resources. A degradation value not in
			// this map throws KeyNotFoundException.
			var degradationNames = new Dictionary<SteelMaterialDegradationType, string>
			{
				{ SteelMaterialDegradationType.None, "None" },
				{ SteelMaterialDegradationType.Simplified, "Simplified" },
				{ SteelMaterialDegradationType.Advanced, "Advanced" },
			};

			// The columns read ListItemData by the property names "Value" and "Name", in that
			// order, with empty headers.
			var table = new SimpleTable(
				new ListItemData[]
				{
					new ListItemData(Resources.SMemberModel.YieldStrength, degradationNames[fireSettings.YieldStrengthDegradation]),
					new ListItemData(Resources.SMemberModel.ElasticModulus, degradationNames[fireSettings.ElasticModulusDegradation]),
					new ListItemData(Resources.SMemberModel.ProportionalLimit, degradationNames[fireSettings.ProportionalLimitDegradation]),
				},
				new TableColumnDefinition[]
				{
					new TableColumnDefinition("Value", string.Empty, null),
					new TableColumnDefinition("Name", string.Empty, null),
				});
			table.Name = "SteelFireSettings";

			builder.AddSimpleTable(table);
		}

		/// <summary>
		/// Design members are written first with cancelHandle true and the rigid connected members.
		/// Then come non-rigid connected members with false and no rigid list, under a chapter that
		/// appears only when at least one of them exists.
		/// </summary>
		private void AddMembers(IPresentationData presentation, IReportBuilder builder)
		{
			builder.AddChapterHeader(new ChapterHeader { Title = Resources.SMemberModel.Members, Level = 2 });

			presentation.Model.GetContainer<ISubStructure>().TryGetValue(presentation.SubStructureId, out ISubStructure structure);

			// The Where query is lazy, so AddMemberInfo re-runs it each time it enumerates the
			// rigid members.
			IEnumerable<IDesignMemberInSubStructure> rigidMembers = structure.Geometry.ConnectedMembers.Where(m => m.IsRigid);

			foreach (var member in structure.Geometry.DesignMembers)
			{
				builder.AddHeader(3, member.DesignMember.Name);
				AddMemberInfo(builder, member, presentation, structure.Geometry, rigidMembers, true);
			}

			if (structure.Geometry.ConnectedMembers.Any(m => !m.IsRigid))
			{
				builder.AddChapterHeader(new ChapterHeader { Title = GetText("ConnectedMembers", null), Level = 2 });
			}

			foreach (var member in structure.Geometry.ConnectedMembers)
			{
				if (!member.IsRigid)
				{
					builder.AddHeader(3, member.DesignMember.Name);
					AddMemberInfo(builder, member, presentation, structure.Geometry, null, false);
				}
			}
		}

		/// <summary>
		/// Orders and equates sections by Id alone, so two different section objects with the same
		/// Id compare as equal in GetCrossSections' SortedSet.
		/// </summary>
		private class CrossSectionIdComparer : IComparer<GALVENO.StructModel.Libraries.CrossSection.ICrossSection>
		{
			public int Compare(GALVENO.StructModel.Libraries.CrossSection.ICrossSection x, GALVENO.StructModel.Libraries.CrossSection.ICrossSection y)
			{
				int id = x.Id;
				return id.CompareTo(y.Id);
			}
		}
	}
}
