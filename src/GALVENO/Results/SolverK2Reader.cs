/*
 * Reads finite element results from the binary files behind SolverK2Files and turns them into
 * ItemResults blocks, which it stores per selected model item. ReadResults is the main entry
 * point. It opens or reuses the shared reader, reopening it when the cached force or deformation
 * direction no longer matches the settings, then dispatches on ResultSettings.TypeResults to the
 * readers for 1D members and supports, 2D plates averaged or not, node deformations, stress
 * criteria and InternalForcesNLA sections. Each path maps a selected item to solver elements or
 * nodes, through GetResultsObjectSelection or the analysis model's 2D maps, and lays the read
 * values out section by section, then load case by load case, then value by value. Several public
 * methods open the shared reader for one task, such as node displacements, reactions or weld
 * values, and close it afterwards. Load factors are read straight from files, and AttachResults
 * copies results to a target model through a second reader.
 */
using AnalysisModel;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using ServicesObjectModel;
using StructuralModelTools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GALVENO.Results {
	internal partial class SolverK2Reader : IGeneralResultsReader, IDisposable {
		/// <summary>
		/// Set by Dispose(bool) on its first run, so later calls skip releasing the reader again.
		/// </summary>
		private bool disposed = false;

		/// <summary>
		/// Shared reader used by every read path. ReadResults keeps it open between calls while the
		/// cached directions still match. The one-off methods such as NodesDxyz and PointReactions
		/// close it when done, and the next ReadResults then reopens it because IsOpen is false.
		/// </summary>
		private SolverK2Files readerSolverK2Files;

		/// <summary>
		/// Directions the reader was last opened with under global settings, or null until then.
		/// ReadResults compares them with the current settings to decide whether the open reader
		/// can be reused.
		/// </summary>
		private InternalForceDirection? internalForceDirection = null;
		private DeformationDirection? deformationDirection = null;
		/// <summary>
		/// Load case count taken from the SolverFile.s30 header by ReadIndexFileNLA. ReadResultsNLA
		/// sizes its buffers from it, so the index must be read before any NLA buffer is allocated.
		/// </summary>
		private long numLC;
		/// <summary>
		/// Second reader for the target model in Open4AttachResults, created on first use and
		/// closed again after writing.
		/// </summary>
		private SolverK2Files readerSolverK2FilesTarget;

		/// <summary>
		/// The reader is created unopened; ReadResults or one of the one-off methods opens it on
		/// demand.
		/// </summary>
		public SolverK2Reader() {
			readerSolverK2Files = new SolverK2Files();
		}

		/// <summary>
		/// Settings that every read path consults for the result type, the selection and the global
		/// options. It must be assigned before any read, because the methods dereference it without
		/// a null check. Open4AttachResults overwrites its TypeResults.
		/// </summary>
		public IResultsSettings ResultSettings {
			get;set;
		}

		/// <summary>
		/// Closes the shared reader only when it is open, so repeated calls do nothing.
		/// </summary>
		public void OnClose() {
			if (readerSolverK2Files.IsOpen) {
				readerSolverK2Files.OnClose();
			}
		}

		/// <summary>
		/// Stores nothing unless the model is given and its solver input base name has a .s99 file.
		/// With global settings, the reader is closed and reopened when either cached direction
		/// differs from the settings. Without global settings, the directions are fixed to Element
		/// and GlobalYZX, and an already open reader is kept whatever it was opened with. Load case
		/// ids reach the storage before the type switch, so result types that are not listed leave
		/// only those ids stored.
		/// </summary>
		public void ReadResults(IResultsStorage resultsStorage, IStructuralModel structuralModel, AnalysisModel.IAnalysisModel analysisModel, IResultsLocation resultsLocation) {
			if (analysisModel != null && File.Exists(analysisModel.NameSolverInputFileNoExt + ".s99")) {
				string baseInput = analysisModel.NameSolverInputFileNoExt;
				if (ResultSettings.ResultsSettingsGlobal != null) {
					// A change of internal force direction matters here only while the reader is
					// open, whereas any change of deformation direction closes it.
					if ((readerSolverK2Files.IsOpen && internalForceDirection != ResultSettings.ResultsSettingsGlobal.InternalForcesSettings.InternalForceDirection) || deformationDirection != ResultSettings.ResultsSettingsGlobal.DeformationDirection) {
						readerSolverK2Files.OnClose();
					}
					// Reopens when the reader is closed (including just above), when no direction
					// has been cached yet, or when either direction differs from the settings.
					if (readerSolverK2Files.IsOpen == false ||
						internalForceDirection == null || internalForceDirection != ResultSettings.ResultsSettingsGlobal.InternalForcesSettings.InternalForceDirection ||
						deformationDirection != ResultSettings.ResultsSettingsGlobal.DeformationDirection) {
						readerSolverK2Files.OnOpen(1001, analysisModel.AnalysisType, baseInput, ResultSettings, structuralModel, resultsLocation);
					}
					// Cached after the open, so the next call compares against the directions the
					// open reader actually uses.
					internalForceDirection = ResultSettings.ResultsSettingsGlobal.InternalForcesSettings.InternalForceDirection;
					deformationDirection = ResultSettings.ResultsSettingsGlobal.DeformationDirection;
				} else {
					internalForceDirection = InternalForceDirection.Element;
					deformationDirection = DeformationDirection.GlobalYZX;
					if (readerSolverK2Files.IsOpen == false) {
						readerSolverK2Files.OnOpen(1001, analysisModel.AnalysisType, baseInput, ResultSettings, structuralModel, resultsLocation);
					}
				}
			} else {
				return;
			}
			// If OnOpen left the reader closed, nothing is stored, not even the load case ids.
			if (!readerSolverK2Files.IsOpen) {
				return;
			}
			// Load case ids are added for every result type, including those the switch below
			// ignores.
			var lcIds = readerSolverK2Files.GetLoadCaseListId();
			resultsStorage.AddLoadCaseId(lcIds);

			switch (ResultSettings.TypeResults) {
				case TypeResults.ReactionSupports:
				case TypeResults.ReactionNodes:
				case TypeResults.InternalForces1D:
				case TypeResults.Stresses1D:
				case TypeResults.Plates:
				case TypeResults.StressesInGridNodes:
				ReadResultsData(resultsStorage, structuralModel, analysisModel);
				break;
				// The 2D branches read ResultsSettingsGlobal.Location, so global settings must be
				// present for them. Averaged reading covers the whole selection at once; the other
				// locations work item by item.
				case TypeResults.InternalForce2D: {
					if (ResultSettings.ResultsSettingsGlobal.Location == Results2DLocation.AverageResultsAtNodes) {
						ReadResultsNodeAvg(resultsStorage, structuralModel, analysisModel, false);
					} else {
						ReadResultsNodeNoAvg(resultsStorage, structuralModel, analysisModel, false);
					}
				break;
				}
				case TypeResults.DeformationNodes: {
					ReadResultsNodeDeformation(resultsStorage, structuralModel, analysisModel);
				break;
				}
				case TypeResults.Stress2D: {
					if (ResultSettings.ResultsSettingsGlobal.Location == Results2DLocation.AverageResultsAtNodes) {
						ReadResultsNodeAvg(resultsStorage, structuralModel, analysisModel, true);
					} else {
						ReadResultsNodeNoAvg(resultsStorage, structuralModel, analysisModel, true);
					}
				break;
				}
				// Criteria2D, UC2D and ContactStress share one path; GetStressCriteriaMember2D
				// picks the reader method for each type.
				case TypeResults.Criteria2D:
				case TypeResults.UC2D:
				case TypeResults.ContactStress: {
					if (ResultSettings.ResultsSettingsGlobal.Location == Results2DLocation.AverageResultsAtNodes) {
						ReadStressNodeAvg(resultsStorage, structuralModel, analysisModel);
					} else {
						ReadStressNodeNoAvg(resultsStorage, structuralModel, analysisModel);
					}
				break;
				}
				case TypeResults.InternalForcesNLA: {
				ReadResultsNLA(resultsStorage, structuralModel, analysisModel);
				break;
				}
				default:
				return;
			}
		}

		/// <summary>
		/// Reads InternalForcesNLA results for each selected item from SolverFile.r30 in the model
		/// directory, which stays open across all items. For each item the index is reread, NumVal
		/// is four values per point, and every FEM element contributes two sections. A first pass
		/// counts the sections to size pValS, and a second pass reads each element and appends its
		/// block. Example: numLC 2, three FEM elements and five points give NumVal 20, six sections
		/// and 240 floats, with each element copying 80 floats at offsets 0, 80 and 160.
		/// </summary>
		private void ReadResultsNLA(IResultsStorage resultsStorage, IStructuralModel structuralModel, AnalysisModel.IAnalysisModel analysisModel) {
			using (FileReaderWriter streamR1 = new FileReaderWriter(analysisModel.Directory + "\\" + "SolverFile.r30", FileMode.Open, FileAccess.Read, FileShare.Read)) {
				int numberSelItems = ResultSettings.SelectionItemList.List.Count;

				for (int inxSelItem = 0; inxSelItem < numberSelItems; inxSelItem++) {
					IModelItem itemStruct = ResultSettings.SelectionItemList.List[inxSelItem];
					float[] pVal = null;
					if (itemStruct != null) {
						List<ResObjectSelectItem> rsSel = GetResultsObjectSelection(structuralModel, ResultSettings, analysisModel, itemStruct);
						ResultsStoringInfo rsInfo = new ResultsStoringInfo();
						// Reading the index also sets numLC, which the buffer below depends on.
						IDictionary<long, FileSeekFemElem1DNLA> fileSeekerNLA = ReadIndexFileNLA(analysisModel, rsSel);

						// The point count comes from whichever index entry enumerates first, so
						// all elements are taken to have the same number of points. An empty index
						// yields a default entry with zero points.
						int numPoints = (int)fileSeekerNLA.FirstOrDefault().Value.NumPoints;
						rsInfo.NumVal = 4 * numPoints;

						ItemResults itemResults = new ItemResults(rsInfo.NumVal, ResultSettings.TypeResults);
						// Shared across all FEM elements of the item. ReadAllResultsNLA appends
						// two section descriptors per element, in the same order as the blocks in
						// pValS.
						IList<IIdentSection> pDx = null;
						foreach (ResObjectSelectItem rs in rsSel) {
							int sectN = ReadNumberOfSectionNLA(ResultSettings.TypeResults, streamR1, fileSeekerNLA, rs);
							rsInfo.NumSection += sectN;
						}

						int numSections = rsInfo.NumSection;
						rsInfo.NumSection = 0;
						int position = 0;
						float[] pValS = new float[numLC * numSections * rsInfo.NumVal];
						foreach (ResObjectSelectItem rs in rsSel) {
							rsInfo.ItemStruct = itemStruct;
							rsInfo.NumCase = (int)numLC;

							int sectN = ReadNumberOfSectionNLA(ResultSettings.TypeResults, streamR1, fileSeekerNLA, rs);
							rsInfo.NumSection += sectN;

							rsInfo.NumDx = 1;
							rsInfo.Phase = 0;
							ReadAllResultsNLA(structuralModel, analysisModel, ResultSettings, streamR1, fileSeekerNLA, rs, ref pVal, ref pDx);
							// Copies NumCase * sectN * NumVal floats, the block read for this
							// element, and advances position by the same amount, so the blocks sit
							// back to back in rsSel order.
							Array.Copy(pVal, 0, pValS, position, (rsInfo.NumCase * sectN * rsInfo.NumVal));
							position += (rsInfo.NumCase * sectN * rsInfo.NumVal);
						}

						itemResults.AddResults(rsInfo, pValS, pDx, null, false);
						if (resultsStorage != null) {
							resultsStorage.AddItemResults(itemStruct, itemResults);
						};
					}
				}
			}
		}

		/// <summary>
		/// Builds the per-element index of SolverFile.s30. The file has a header holding the record
		/// count and the load case count, then one record of three longs per FEM element: its id,
		/// its point count and the offset of its block in SolverFile.r30. NumSection is fixed at 2
		/// for every entry, and when an id repeats, only its first record is kept. As a side
		/// effect, numLC is overwritten with the header value.
		/// </summary>
		private IDictionary<long, FileSeekFemElem1DNLA> ReadIndexFileNLA(AnalysisModel.IAnalysisModel analysisModel, IList<ResObjectSelectItem> rsSel) {
			IDictionary<long, FileSeekFemElem1DNLA> fileSeeker = new Dictionary<long, FileSeekFemElem1DNLA>();
			using (FileReaderWriter streamR30 = new FileReaderWriter(analysisModel.Directory + "\\" + "SolverFile.r99", FileMode.Open, FileAccess.Read, FileShare.Read)) {
				using (FileReaderWriter stream = new FileReaderWriter(analysisModel.Directory + "\\" + "SolverFile.s99", FileMode.Open, FileAccess.Read, FileShare.Read)) {
					long numLcA = stream.ReadLong();
					for (int nLC = 0; nLC < numLcA; nLC++) {
						streamR30.ReadFloat();
					}
				}
			}
			using (FileReaderWriter stream = new FileReaderWriter(analysisModel.Directory + "\\" + "SolverFile.s30", FileMode.Open, FileAccess.Read, FileShare.Read)) {
					long numRec = stream.ReadLong();
					numLC = stream.ReadLong();
					long[] props = new long[3];
					// The record buffer is pinned once and refilled for each record. Its values
					// are copied into the new entry, so the next read does not disturb the stored
					// ones.
					unsafe {
						fixed (long* pStr = props) {
							for (long j = 0; j < numRec; j++) {
								stream.ReadLongs(pStr, props.Length);
								FileSeekFemElem1DNLA thisAddFile = new FileSeekFemElem1DNLA() {
									IdFemElem = props[0],
									NumSection = 2,
									NumPoints = props[1],
									Seek = props[2]
								};
								if (!fileSeeker.ContainsKey(thisAddFile.IdFemElem)) {
									fileSeeker.Add(thisAddFile.IdFemElem, thisAddFile);
								};
							}
						}
					}
				}
			return fileSeeker;
		}

		#region NLA implementation migrated from K2

		/// <summary>
		/// Index entry for one FEM element in SolverFile.r30. Seek is where its block of 4 * numLC
		/// * NumPoints * NumSection floats begins.
		/// </summary>
		internal struct FileSeekFemElem1DNLA {
			public long IdFemElem;
			public long NumSection;
			public long NumPoints;
			public long Seek;
		}

		/// <summary>
		/// Every NLA element is read as two sections, whatever the arguments. ReadIndexFileNLA uses
		/// the same count, and the two Gauss point positions in ReadAllResultsNLA rely on it.
		/// </summary>
		private int ReadNumberOfSectionNLA(TypeResults typeResults, FileReaderWriter streamR30, IDictionary<long, FileSeekFemElem1DNLA> fileSeeker, ResObjectSelectItem rs) {
			return 2;
		}

		/// <summary>
		/// Reads one FEM element's NLA block into a fresh pVal and appends two section descriptors
		/// to pDx. The positions are measured along the whole member. FEM lengths are scaled so
		/// that each constituent element's FEM lengths add up to its geometric segment length. The
		/// scaled lengths of the FEM elements before the target are summed, and the two sections
		/// sit at the target element's Gauss points.
		/// </summary>
		private void ReadAllResultsNLA(IStructuralModel structuralModel, AnalysisModel.IAnalysisModel analysisModel, IResultsSettings ResultSettings, 
			FileReaderWriter streamR1, IDictionary<long, FileSeekFemElem1DNLA> fileSeeker, 
			ResObjectSelectItem rs, ref float[] pVal, ref IList<IIdentSection> pDx) {
			
			IContainer<IElement1D> storageElem1D = structuralModel.ContainerStorage.GetContainer<IElement1D>();
			IElement1D retMember = null;
			storageElem1D.GetElements().TryGetValue(rs.ElemId, out retMember);

			//	Calculate positions before and after the section
			IMember1D itemStructM = rs.ModelItem as IMember1D;
			// Running distance, in scaled lengths, from the member start to the start of the
			// target FEM element.
			double SumLength = 0;

			double startOfTheSection = 0;
			double endOfTheSection = 0;
			double multiplerOfTheSection = 0;

			// Elements are walked in the member's order. The outer loop stops at the constituent
			// element that contains the target, so SumLength holds only the lengths before it.
			foreach (IElement1D item in itemStructM.Elements1D) {
				IList<IFemElement1D> femelements;
				analysisModel.MapStructuralElem1D.TryGetValue((item as IModelItem).Id, out femelements);
				double lenthMember1DsSum = femelements.Sum(e => e.Length);
				// Scale factor from FEM length to geometric length. Example: a segment of length 6
				// with FEM lengths summing to 5.8 gives a factor of about 1.034.
				double coeficient = item.Segment.GetLength() / lenthMember1DsSum;
				bool isitemStrucworkmet = false;
				foreach (IFemElement1D fm in femelements) {
					//Subsection of coded length due to rounding
					double fmLengthSub = fm.Length * coeficient;
					if (fm.ID == rs.InxInSolver) {
						isitemStrucworkmet = true;

						//subsection: from 0 to the first Gauss point
						multiplerOfTheSection = fmLengthSub / 2 - fmLengthSub / 2 / Math.Sqrt(3);
						//subsection: from 0 to the second Gauss point
						endOfTheSection = fmLengthSub / 2 + fmLengthSub / 2 / Math.Sqrt(3);
						break;
					} else {
						SumLength = SumLength + fmLengthSub;
					}
				}
				if (isitemStrucworkmet) {
					break;
				}
			}
			// Converts both local Gauss offsets into member positions. Example: a scaled length of
			// 2 after 4 of preceding length puts the sections at 4 + 1 - 0.577 = 4.423 and 4 + 1 +
			// 0.577 = 5.577. If the target never matches, both offsets stay 0 and SumLength is the
			// total scaled length.
			startOfTheSection = SumLength + multiplerOfTheSection;
			endOfTheSection = SumLength + endOfTheSection;

			if (pDx == null) {
				pDx = new List<IIdentSection>();
			}
			unsafe {

				FileSeekFemElem1DNLA fileSeekerFemElem1DNLA;
				fileSeeker.TryGetValue(rs.InxInSolver, out fileSeekerFemElem1DNLA);
				// Four values per point per load case per section. With numLC 2, 5 points and 2
				// sections this is 80 floats, read in one block at the element's Seek.
				pVal = new float[4 * numLC * fileSeekerFemElem1DNLA.NumPoints * fileSeekerFemElem1DNLA.NumSection];
				fixed (float* pValue = pVal) {
					// Reads at the element's Seek from the index, whatever the order of the rsSel items.
					streamR1.Seek(fileSeekerFemElem1DNLA.Seek);
					streamR1.ReadFloats(pValue, 0, 4 * (int)numLC * (int)fileSeekerFemElem1DNLA.NumPoints * (int)fileSeekerFemElem1DNLA.NumSection);
					var asModel = analysisModel as AnalysisModelK2;
					// The physical type is looked up by the id stored in the selection item, and
					// the cast to AnalysisModelK2 means this path expects that model type.
					var physicalType1D = asModel.PhysicalTypes1D.Where(c => c.ID == rs.IdPhysicalType1D).FirstOrDefault() as PhysicalType1DComp;

					// With NumSection fixed at 2 by ReadIndexFileNLA, section 0 takes the first
					// Gauss position and section 1 the second.
					for (int i = 0; i < fileSeekerFemElem1DNLA.NumSection; i++) {
						double startOfTheSectionPosition = SumLength;
						if (i == 0) {
							startOfTheSectionPosition = startOfTheSection;
						} else if (i == 1) {
							startOfTheSectionPosition = endOfTheSection;
						}
						IIdentSection DNLACalculation = new DxNLACalculation();
						pDx.Add(DNLACalculation);
						DNLACalculation.Position = startOfTheSectionPosition;
						// Makes one SetDx call per point, using the centre of gravity X and Y of
						// the component at the same index, so the physical type needs at least
						// NumPoints components. Z is passed as 0.
						for (int j = 0; j < fileSeekerFemElem1DNLA.NumPoints; j++) {
							DNLACalculation.SetDx(physicalType1D.Components[j].CentreOfGravity.X, physicalType1D.Components[j].CentreOfGravity.Y, 0);
						}
					}
				}
			}
		}

		#endregion

		/// <summary>
		/// Returns each analysis node's displacement for a load combination, as a point keyed by
		/// node id whose coordinates are the Dx, Dy and Dz components. It returns null when the
		/// .s99 file under the result location is missing. Otherwise it opens the shared reader at
		/// that location, builds one coefficient per combination rule entry, and closes the reader
		/// at the end, so a later ReadResults reopens it.
		/// </summary>
		public IDictionary<int, IPoint3D> NodesDxyz(IStructuralModel iStructuralModel, AnalysisModel.IAnalysisModel analysisModel, CombiDescription combiDescription, IResultsLocation resultsLocation) {
			IDictionary<int, IPoint3D> nodesDxyz = null;
			if (File.Exists(analysisModel.Directory + resultsLocation.RelativeResultLocation + "\\" + analysisModel.FileNameNoExt + ".s99")) {
				string baseInput = Path.Combine(analysisModel.Directory, resultsLocation.RelativeResultLocation, analysisModel.FileNameNoExt);
				readerSolverK2Files.OnOpen(1001, analysisModel.AnalysisType, baseInput, this.ResultSettings);
			} else {
				return nodesDxyz;
			}
			if (nodesDxyz == null || nodesDxyz.Count == 0) {
				IList<LoadCaseCoefficient> lccoeffs = new List<LoadCaseCoefficient>();
				// Each rule entry becomes one load case index with its coefficient narrowed to
				// float. Example: rules (0, 1.35) and (2, 1.5) give two coefficients, which are
				// passed to ReadDeformationNodesLc for every node.
				foreach (CombiCoefficient item in combiDescription.CombiRule) {
					LoadCaseCoefficient loadCaseCoeff = new LoadCaseCoefficient();
					loadCaseCoeff.IndexLoadCase = item.LcInx;
					loadCaseCoeff.Coefficient = (float)item.LcCoeff;
					lccoeffs.Add(loadCaseCoeff);
				}

				IDictionary<int, DeformationVector> nodeDeformation = DeformationNodes(analysisModel, lccoeffs);
				nodesDxyz = GetNodesXYZ(nodeDeformation);
			}

			OnClose();

			return nodesDxyz;
		}

		/// <summary>
		/// Reads one DeformationVector per node of the analysis model, keyed by the node's model
		/// item id. Dictionary.Add throws if two nodes share an id.
		/// </summary>
		private IDictionary<int, DeformationVector> DeformationNodes(AnalysisModel.IAnalysisModel analysisModel, IList<LoadCaseCoefficient> lccoeffs) {
			IDictionary<int, DeformationVector> nodeDeformation = new Dictionary<int, DeformationVector>();

			foreach (IPoint3D item in analysisModel.Nodes) {
				INode analMnode = (INode)item;
				DeformationVector deformationVector = readerSolverK2Files.ReadDeformationNodesLc((analMnode as IModelItem).Id, lccoeffs);

				nodeDeformation.Add((analMnode as IModelItem).Id, deformationVector);
			}

			return nodeDeformation;
		}

		/// <summary>
		/// Copies Dx, Dy and Dz of each vector into a new Point3D under the same key, so the result
		/// holds displacements rather than node coordinates.
		/// </summary>
		private IDictionary<int, IPoint3D> GetNodesXYZ(IDictionary<int, DeformationVector> nodeDeformation) {
			IDictionary<int, IPoint3D> nodesXYZ = new Dictionary<int, IPoint3D>();
			foreach (KeyValuePair<int, DeformationVector> item in nodeDeformation) {
				DeformationVector deformVector = item.Value;
				IPoint3D point3D = new Point3D(deformVector.Dx, deformVector.Dy, deformVector.Dz);
				nodesXYZ.Add(item.Key, point3D);
			}
			return nodesXYZ;
		}

		/// <summary>
		/// Read Results
		/// </summary>
		private void ReadResultsData(IResultsStorage resultsStorage, IStructuralModel structuralModel, AnalysisModel.IAnalysisModel analysisModel) {
			int numberSelItems = ResultSettings.SelectionItemList.List.Count;

			for (int inxSelItem = 0; inxSelItem < numberSelItems; inxSelItem++) {
				IModelItem itemStruct = ResultSettings.SelectionItemList.List[inxSelItem];
				float[] pVal = null;
				if (itemStruct != null) {
					List<ResObjectSelectItem> rsSel = GetResultsObjectSelection(structuralModel, ResultSettings, analysisModel, itemStruct);
					ResultsStoringInfo rsInfo = new ResultsStoringInfo();
					rsInfo.NumVal = 6;

					ItemResults itemResults = new ItemResults(rsInfo.NumVal, ResultSettings.TypeResults);
					IList<IIdentSection> pDx = null;
					IList<double> positionY = new List<double>();

					foreach (ResObjectSelectItem rs in rsSel) {
						// These totals fix the buffer size, so the counts read again in the second
						// pass must match them.
						var sectN = readerSolverK2Files.ReadNumberOfSection(ResultSettings.TypeResults, rs);
						rsInfo.NumSection += sectN;
					}
					int numSections = rsInfo.NumSection;
					rsInfo.NumSection = 0;
					int position = 0;
					float[] pValS = new float[readerSolverK2Files.NumLC * numSections * rsInfo.NumVal];
					foreach (ResObjectSelectItem rs in rsSel) {
						rsInfo.ItemStruct = itemStruct;
						rsInfo.NumCase = readerSolverK2Files.NumLC;

						var sectNu = readerSolverK2Files.ReadNumberOfSection(ResultSettings.TypeResults, rs);
						rsInfo.NumSection += sectNu;

						rsInfo.NumDx = 1;
						// Node-based result types store no position descriptor per section (NumDx
						// 0); 1D members store one.
						if (ResultSettings.TypeResults == TypeResults.ReactionSupports || ResultSettings.TypeResults == TypeResults.ReactionNodes || ResultSettings.TypeResults == TypeResults.StressesInGridNodes || ResultSettings.TypeResults == TypeResults.Plates) {
							rsInfo.NumDx = 0;
						}
						rsInfo.Phase = 0;

						// pVal and pDx pass by reference. pVal holds this entry's block for the
						// copy below, and pDx keeps collecting descriptors across entries.
						readerSolverK2Files.ReadAllResults(structuralModel, analysisModel, ResultSettings, rs, ref pVal, ref pDx, ref positionY);
						Array.Copy(pVal, 0, pValS, position, (rsInfo.NumCase * sectNu * rsInfo.NumVal));
						position += (rsInfo.NumCase * sectNu * rsInfo.NumVal);
					}
					// Applied after all entries are merged, so UpdateForcesByUserDefinedForces
					// sees the item's complete buffer and may replace it through the reference.
					if (ResultSettings.ResultsSettingsGlobal != null && ResultSettings.ResultsSettingsGlobal.InternalForcesSettings.UseUserDefinedForces) {
						readerSolverK2Files.UpdateForcesByUserDefinedForces(structuralModel, analysisModel, ResultSettings, ref pValS, ref pDx, rsInfo);
					}

					itemResults.AddResults(rsInfo, pValS, pDx, null);
					if (resultsStorage != null) {
						resultsStorage.AddItemResults(itemStruct, itemResults);
					}
					;
				}
			}
		}
		/// <summary>
		/// Averages 2D forces or stresses at nodes over the whole selection. Values from every
		/// selected item are summed into one node-keyed table before a single averaging step, so a
		/// node shared by two plates averages the contributions of both. Each selected item is then
		/// stored with the same averaged table, covering every node of the selection, with two
		/// descriptor values per section.
		/// </summary>
		private void ReadResultsNodeAvg(IResultsStorage resultsStorage, IStructuralModel structuralModel, AnalysisModel.IAnalysisModel analysisModel, bool readStress) {
			int numberSelItems = ResultSettings.SelectionItemList.List.Count;

			IDictionary<int, Result2DVectorData> resNodes = new Dictionary<int, Result2DVectorData>();
			IDictionary<Result2DVectorData.IdentNode, Result2DVectorData> nodeAverageValues = new Dictionary<Result2DVectorData.IdentNode, Result2DVectorData>(resNodes.Count);
			for (int inxSelItem = 0; inxSelItem < numberSelItems; inxSelItem++) {
				IModelItem itemStruct = ResultSettings.SelectionItemList.List[inxSelItem];
				GetResultsMember2D(itemStruct, resNodes, nodeAverageValues, analysisModel, readStress);
			}

			// itemStruct is null here. That works because this method is dispatched only for
			// AverageResultsAtNodes, and that branch of CalcAverageFinalResultsMember2D never
			// reads itemStruct.
			CalcAverageFinalResultsMember2D(null, resNodes, nodeAverageValues, analysisModel);
			// add results to Item
			for (int inxSelItem = 0; inxSelItem < numberSelItems; inxSelItem++) {
				IModelItem itemStruct = ResultSettings.SelectionItemList.List[inxSelItem];
				ResultsStoringInfo rsInfo = new ResultsStoringInfo();
				rsInfo.NumVal = GetNumVal();
				rsInfo.ItemStruct = itemStruct;
				rsInfo.NumCase = readerSolverK2Files.NumLC;
				rsInfo.NumSection = nodeAverageValues.Count;
				rsInfo.NumDx = 2;
				if (ResultSettings.TypeResults == TypeResults.ReactionSupports || ResultSettings.TypeResults == TypeResults.ReactionNodes || ResultSettings.TypeResults == TypeResults.Plates || ResultSettings.TypeResults == TypeResults.StressesInGridNodes) {
					rsInfo.NumDx = 0;
				}
				rsInfo.Phase = 0;

				ItemResults itemResults = new ItemResults(rsInfo.NumVal, ResultSettings.TypeResults);
				IList<int> sectIdent = new List<int>();

				IList<IIdentSection> pDx = new List<IIdentSection>();
				int position = 0;
				// pDx, pVal and sectIdent are filled by separate walks over the same unmodified
				// dictionary. These walks enumerate in the same order, so entry k of each
				// describes the same section.
				foreach (KeyValuePair<Result2DVectorData.IdentNode, Result2DVectorData> item in nodeAverageValues) {
					FemIdent fmIdent = new FemIdent();
					fmIdent.Elem = item.Value.Ident.Elem;
					fmIdent.Node = item.Value.Ident.IdNode;
					pDx.Add(fmIdent);
				}
				int numVal = GetNumVal();
				int numCaseVal = numVal * readerSolverK2Files.NumLC;
				float[] pVal = new float[nodeAverageValues.Count * numCaseVal];
				position = 0;
				foreach (KeyValuePair<Result2DVectorData.IdentNode, Result2DVectorData> item in nodeAverageValues) {
					for (int loadCase = 0; loadCase < readerSolverK2Files.NumLC; loadCase++) {
						float[] values = new float[numVal];
						for (int i = 0; i < numVal; i++) {
							values[i] = item.Value.SumaValues[loadCase * numVal + i];
						}

						// For each load case the slice of numVal values is copied, so
						// CalculateDimensional_Magnitudes can rewrite it in place before it goes
						// into pVal.
						if (ResultSettings.ResultsSettingsGlobal.TypeForces == TypeForces.AbsoluteValuesForcesAndMomentsOnly) {
							CalculateDimensional_Magnitudes(ref values);
						}
						for (int i = 0; i < numVal; i++) {
							// The layout is section, then load case, then value. Example: numVal 8
							// and three load cases put section 2, case 1, value 4 at 2 * 24 + 1 *
							// 8 + 4 = 60.
							pVal[position * numVal * readerSolverK2Files.NumLC + loadCase * numVal + i] = values[i];
						}
					}
					// Two ints per section, element then node, so sectIdent ends up with twice as
					// many entries as there are sections.
					sectIdent.Add(item.Value.Ident.Elem);
					sectIdent.Add(item.Value.Ident.IdNode);
					position++;
				}

				itemResults.AddResults(rsInfo, pVal, pDx, sectIdent);
				resultsStorage.AddItemResults(itemStruct,  itemResults);
			}
		}

		/// <summary>
		/// Stores node deformations for each selected 2D item separately: a fresh node table per
		/// item, six values per node from GetNumVal, and no magnitude conversion. Items without a
		/// 2D mapping are stored with zero sections.
		/// </summary>
		private void ReadResultsNodeDeformation(IResultsStorage resultsStorage, IStructuralModel structuralModel, AnalysisModel.IAnalysisModel analysisModel) {
			int numberSelItems = ResultSettings.SelectionItemList.List.Count;

			for (int inxSelItem = 0; inxSelItem < numberSelItems; inxSelItem++) {
				IDictionary<int, Result2DVectorData> resNodes = new Dictionary<int, Result2DVectorData>();

				IModelItem itemStruct = ResultSettings.SelectionItemList.List[inxSelItem];
				ResultsStoringInfo rsInfo = new ResultsStoringInfo();
				GetResultsMember2DDeformation(itemStruct, resNodes, analysisModel);
				rsInfo.NumVal = GetNumVal();

				rsInfo.ItemStruct = itemStruct;
				rsInfo.NumCase = readerSolverK2Files.NumLC;
				rsInfo.NumSection = resNodes.Count;
				rsInfo.NumDx = 2;
				if (ResultSettings.TypeResults == TypeResults.ReactionSupports || ResultSettings.TypeResults == TypeResults.ReactionNodes || ResultSettings.TypeResults == TypeResults.Plates || ResultSettings.TypeResults == TypeResults.StressesInGridNodes) {
					rsInfo.NumDx = 0;
				}
				rsInfo.Phase = 0;

				ItemResults itemResults = new ItemResults(rsInfo.NumVal, ResultSettings.TypeResults);
				IList<int> sectIdent = new List<int>();

				IList<IIdentSection> pDx = new List<IIdentSection>();
				int position = 0;
				foreach (KeyValuePair<int, Result2DVectorData> item in resNodes) {
					FemIdent fmIdent = new FemIdent();
					fmIdent.Elem = item.Value.Ident.Elem;
					fmIdent.Node = item.Value.Ident.IdNode;
					pDx.Add(fmIdent);
				}
				int numVal = GetNumVal();
				int numCaseVal = numVal * readerSolverK2Files.NumLC;
				float[] pVal = new float[resNodes.Count * numCaseVal];
				position = 0;
				foreach (KeyValuePair<int, Result2DVectorData> item in resNodes) {
					for (int loadCase = 0; loadCase < readerSolverK2Files.NumLC; loadCase++) {
						float[] values = new float[numVal];
						for (int i = 0; i < numVal; i++) {
							values[i] = item.Value.SumaValues[loadCase * numVal + i];
						}
						for (int i = 0; i < numVal; i++) {
							pVal[position * numVal * readerSolverK2Files.NumLC + loadCase * numVal + i] = values[i];
						}
					}
					sectIdent.Add(item.Value.Ident.Elem);
					sectIdent.Add(item.Value.Ident.IdNode);
					position++;
				}

				itemResults.AddResults(rsInfo, pVal, pDx, sectIdent);
				resultsStorage.AddItemResults(itemStruct, itemResults);
			}
		}

		/// <summary>
		/// Handles the non-averaged 2D locations item by item. For the three maximum locations the
		/// tables are cleared before each item, so an item's results never include another item's.
		/// Only IElement2D items are read and stored, and each gets its own sections after
		/// CalcAverageFinalResultsMember2D.
		/// </summary>
		private void ReadResultsNodeNoAvg(IResultsStorage resultsStorage, IStructuralModel structuralModel, AnalysisModel.IAnalysisModel analysisModel, bool readStress) {
			int numberSelItems = ResultSettings.SelectionItemList.List.Count;

			IDictionary<int, Result2DVectorData> resNodes = new Dictionary<int, Result2DVectorData>();
			IDictionary<Result2DVectorData.IdentNode, Result2DVectorData> nodeAverageValues = new Dictionary<Result2DVectorData.IdentNode, Result2DVectorData>(resNodes.Count);
			for (int inxSelItem = 0; inxSelItem < numberSelItems; inxSelItem++) {
				switch (ResultSettings.ResultsSettingsGlobal.Location) {
					case Results2DLocation.MaximumResultsAtPlates: {
						resNodes.Clear();
						nodeAverageValues.Clear();
					break;
					}
					case Results2DLocation.MaximumResultsAtEccentricity: {
						resNodes.Clear();
						nodeAverageValues.Clear();
					break;
					}
					case Results2DLocation.MaximumResultsAtPlatesAndEccentricity: {
						resNodes.Clear();
						nodeAverageValues.Clear();
					break;
					}
				}
				IModelItem itemStruct = ResultSettings.SelectionItemList.List[inxSelItem];
				if (itemStruct is IElement2D) {
					ResultsStoringInfo rsInfo = new ResultsStoringInfo();
					rsInfo.NumVal = GetNumVal();
					GetResultsMember2D(itemStruct, resNodes, nodeAverageValues, analysisModel, readStress);
					CalcAverageFinalResultsMember2D(itemStruct, resNodes, nodeAverageValues, analysisModel);

					rsInfo.ItemStruct = itemStruct;
					rsInfo.NumCase = readerSolverK2Files.NumLC;
					rsInfo.NumSection = nodeAverageValues.Count;
					rsInfo.NumDx = 2;
					if (ResultSettings.TypeResults == TypeResults.ReactionSupports || ResultSettings.TypeResults == TypeResults.ReactionNodes || ResultSettings.TypeResults == TypeResults.Plates || ResultSettings.TypeResults == TypeResults.StressesInGridNodes) {
						rsInfo.NumDx = 0;
					}
					rsInfo.Phase = 0;

					ItemResults itemResults = new ItemResults(rsInfo.NumVal, ResultSettings.TypeResults);
					IList<int> sectIdent = new List<int>();

					IList<IIdentSection> pDx = new List<IIdentSection>();
					int position = 0;
					foreach (KeyValuePair<Result2DVectorData.IdentNode, Result2DVectorData> item in nodeAverageValues) {
						FemIdent fmIdent = new FemIdent();
						fmIdent.Elem = item.Value.Ident.Elem;
						fmIdent.Node = item.Value.Ident.IdNode;
						pDx.Add(fmIdent);
					}
					int numVal = GetNumVal();
					int numCaseVal = numVal * readerSolverK2Files.NumLC;
					float[] pVal = new float[nodeAverageValues.Count * numCaseVal];
					position = 0;
					foreach (KeyValuePair<Result2DVectorData.IdentNode, Result2DVectorData> item in nodeAverageValues) {
						for (int loadCase = 0; loadCase < readerSolverK2Files.NumLC; loadCase++) {
							float[] values = new float[numVal];
							for (int i = 0; i < numVal; i++) {
								values[i] = item.Value.SumaValues[loadCase * numVal + i];
							}

							if (ResultSettings.ResultsSettingsGlobal.TypeForces == TypeForces.AbsoluteValuesForcesAndMomentsOnly) {
								CalculateDimensional_Magnitudes(ref values);
							}
							for (int i = 0; i < numVal; i++) {
								pVal[position * numVal * readerSolverK2Files.NumLC + loadCase * numVal + i] = values[i];
							}
						}
						sectIdent.Add(item.Value.Ident.Elem);
						sectIdent.Add(item.Value.Ident.IdNode);
						position++;
					}

					itemResults.AddResults(rsInfo, pVal, pDx, sectIdent);
					resultsStorage.AddItemResults(itemStruct, itemResults);
				}
			}
		}

		/// <summary>
		/// Accumulates one 2D item's node results into the tables chosen by the location.
		/// MaximumResultsAtPlates sums each FEM element's first NumberOfNodes results under the
		/// element id. MaximumResultsAtEccentricity adds every result directly to nodeAverageValues
		/// without summing. AverageResultsAtNodes and MaximumResultsAtPlatesAndEccentricity sum
		/// under the node id, and the latter tags each entry with the last FEM element that touched
		/// it. Items without a 2D mapping add nothing.
		/// </summary>
		private void GetResultsMember2D(IModelItem itemStruct, IDictionary<int, Result2DVectorData> resNodes, IDictionary<Result2DVectorData.IdentNode, Result2DVectorData> nodeAverageValues, AnalysisModel.IAnalysisModel analysisModel, bool readStress) {
			int numVal = GetNumVal();
			if (!analysisModel.MapStructuralElem2D.ContainsKey(itemStruct.Id)) {
				return;
			}
			IList<IFemElement2D> femelements = analysisModel.MapStructuralElem2D[itemStruct.Id];
			analysisModel.MapStructuralElem2D.TryGetValue(itemStruct.Id, out femelements);

			foreach (IFemElement2D ment2 in femelements) {
				IList<SolverK2Files.Results2DK2> results = null;
				if (readStress) {
					results = readerSolverK2Files.ReadAllNodesForElemStress(ment2); // temporal solution
				} else {
					results = readerSolverK2Files.ReadAllNodesForElemInternalForces(ment2); // temporal solution
				}
				switch (ResultSettings.ResultsSettingsGlobal.Location) {
					case Results2DLocation.MaximumResultsAtPlates: {
						for (int inod = 0; inod < ment2.NumberOfNodes; inod++) {
							Result2DVectorData result2DVectorData;
							// Result2DVectorData is a struct. The sums land in the array that this
							// copy shares with the stored one, but the NumValues increment lives
							// only in the local copy. It must be written back, or the later
							// division would use the old count.
							if (resNodes.TryGetValue(results[inod].Elem, out result2DVectorData)) {
								result2DVectorData.NumValues++;
								result2DVectorData.Add(results[inod].Val);
								resNodes[results[inod].Elem] = result2DVectorData;
							} else {
								result2DVectorData = new Result2DVectorData(readerSolverK2Files.NumLC * numVal);
								result2DVectorData.NumValues = 1;
								result2DVectorData.Ident.Elem = results[inod].Elem; 
								result2DVectorData.Ident.IdNode = 0; // not used
								result2DVectorData.NumValues = 1;
								result2DVectorData.Add(results[inod].Val);
								resNodes.Add(results[inod].Elem, result2DVectorData);
							}
						}
						break;
					}
					case Results2DLocation.MaximumResultsAtEccentricity: {
						for (int inod = 0; inod < results.Count; inod++) {
							// IdentNode is a class without equality members, so each new instance
							// is a distinct dictionary key and Add never meets a duplicate.
							Result2DVectorData.IdentNode nodIdent = new Result2DVectorData.IdentNode() {
							};
							Result2DVectorData result2DVectorData = new Result2DVectorData(readerSolverK2Files.NumLC * numVal);
							result2DVectorData.NumValues = 1;
							result2DVectorData.Ident.Elem = results[inod].Elem;
							result2DVectorData.Ident.IdNode = results[inod].Node;
							result2DVectorData.NumValues = 1;
							result2DVectorData.Add(results[inod].Val);

							nodeAverageValues.Add(nodIdent, result2DVectorData);
						}
						break;
					}
					case Results2DLocation.AverageResultsAtNodes: {
						if (results != null) {
							for (int inod = 0; inod < results.Count; inod++) {
								Result2DVectorData result2DVectorData;
								// Example: node 7 reached from three FEM elements ends with
								// NumValues 3 and the sum of three value arrays, which CalcAverage
								// later divides by 3.
								if (resNodes.TryGetValue(results[inod].Node, out result2DVectorData)) {
									result2DVectorData.NumValues++;
									result2DVectorData.Add(results[inod].Val);
									result2DVectorData.Ident.Elem = 0; // not used
									result2DVectorData.Ident.IdNode = results[inod].Node;
									resNodes[results[inod].Node] = result2DVectorData;
								} else {
									result2DVectorData = new Result2DVectorData(readerSolverK2Files.NumLC * numVal);
									result2DVectorData.NumValues = 1;
									result2DVectorData.Ident.Elem = 0; // not used
									result2DVectorData.Ident.IdNode = results[inod].Node;
									result2DVectorData.NumValues = 1;
									result2DVectorData.Add(results[inod].Val);
									resNodes.Add(results[inod].Node, result2DVectorData);
								}
							}
						}
						break;
					}
					case Results2DLocation.MaximumResultsAtPlatesAndEccentricity: {
						if (results != null) {
							for (int inod = 0; inod < results.Count; inod++) {
								Result2DVectorData result2DVectorData;
								if (resNodes.TryGetValue(results[inod].Node, out result2DVectorData)) {
									result2DVectorData.NumValues++;
									result2DVectorData.Add(results[inod].Val);
									result2DVectorData.Ident.Elem = ment2.ID;
									result2DVectorData.Ident.IdNode = results[inod].Node;
									resNodes[results[inod].Node] = result2DVectorData;
								} else {
									result2DVectorData = new Result2DVectorData(readerSolverK2Files.NumLC * numVal);
									result2DVectorData.NumValues = 1;
									result2DVectorData.Ident.Elem = ment2.ID;
									result2DVectorData.Ident.IdNode = results[inod].Node;
									result2DVectorData.NumValues = 1;
									result2DVectorData.Add(results[inod].Val);
									resNodes.Add(results[inod].Node, result2DVectorData);
								}
							}
						}
						break;
					}
				}
			}
		}
		/// <summary>
		/// Static node-averaged stress reader for one structural item. The reader is passed in, and
		/// eight values per load case are fixed rather than taken from the settings. It sums per
		/// node id across the item's FEM elements and divides every entry at the end. resNodes
		/// should therefore start empty, because entries already in it would be divided as well.
		/// </summary>
		public static void GetStressMember2D(SolverK2Files readerSolverK2Files, int itemStructId, IDictionary<int, Result2DVectorData> resNodes, AnalysisModel.IAnalysisModel analysisModel) {
			int numVal = 8;
			if (!analysisModel.MapStructuralElem2D.ContainsKey(itemStructId)) {
				return;
			}
			IList<IFemElement2D> femelements = analysisModel.MapStructuralElem2D[itemStructId];
			analysisModel.MapStructuralElem2D.TryGetValue(itemStructId, out femelements);

			foreach (IFemElement2D ment2 in femelements) {
				IList<SolverK2Files.Results2DK2> results = null;
				results = readerSolverK2Files.ReadAllNodesForElemStress(ment2);
				if (results != null) {
					for (int inod = 0; inod < results.Count; inod++) {
						Result2DVectorData result2DVectorData;
						if (resNodes.TryGetValue(results[inod].Node, out result2DVectorData)) {
							result2DVectorData.NumValues++;
							result2DVectorData.Add(results[inod].Val);
							result2DVectorData.Ident.Elem = 0; // not used
							result2DVectorData.Ident.IdNode = results[inod].Node;
							resNodes[results[inod].Node] = result2DVectorData;
						} else {
							result2DVectorData = new Result2DVectorData(readerSolverK2Files.NumLC * numVal);
							result2DVectorData.NumValues = 1;
							result2DVectorData.Ident.Elem = 0; // not used
							result2DVectorData.Ident.IdNode = results[inod].Node;
							result2DVectorData.NumValues = 1;
							result2DVectorData.Add(results[inod].Val);
							resNodes.Add(results[inod].Node, result2DVectorData);
						}
					}
				}
			}
			foreach (KeyValuePair<int, Result2DVectorData> item in resNodes) {
				item.Value.CalcAverage();
			}
		}
		/// <summary>
		/// Same as GetStressMember2D but reads internal forces for each FEM element. The eight
		/// values and the rule that resNodes starts empty apply here too.
		/// </summary>
		public static void GetForcesMember2D(SolverK2Files readerSolverK2Files, int itemStructId, IDictionary<int, Result2DVectorData> resNodes, AnalysisModel.IAnalysisModel analysisModel) {
			int numVal = 8;
			if (!analysisModel.MapStructuralElem2D.ContainsKey(itemStructId)) {
				return;
			}
			IList<IFemElement2D> femelements = analysisModel.MapStructuralElem2D[itemStructId];
			analysisModel.MapStructuralElem2D.TryGetValue(itemStructId, out femelements);

			foreach (IFemElement2D ment2 in femelements) {
				IList<SolverK2Files.Results2DK2> results = null;
				results = readerSolverK2Files.ReadAllNodesForElemInternalForces(ment2);
				if (results != null) {
					for (int inod = 0; inod < results.Count; inod++) {
						Result2DVectorData result2DVectorData;
						if (resNodes.TryGetValue(results[inod].Node, out result2DVectorData)) {
							result2DVectorData.NumValues++;
							result2DVectorData.Add(results[inod].Val);
							result2DVectorData.Ident.Elem = 0; // not used
							result2DVectorData.Ident.IdNode = results[inod].Node;
							resNodes[results[inod].Node] = result2DVectorData;
						} else {
							result2DVectorData = new Result2DVectorData(readerSolverK2Files.NumLC * numVal);
							result2DVectorData.NumValues = 1;
							result2DVectorData.Ident.Elem = 0; // not used
							result2DVectorData.Ident.IdNode = results[inod].Node;
							result2DVectorData.NumValues = 1;
							result2DVectorData.Add(results[inod].Val);
							resNodes.Add(results[inod].Node, result2DVectorData);
						}
					}
				}
			}
			foreach (KeyValuePair<int, Result2DVectorData> item in resNodes) {
				item.Value.CalcAverage();
			}

		}

		/// <summary>
		/// Collects each distinct node id of the item's FEM elements, then reads one deformation
		/// result per node. The table is keyed by the node returned in the result, while the ident
		/// keeps the requested id. Dictionary.Add throws if two results return the same node.
		/// </summary>
		private void GetResultsMember2DDeformation(IModelItem itemStruct, IDictionary<int, Result2DVectorData> resNodes, AnalysisModel.IAnalysisModel analysisModel) {
			int numVal = GetNumVal();
			IList<IFemElement2D> femelements = null;
			if (analysisModel.MapStructuralElem2D.TryGetValue(itemStruct.Id, out femelements)) {
				// Used as a set: only the keys matter, and TryGetValue filters out nodes shared by
				// neighbouring elements.
				Dictionary<int, bool> allNodes = new Dictionary<int, bool>();
				foreach (IFemElement2D ment2 in femelements) {
					for (int inod = 0; inod < ment2.NumberOfNodes; inod++) {
						bool ba = true;
						int nodId = ment2.GetIdNodeInOrder(inod);
						if (!allNodes.TryGetValue(nodId, out ba))
							allNodes.Add(nodId, ba);
					}
				}

				foreach (KeyValuePair<int, bool> item in allNodes) {
					SolverK2Files.Results2DK2 results = null;
					results = readerSolverK2Files.ReadAllNodesForElemDeformation(item.Key);
					if (results != null) {
						Result2DVectorData result2DVectorData = new Result2DVectorData(readerSolverK2Files.NumLC * numVal);
						result2DVectorData.NumValues = 1;
						result2DVectorData.Ident.Elem = results.Elem;
						result2DVectorData.Ident.IdNode = item.Key;
						result2DVectorData.NumValues = 1;
						result2DVectorData.Add(results.Val);
						resNodes.Add(results.Node, result2DVectorData);
					}
				}
			}
		}

		/// <summary>
		/// Turns the summed tables into the final per-section table. MaximumResultsAtPlates
		/// averages each element sum and keys it by element. AverageResultsAtNodes averages each
		/// node sum and adds a copy with its own array. MaximumResultsAtPlatesAndEccentricity
		/// averages per node, then adds one copy for each FEM element and node of itemStruct, so a
		/// node shared by two elements appears twice with the same values.
		/// MaximumResultsAtEccentricity has no case here, because its entries were already added
		/// unsummed.
		/// </summary>
		private void CalcAverageFinalResultsMember2D(IModelItem itemStruct, IDictionary<int, Result2DVectorData> resNodes, IDictionary<Result2DVectorData.IdentNode, Result2DVectorData> nodeAverageValues, AnalysisModel.IAnalysisModel analysisModel) {
			int numVal = GetNumVal();
			switch (ResultSettings.ResultsSettingsGlobal.Location) {
				case Results2DLocation.MaximumResultsAtPlates: {
					foreach (KeyValuePair<int, Result2DVectorData> item in resNodes) {
						Result2DVectorData.IdentNode nodeIdent = new Result2DVectorData.IdentNode();
						nodeIdent.Elem = item.Key;
						nodeIdent.IdNode = 0;

						Result2DVectorData result2DVectorData = item.Value;
						// CalcAverage divides the shared array in place, so the stored value is
						// the average even though result2DVectorData is a copy.
						result2DVectorData.CalcAverage();
						nodeAverageValues[nodeIdent] = result2DVectorData;
					}
					break;
				}
				case Results2DLocation.AverageResultsAtNodes: {
					foreach (KeyValuePair<int, Result2DVectorData> item in resNodes) {
						item.Value.CalcAverage();
						Result2DVectorData.IdentNode nodeIdent = new Result2DVectorData.IdentNode();
						nodeIdent.Elem = 0;
						nodeIdent.IdNode = item.Key;
						Result2DVectorData result2DVectorData = new Result2DVectorData(readerSolverK2Files.NumLC * numVal);
						result2DVectorData.Ident.Elem = 0;
						result2DVectorData.Ident.IdNode = item.Key;
						// The copy gets a fresh array, so later changes to resNodes entries do not
						// reach nodeAverageValues.
						Array.Copy(item.Value.SumaValues, result2DVectorData.SumaValues, readerSolverK2Files.NumLC * numVal);
						nodeAverageValues.Add(nodeIdent, result2DVectorData);
					}
					break;
				}
				case Results2DLocation.MaximumResultsAtPlatesAndEccentricity: {
					foreach (KeyValuePair<int, Result2DVectorData> item in resNodes) {
						item.Value.CalcAverage();
					}
					foreach (IFemElement2D ment2 in analysisModel.MapStructuralElem2D[itemStruct.Id]) {
						for (int inod = 0; inod < ment2.NumberOfNodes; inod++) {
							int nodId = ment2.GetIdNodeInOrder(inod);
							Result2DVectorData.IdentNode nodeIdent = new Result2DVectorData.IdentNode();
							nodeIdent.Elem = ment2.ID;
							nodeIdent.IdNode = nodId;
							Result2DVectorData result2DVectorData;
							if (resNodes.TryGetValue(nodId, out result2DVectorData)) {
								Result2DVectorData result2DVectorData1 = new Result2DVectorData(readerSolverK2Files.NumLC * numVal);
								result2DVectorData1.Ident.Elem = nodeIdent.Elem;
								result2DVectorData1.Ident.IdNode = nodeIdent.IdNode;
								Array.Copy(result2DVectorData.SumaValues, result2DVectorData1.SumaValues, readerSolverK2Files.NumLC * numVal);
								nodeAverageValues.Add(nodeIdent, result2DVectorData1);
							}
						}
					}
					break;
				}
			}
		}

		/// <summary>
		/// Values per load case for the current result type. InternalForce2D and Stress2D use 10
		/// only with AllComponentsAndMagnitudes and 8 otherwise. Types not listed, including Plates
		/// and StressesInGridNodes, give 0, which leaves the buffers built from it empty.
		/// </summary>
		private int GetNumVal() {
			switch (ResultSettings.TypeResults) {
				case TypeResults.ReactionSupports:
				case TypeResults.ReactionNodes: {
				return 6;
				}
				case TypeResults.InternalForce2D:
				case TypeResults.Stress2D: {
					switch (ResultSettings.ResultsSettingsGlobal.TypeForces) {
						case TypeForces.AllComponents: return 8;
						case TypeForces.AllComponentsAndMagnitudes: return 10;
						case TypeForces.AbsoluteValuesForcesAndMomentsOnly: return 8;
						default:
						return 8;
					}
				}
				case TypeResults.DeformationNodes: {
				return 6;
				}
				case TypeResults.Criteria2D: {
				return 2;
				}
				case TypeResults.ContactStress: {
				return 3;
				}
				case TypeResults.UC2D: {
				return 2;
				}
				default : return 0;
			}
		}

		/// <summary>
		/// Maps a selected model item to the solver entities whose results belong to it. For 1D
		/// results at stage 0 it gives one entry per FEM element of each constituent element; at
		/// other stages, one per constituent element with a stage id. Reaction-type results give
		/// support or line nodes, and InternalForcesNLA gives FEM elements with their physical
		/// type. Other result types give an empty list.
		/// </summary>
		public static List<ResObjectSelectItem> GetResultsObjectSelection(IStructuralModel structuralModel, IResultsSettings ResultSettings, AnalysisModel.IAnalysisModel analysisModel, IModelItem itemSel) {
			List<ResObjectSelectItem> returnVal = new List<ResObjectSelectItem>();
			switch (ResultSettings.TypeResults) {
				case TypeResults.InternalForces1D:
				case TypeResults.Stresses1D: {
				// numMax stays 0 when no structural model is passed, and GetElementStageId then
				// receives 0.
				int numMax = 0;
				if (structuralModel != null) {
					numMax = StructuralAnalysisSimple.GetMaxElemId(structuralModel.ContainerStorage.GetContainer<IMember1D>());
				}
				IMember1D member1D = itemSel as IMember1D;
				if (member1D != null) {
					foreach (IElement1D constitElem in member1D.Elements1D) {
						if (ResultSettings.Stage == 0) {
							if (analysisModel.MapStructuralElem1D.ContainsKey((constitElem as IModelItem).Id)) {
								IList<IFemElement1D> members1D = analysisModel.MapStructuralElem1D[(constitElem as IModelItem).Id];
								for (int inx = 0; inx < members1D.Count; inx++) {
									ResObjectSelectItem rs = new ResObjectSelectItem(itemSel);
									rs.InxInSolver = members1D[inx].ID;
									rs.LengthElem = members1D[inx].Length;
									rs.ElemId = (constitElem as IModelItem).Id;
									returnVal.Add(rs);
								}
							}
						} else {
							int inxInSolver = StructuralAnalysisSimple.GetElementStageId((constitElem as IModelItem).Id, numMax, ResultSettings.Stage);
							ResObjectSelectItem rs = new ResObjectSelectItem(itemSel);
							rs.InxInSolver = inxInSolver;
							rs.LengthElem = constitElem.Segment.GetLength();
							rs.ElemId = (constitElem as IModelItem).Id;
							returnVal.Add(rs);
						}
					}
				}
				break;
				}
				case TypeResults.ReactionSupports:
				case TypeResults.ReactionNodes:
				case TypeResults.Plates:
				case TypeResults.StressesInGridNodes: {
				// A line support yields its nodes in chain order: the begin node of the first FEM
				// element, then the end node of each one, so n FEM elements give n + 1 entries.
				if (itemSel is ILineSupportSegment) {
					ILineSupportSegment lineSupport = itemSel as  ILineSupportSegment;
					ISegment3D seg = lineSupport.GeoSegment;
					IContainer<IMember1D> membStore = structuralModel.ContainerStorage.GetContainer<IMember1D>();
					IElement1D retMember = null;
					foreach (KeyValuePair<int, IMember1D> item in membStore.GetElements()) {
						// Finds the 1D element whose segment is the support's geometric segment by
						// comparing model item ids, scanning members until the first match.
						retMember = item.Value.Elements1D.FirstOrDefault(e => (e.Segment as IModelItem).Id == (seg as IModelItem).Id);
						if (retMember != null) {
							break;
						}

					}

					IList<IFemElement1D> ents = null;
					analysisModel.MapStructuralElem1D.TryGetValue((retMember as IModelItem).Id, out ents);

					bool firstNode = true;
					foreach (IFemElement1D elem in ents) {
						if (firstNode) {
							IPoint3D nod;
							analysisModel.MapedNodes.TryGetValue(elem.IdBeginNode, out nod);

							int nodId = elem.IdBeginNode; // ?Id_node in K2
							// direction RBE
							AnalysisModelK2 iamK = analysisModel as AnalysisModelK2;
							// A node listed in an Rbe2's GridNodes is replaced by that Rbe2's
							// GridNode. The break leaves only the inner loop, so when two Rbe2
							// entries both list the node, the later one wins.
							foreach (Rbe2 rbe in iamK.Rbes) {
								foreach (int res in rbe.GridNodes) {
									if (res == elem.IdBeginNode) {
										nodId = rbe.GridNode;
										break;
									}
								}
							}

							ResObjectSelectItem rs1 = new ResObjectSelectItem((nod as Point3D) as IModelItem) {
								ElemId = nodId,
								MasterItem = itemSel,
								InxInSolver = nodId
							};
							returnVal.Add(rs1);
							firstNode = false;
						}
						analysisModel.MapedNodes.TryGetValue(elem.IdEndNode, out IPoint3D nod1);
						// direction RBE
						int idEndNode = elem.IdEndNode; // ?Id_node in K2
						AnalysisModelK2 iamK1 = analysisModel as AnalysisModelK2;
						foreach (Rbe2 rbe in iamK1.Rbes) {
							foreach (int res in rbe.GridNodes) {
								if (res == elem.IdEndNode) {
									idEndNode = rbe.GridNode;
									break;
								}
							}
						}
						ResObjectSelectItem rs2 = new ResObjectSelectItem((nod1 as Point3D) as IModelItem) {
							ElemId = idEndNode,
							MasterItem = itemSel,
							InxInSolver = idEndNode
						};
						returnVal.Add(rs2);
					}
				} else if (itemSel is IPointSupportNode) {
					ISinglePointConstraint singlePC = null;
					// Only the first group of MapSinglePointConstraint is searched, keyed by the
					// support's model item id.
					if (analysisModel.MapSinglePointConstraint != null && analysisModel.MapSinglePointConstraint.Any()) {
						KeyValuePair<int, IDictionary<int, ISinglePointConstraint>> paretnt = analysisModel.MapSinglePointConstraint.First();
						paretnt.Value.TryGetValue((itemSel as IModelItem).Id, out singlePC);
					}

					if (singlePC != null) {
						// If any of the six directions is flexible, the entry comes from the first
						// spring whose Node0 is the constraint node. If no spring matches, no
						// entry is added.
						if ((itemSel as ISupportGeneral).SupportTypeX == SupportTypeInDirrection.Flexible ||
							(itemSel as ISupportGeneral).SupportTypeY == SupportTypeInDirrection.Flexible ||
							(itemSel as ISupportGeneral).SupportTypeZ == SupportTypeInDirrection.Flexible ||
							(itemSel as ISupportGeneral).SupportTypeRX == SupportTypeInDirrection.Flexible ||
							(itemSel as ISupportGeneral).SupportTypeRY == SupportTypeInDirrection.Flexible ||
							(itemSel as ISupportGeneral).SupportTypeRZ == SupportTypeInDirrection.Flexible) {
							foreach (ISpring spring in analysisModel.Springs) {
								if (singlePC.IdNode == spring.Node0) {
									ResObjectSelectItem rs2 = new ResObjectSelectItem((analysisModel.MapedNodes[spring.Node0] as Point3D) as IModelItem) {
										MasterItem = itemSel,
										InxInSolver = spring.Node0,
										ElemId = spring.Node0

									};
									returnVal.Add(rs2);
									break;
								}
							}
						} else {
							ResObjectSelectItem rs2 = new ResObjectSelectItem((analysisModel.MapedNodes[singlePC.IdNode] as Point3D) as IModelItem) {
								MasterItem = itemSel,
								InxInSolver = singlePC.IdNode,
								ElemId = singlePC.IdNode
							};
							returnVal.Add(rs2);
						}
					} else {
						// Without a mapped constraint, the support's node is matched against the
						// constraint list by id. Such entries carry neither MasterItem nor ElemId.
						Point3D st = (itemSel as IPointSupportNode).Node as Point3D;
						foreach (ISinglePointConstraint item in analysisModel.SinglePointsConstraint) {
							if (st.Id == item.IdNode) {
								ResObjectSelectItem rs2 = new ResObjectSelectItem((analysisModel.MapedNodes[item.IdNode] as Point3D) as IModelItem) {
									InxInSolver = item.IdNode
								};
								returnVal.Add(rs2);
								break;
							}
						}
					}
				} else if (itemSel is Point3D) {
					// A bare point can yield up to two entries: the first constraint at it and the
					// first spring at it.
					Point3D st = itemSel as Point3D;
					foreach (ISinglePointConstraint item in analysisModel.SinglePointsConstraint) {
						if (st.Id == item.IdNode) {
							ResObjectSelectItem rs1 = new ResObjectSelectItem((analysisModel.MapedNodes[item.IdNode] as Point3D) as IModelItem) {
								InxInSolver = item.IdNode
							};
							returnVal.Add(rs1);
							break;
						}
					}
					foreach (ISpring item in analysisModel.Springs) {
						if (st.Id == item.Node0) {
							ResObjectSelectItem rs2 = new ResObjectSelectItem((analysisModel.MapedNodes[item.Node0] as Point3D) as IModelItem) {
								InxInSolver = item.Node0
							};
							returnVal.Add(rs2);
							break;
						}
					}
				} else if (itemSel is PointOnLine) {
					// Finds the point support whose Node is this very object, compared by
					// reference. It then follows the same constraint and spring rules as a point
					// support, but sets no ElemId.
					IPointSupportNode itemStruct1 = structuralModel.ContainerStorage.GetContainer<IPointSupportNode>().GetElements().Values.FirstOrDefault(it => (object)it.Node == (object)itemSel);
					if (itemStruct1 != null) {
						var pointsId = analysisModel.MapSinglePointConstraint.First();
						pointsId.Value.TryGetValue((itemStruct1 as IModelItem).Id, out ISinglePointConstraint singlePC);
						if (singlePC != null) {
							if ((itemStruct1 as ISupportGeneral).SupportTypeX == SupportTypeInDirrection.Flexible ||
								(itemStruct1 as ISupportGeneral).SupportTypeY == SupportTypeInDirrection.Flexible ||
								(itemStruct1 as ISupportGeneral).SupportTypeZ == SupportTypeInDirrection.Flexible ||
								(itemStruct1 as ISupportGeneral).SupportTypeRX == SupportTypeInDirrection.Flexible ||
								(itemStruct1 as ISupportGeneral).SupportTypeRY == SupportTypeInDirrection.Flexible ||
								(itemStruct1 as ISupportGeneral).SupportTypeRZ == SupportTypeInDirrection.Flexible) {
								foreach (ISpring spring in analysisModel.Springs) {
									if (singlePC.IdNode == spring.Node0) {
										ResObjectSelectItem rs2 = new ResObjectSelectItem((analysisModel.MapedNodes[spring.Node0] as Point3D) as IModelItem) {
											MasterItem = itemSel,
											InxInSolver = spring.Node0
										};
										returnVal.Add(rs2);
										break;
									}
								}
							} else {
								ResObjectSelectItem rs2 = new ResObjectSelectItem((analysisModel.MapedNodes[singlePC.IdNode] as Point3D) as IModelItem) {
									MasterItem = itemSel,
									InxInSolver = singlePC.IdNode
								};
								returnVal.Add(rs2);
							}
						}
					}
				}
				break;
				}
				case TypeResults.InternalForcesNLA: {
				foreach (IElement1D constitElem in (itemSel as IMember1D).Elements1D) {
					if (analysisModel.MapStructuralElem1D.ContainsKey((constitElem as IModelItem).Id)) {
						IList<IFemElement1D> members1D = analysisModel.MapStructuralElem1D[(constitElem as IModelItem).Id];
						for (int inx = 0; inx < members1D.Count; inx++) {
							ResObjectSelectItem rs = new ResObjectSelectItem(itemSel);
							rs.IdPhysicalType1D = members1D[inx].IdPhysicalType1D;
							rs.InxInSolver = members1D[inx].ID;
							rs.LengthElem = members1D[inx].Length;
							rs.ElemId = (constitElem as IModelItem).Id;
							returnVal.Add(rs);
						}
					}
				}
				break;
				}
			}
			return returnVal;
		}

		/// <summary>
		/// Releases the shared reader. Afterwards readerSolverK2Files is null, so the instance must
		/// not be used for further reads.
		/// </summary>
		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing) {
			if (!disposed) {
				if (disposing) {
					if (readerSolverK2Files != null) {
						readerSolverK2Files.Dispose();
						readerSolverK2Files = null;
					}
				}
			}
			disposed = true;
		}
		#region StressCriteria2D
		/// <summary>
		/// Averaged path for Criteria2D, UC2D and ContactStress. Like ReadResultsNodeAvg, it sums
		/// and averages over the whole selection. Each item then keeps only the entries whose node
		/// belongs to it, found through AnalysisModelOperation.MemberNodes, so a shared node
		/// appears in every item that has it.
		/// </summary>
		private void ReadStressNodeAvg(IResultsStorage resultsStorage, IStructuralModel structuralModel, AnalysisModel.IAnalysisModel analysisModel) {
			int numberSelItems = ResultSettings.SelectionItemList.List.Count;

			IDictionary<int, Result2DVectorData> resNodes = new Dictionary<int, Result2DVectorData>();
			IDictionary<Result2DVectorData.IdentNode, Result2DVectorData> nodeAverageValues = new Dictionary<Result2DVectorData.IdentNode, Result2DVectorData>(resNodes.Count);
			for (int inxSelItem = 0; inxSelItem < numberSelItems; inxSelItem++) {
				IModelItem itemStruct = ResultSettings.SelectionItemList.List[inxSelItem];
				GetStressCriteriaMember2D(itemStruct, resNodes, nodeAverageValues, analysisModel);
			}
			CalcAverageFinalResultsMember2D(null, resNodes, nodeAverageValues, analysisModel);
			// Floats per section: GetNumVal values for each load case. pVal below holds that many
			// for each kept node.
			int numberall = GetNumVal() * readerSolverK2Files.NumLC;
			for (int inxSelItem = 0; inxSelItem < numberSelItems; inxSelItem++) {
				IModelItem itemStruct = ResultSettings.SelectionItemList.List[inxSelItem];
				IList<int> nodesItemStruct = AnalysisModelOperation.MemberNodes(itemStruct.Id, analysisModel);
				IDictionary<Result2DVectorData.IdentNode, Result2DVectorData> nodeAverageValuesItem = SelectNodeAverageValuesItem(nodesItemStruct, nodeAverageValues);

				IList<IIdentSection> pDx = new List<IIdentSection>(nodeAverageValuesItem.Count);
				float[] pVal = new float[nodeAverageValuesItem.Count * numberall];
				IList<int> nodesElemIdent = new List<int>();
				SetDataSections(nodeAverageValuesItem, pDx, pVal, nodesElemIdent);

				ResultsStoringInfo rsInfo = new ResultsStoringInfo();
				rsInfo.NumVal = GetNumVal();
				rsInfo.ItemStruct = itemStruct;
				rsInfo.NumCase = readerSolverK2Files.NumLC;
				rsInfo.NumSection = nodeAverageValuesItem.Count;
				rsInfo.NumDx = 2;
				rsInfo.Phase = 0;

				ItemResults itemResults = new ItemResults(rsInfo.NumVal, ResultSettings.TypeResults);
				itemResults.AddResults(rsInfo, pVal, pDx, nodesElemIdent);
				resultsStorage.AddItemResults(itemStruct, itemResults);
			}
		}
		/// <summary>
		/// Fills pDx, pVal and sectIdent for the given table in the same section, load case, value
		/// layout as ReadResultsNodeAvg. pVal must already hold Count * numVal * NumLC floats, and
		/// the two lists are appended to.
		/// </summary>
		private void SetDataSections(IDictionary<Result2DVectorData.IdentNode, Result2DVectorData> nodeAverageValuesItem, IList<IIdentSection> pDx, float[] pVal, IList<int> sectIdent) {
			int numVal = GetNumVal();
			int position = 0;
			foreach (KeyValuePair<Result2DVectorData.IdentNode, Result2DVectorData> item in nodeAverageValuesItem) {
				FemIdent fmIdent = new FemIdent();
				fmIdent.Elem = item.Value.Ident.Elem;
				fmIdent.Node = item.Value.Ident.IdNode;
				pDx.Add(fmIdent);
			}
			position = 0;
			foreach (KeyValuePair<Result2DVectorData.IdentNode, Result2DVectorData> item in nodeAverageValuesItem) {
				for (int loadCase = 0; loadCase < readerSolverK2Files.NumLC; loadCase++) {
					float[] values = new float[numVal];
					for (int i = 0; i < numVal; i++) {
						values[i] = item.Value.SumaValues[loadCase * numVal + i];
					}

					if (ResultSettings.ResultsSettingsGlobal.TypeForces == TypeForces.AbsoluteValuesForcesAndMomentsOnly) {
						CalculateDimensional_Magnitudes(ref values);
					}
					for (int i = 0; i < numVal; i++) {
						pVal[position * numVal * readerSolverK2Files.NumLC + loadCase * numVal + i] = values[i];
					}
				}
				sectIdent.Add(item.Value.Ident.Elem);
				sectIdent.Add(item.Value.Ident.IdNode);
				position++;
			}
		}
		/// <summary>
		/// Keeps the entries whose node id is in the list. The keys and values are reused, so the
		/// result shares the value arrays of nodeAverageValues. Contains does a linear scan for
		/// each entry.
		/// </summary>
		private IDictionary<Result2DVectorData.IdentNode, Result2DVectorData> SelectNodeAverageValuesItem(IList<int> itemStructNodes, IDictionary<Result2DVectorData.IdentNode, Result2DVectorData> nodeAverageValues) {
			IDictionary<Result2DVectorData.IdentNode, Result2DVectorData> averageValuesItem = new Dictionary<Result2DVectorData.IdentNode, Result2DVectorData>();
			foreach (KeyValuePair<Result2DVectorData.IdentNode, Result2DVectorData> item in nodeAverageValues) {
				if (itemStructNodes.Contains(item.Key.IdNode)) {
					averageValuesItem.Add(item);
				}
			}
			return averageValuesItem;
		}
		/// <summary>
		/// Non-averaged counterpart of ReadStressNodeAvg, with the same per-item clearing as
		/// ReadResultsNodeNoAvg; only IElement2D items are stored.
		/// </summary>
		private void ReadStressNodeNoAvg(IResultsStorage resultsStorage, IStructuralModel structuralModel, AnalysisModel.IAnalysisModel analysisModel) {
			int numberSelItems = ResultSettings.SelectionItemList.List.Count;

			IDictionary<int, Result2DVectorData> resNodes = new Dictionary<int, Result2DVectorData>();
			IDictionary<Result2DVectorData.IdentNode, Result2DVectorData> nodeAverageValues = new Dictionary<Result2DVectorData.IdentNode, Result2DVectorData>(resNodes.Count);
			for (int inxSelItem = 0; inxSelItem < numberSelItems; inxSelItem++) {
				switch (ResultSettings.ResultsSettingsGlobal.Location) {
					case Results2DLocation.MaximumResultsAtPlates: {
						resNodes.Clear();
						nodeAverageValues.Clear();
					break;
					}
					case Results2DLocation.MaximumResultsAtEccentricity: {
						resNodes.Clear();
						nodeAverageValues.Clear();
					break;
					}
					case Results2DLocation.MaximumResultsAtPlatesAndEccentricity: {
						resNodes.Clear();
						nodeAverageValues.Clear();
					break;
					}
				}
				IModelItem itemStruct = ResultSettings.SelectionItemList.List[inxSelItem];
				if (itemStruct is IElement2D) {
					ResultsStoringInfo rsInfo = new ResultsStoringInfo();
					rsInfo.NumVal = GetNumVal();
					GetStressCriteriaMember2D(itemStruct, resNodes, nodeAverageValues, analysisModel);
					CalcAverageFinalResultsMember2D(itemStruct, resNodes, nodeAverageValues, analysisModel);

					rsInfo.ItemStruct = itemStruct;
					rsInfo.NumCase = readerSolverK2Files.NumLC;
					rsInfo.NumSection = nodeAverageValues.Count;
					rsInfo.NumDx = 2;
					if (ResultSettings.TypeResults == TypeResults.ReactionSupports) {
						rsInfo.NumDx = 0;
					}
					rsInfo.Phase = 0;

					ItemResults itemResults = new ItemResults(rsInfo.NumVal, ResultSettings.TypeResults);
					IList<int> sectIdent = new List<int>();

					IList<IIdentSection> pDx = new List<IIdentSection>();
					int position = 0;
					foreach (KeyValuePair<Result2DVectorData.IdentNode, Result2DVectorData> item in nodeAverageValues) {
						FemIdent fmIdent = new FemIdent();
						fmIdent.Elem = item.Value.Ident.Elem;
						fmIdent.Node = item.Value.Ident.IdNode;
						pDx.Add(fmIdent);
					}
					int numVal = GetNumVal();
					int numCaseVal = numVal * readerSolverK2Files.NumLC;
					float[] pVal = new float[nodeAverageValues.Count * numCaseVal];
					position = 0;
					foreach (KeyValuePair<Result2DVectorData.IdentNode, Result2DVectorData> item in nodeAverageValues) {
						for (int loadCase = 0; loadCase < readerSolverK2Files.NumLC; loadCase++) {
							float[] values = new float[numVal];
							for (int i = 0; i < numVal; i++) {
								values[i] = item.Value.SumaValues[loadCase * numVal + i];
							}

							if (ResultSettings.ResultsSettingsGlobal.TypeForces == TypeForces.AbsoluteValuesForcesAndMomentsOnly) {
								CalculateDimensional_Magnitudes(ref values);
							}
							for (int i = 0; i < numVal; i++) {
								pVal[position * numVal * readerSolverK2Files.NumLC + loadCase * numVal + i] = values[i];
							}
						}
						sectIdent.Add(item.Value.Ident.Elem);
						sectIdent.Add(item.Value.Ident.IdNode);
						position++;
					}

					itemResults.AddResults(rsInfo, pVal, pDx, sectIdent);
					resultsStorage.AddItemResults(itemStruct, itemResults);
				}
			}
		}
		/// <summary>
		/// Accumulates one item's criteria-type results with the same location rules as
		/// GetResultsMember2D. Criteria2D reads ReadAllNodesForElemStressCriteria, ContactStress
		/// reads ReadAllNodesForElemStressFondation, and UC2D reads
		/// ReadAllNodesForElemContactStress. FEM elements that return an empty list add nothing.
		/// </summary>
		private void GetStressCriteriaMember2D(IModelItem itemStruct, IDictionary<int, Result2DVectorData> resNodes, IDictionary<Result2DVectorData.IdentNode, Result2DVectorData> nodeAverageValues, AnalysisModel.IAnalysisModel analysisModel) {
			int numVal = GetNumVal();
			if (!analysisModel.MapStructuralElem2D.ContainsKey(itemStruct.Id)) {
				return;
			}
			IList<IFemElement2D> femelements = analysisModel.MapStructuralElem2D[itemStruct.Id];
			analysisModel.MapStructuralElem2D.TryGetValue(itemStruct.Id, out femelements);

			foreach (IFemElement2D ment2 in femelements) {
				IList<SolverK2Files.Results2DK2> results = null;
				if (ResultSettings.TypeResults == TypeResults.Criteria2D) {
					results = readerSolverK2Files.ReadAllNodesForElemStressCriteria(ment2);
				} else if (ResultSettings.TypeResults == TypeResults.ContactStress) {
					results = readerSolverK2Files.ReadAllNodesForElemStressFondation(ment2);
				}
				if (ResultSettings.TypeResults == TypeResults.UC2D) {
					results = readerSolverK2Files.ReadAllNodesForElemContactStress(ment2);
				}
				if (results.Any()) {
					switch (ResultSettings.ResultsSettingsGlobal.Location) {
						case Results2DLocation.MaximumResultsAtPlates: {
							for (int inod = 0; inod < ment2.NumberOfNodes; inod++) {
								Result2DVectorData result2DVectorData;
								if (resNodes.TryGetValue(results[inod].Elem, out result2DVectorData)) {
									result2DVectorData.NumValues++;
									result2DVectorData.Add(results[inod].Val);
									resNodes[results[inod].Elem] = result2DVectorData;
								} else {
									result2DVectorData = new Result2DVectorData(readerSolverK2Files.NumLC * numVal);
									result2DVectorData.NumValues = 1;
									result2DVectorData.Ident.Elem = results[inod].Elem;
									result2DVectorData.Ident.IdNode = 0; // not used
									result2DVectorData.NumValues = 1;
									result2DVectorData.Add(results[inod].Val);
									resNodes.Add(results[inod].Elem, result2DVectorData);
								}
							}
						break;
						}
						case Results2DLocation.MaximumResultsAtEccentricity: {
							for (int inod = 0; inod < results.Count; inod++) {
								Result2DVectorData.IdentNode nodIdent = new Result2DVectorData.IdentNode() {
								};
								Result2DVectorData result2DVectorData = new Result2DVectorData(readerSolverK2Files.NumLC * numVal);
								result2DVectorData.NumValues = 1;
								result2DVectorData.Ident.Elem = results[inod].Elem;
								result2DVectorData.Ident.IdNode = results[inod].Node;
								result2DVectorData.NumValues = 1;
								result2DVectorData.Add(results[inod].Val);

								nodeAverageValues.Add(nodIdent, result2DVectorData);
							}
						break;
						}
						case Results2DLocation.AverageResultsAtNodes: {
							if (results != null) {
								for (int inod = 0; inod < results.Count; inod++) {
									Result2DVectorData result2DVectorData;
									if (resNodes.TryGetValue(results[inod].Node, out result2DVectorData)) {
										result2DVectorData.NumValues++;
										result2DVectorData.Add(results[inod].Val);
										result2DVectorData.Ident.Elem = 0; // not used
										result2DVectorData.Ident.IdNode = results[inod].Node;
										resNodes[results[inod].Node] = result2DVectorData;
									} else {
										result2DVectorData = new Result2DVectorData(readerSolverK2Files.NumLC * numVal);
										result2DVectorData.NumValues = 1;
										result2DVectorData.Ident.Elem = 0; // not used
										result2DVectorData.Ident.IdNode = results[inod].Node;
										result2DVectorData.NumValues = 1;
										result2DVectorData.Add(results[inod].Val);
										resNodes.Add(results[inod].Node, result2DVectorData);
									}
								}
							}
						break;
						}
						case Results2DLocation.MaximumResultsAtPlatesAndEccentricity: {
							if (results != null) {
								for (int inod = 0; inod < results.Count; inod++) {
									Result2DVectorData result2DVectorData;
									if (resNodes.TryGetValue(results[inod].Node, out result2DVectorData)) {
										result2DVectorData.NumValues++;
										result2DVectorData.Add(results[inod].Val);
										result2DVectorData.Ident.Elem = ment2.ID;
										result2DVectorData.Ident.IdNode = results[inod].Node;
										resNodes[results[inod].Node] = result2DVectorData;
									} else {
										result2DVectorData = new Result2DVectorData(readerSolverK2Files.NumLC * numVal);
										result2DVectorData.NumValues = 1;
										result2DVectorData.Ident.Elem = ment2.ID;
										result2DVectorData.Ident.IdNode = results[inod].Node;
										result2DVectorData.NumValues = 1;
										result2DVectorData.Add(results[inod].Val);
										resNodes.Add(results[inod].Node, result2DVectorData);
									}
								}
							}
						break;
						}
					}
				}
			}
		}
		#endregion // StressCriteria2D

		#region results further processing by OnTask
		/// <summary>
		/// Reads six reaction values for every single point constraint whose node is mapped, keyed
		/// by node id; for a repeated node the first result is kept. The reader is closed at the
		/// end even when the .s99 file is missing, in which case the dictionary comes back empty.
		/// </summary>
		public IDictionary<int, float[]> PointReactions(IStructuralModel structuralModel, AnalysisModel.IAnalysisModel analysisModel, IResultsLocation resultsLocation) {
			IDictionary<int, float[]> pointReactions = new Dictionary<int, float[]>();
			if (File.Exists(analysisModel.Directory + "\\" + analysisModel.FileNameNoExt + ".s99")) {
				string baseInput = Path.Combine(analysisModel.Directory, analysisModel.FileNameNoExt);
				readerSolverK2Files.OnOpen(1001, analysisModel.AnalysisType, baseInput, ResultSettings);

				IList<IIdentSection> pDx = null;
				IList<double> positionY = new List<double>();
				foreach (var item in analysisModel.SinglePointsConstraint) {
					IPoint3D nod;
					if (analysisModel.MapedNodes.TryGetValue(item.IdNode, out nod)) {
						ResObjectSelectItem rs = new ResObjectSelectItem(nod as IModelItem) {
							InxInSolver = item.IdNode
						};
						// Passed by reference, so ReadAllResults may replace this array; whatever
						// it holds afterwards is what gets stored.
						float[] pVal = new float[6];

						readerSolverK2Files.ReadNumberOfSection(ResultSettings.TypeResults, rs);
						readerSolverK2Files.ReadAllResults(structuralModel, analysisModel, ResultSettings, rs, ref pVal, ref pDx, ref positionY);
						if (!pointReactions.ContainsKey(item.IdNode)) {
							pointReactions.Add(item.IdNode, pVal);
						}
					}
				}

			}
			OnClose();
			return pointReactions;
		}

		/// <summary>
		/// Returns node displacements for one case with coefficient 1: mode shapeInx after a
		/// frequency analysis, load case 0 otherwise. It returns null when the .s99 file is
		/// missing, and closes the reader afterwards.
		/// </summary>
		public IDictionary<int, IPoint3D> NodesDxyzConnection(AnalysisModel.IAnalysisModel analysisModel, IResultsLocation resultsLocation, int shapeInx) {
			IDictionary<int, IPoint3D> nodeDxyz = null;
			if (File.Exists(analysisModel.Directory + "\\" + analysisModel.FileNameNoExt + ".s99")) {
				string baseInput = Path.Combine(analysisModel.Directory, analysisModel.FileNameNoExt);
				readerSolverK2Files.OnOpen(1001, analysisModel.AnalysisType, baseInput, ResultSettings);
			} else {
				return nodeDxyz;
			}
			if (nodeDxyz == null || nodeDxyz.Count == 0) {
				IList<LoadCaseCoefficient> lccoeffs = new List<LoadCaseCoefficient>();
				LoadCaseCoefficient loadCaseCoeff = new LoadCaseCoefficient();
				if (analysisModel.AnalysisType == SolverAnalysisType.FreqAnalysis) {
					loadCaseCoeff.IndexLoadCase = shapeInx;
					loadCaseCoeff.Coefficient = 1;
					lccoeffs.Add(loadCaseCoeff);
				} else {
					loadCaseCoeff.IndexLoadCase = 0;
					loadCaseCoeff.Coefficient = 1;
					lccoeffs.Add(loadCaseCoeff);
				}

				IDictionary<int, DeformationVector> nodeDeformation = DeformationNodes(analysisModel, lccoeffs);
				nodeDxyz = GetNodesXYZ(nodeDeformation);
			}

			OnClose();

			return nodeDxyz;
		}

		/// <summary>
		/// Zeroes the first six entries, so the array needs at least six. They are filled from the
		/// reader only when the .s99 file exists; otherwise the caller gets zeros.
		/// </summary>
		public void GetBaseShearForces(AnalysisModel.IAnalysisModel analysisModel, int shearPlateId, ref float[] baseShearForces) {
			baseShearForces[0] = 0;
			baseShearForces[1] = 0;
			baseShearForces[2] = 0;
			baseShearForces[3] = 0;
			baseShearForces[4] = 0;
			baseShearForces[5] = 0;

			if (File.Exists(analysisModel.Directory + "\\" + analysisModel.FileNameNoExt + ".s99")) {
				string baseInput = Path.Combine(analysisModel.Directory, analysisModel.FileNameNoExt);
				readerSolverK2Files.OnOpen(1001, analysisModel.AnalysisType, baseInput, ResultSettings);
				readerSolverK2Files.GetBaseShearForces(analysisModel, shearPlateId, ref baseShearForces);
				readerSolverK2Files.OnClose();
			}
		}

		/// <summary>
		/// For each weld point group, adds an inner dictionary under the group key, then stores
		/// each point's values when GetWeldValueGCS reports success. Points without values are left
		/// out, and repeated points keep the first result. Adding a group key that weldForces
		/// already holds throws, so the outer dictionary should start without those keys.
		/// </summary>
		public void GetWeldValueGCS(AnalysisModel.IAnalysisModel analysisModel, IDictionary<int, IDictionary<int, float[]>> weldForces) {
			if (File.Exists(analysisModel.Directory + "\\" + analysisModel.FileNameNoExt + ".s99")) {
				string baseInput = Path.Combine(analysisModel.Directory, analysisModel.FileNameNoExt);
				readerSolverK2Files.OnOpen(1001, analysisModel.AnalysisType, baseInput, ResultSettings);

				foreach (KeyValuePair<int, IList<IPoint3D>> itspG in analysisModel.MapWeldPoints) {
					IDictionary<int, float[]> weldForcesPoints = new Dictionary<int, float[]>();
					weldForces.Add(itspG.Key, weldForcesPoints);
					foreach (IPoint3D itsp in itspG.Value) {
						float[] result = null;
						if (readerSolverK2Files.GetWeldValueGCS((itsp as IModelItem).Id, ref result)) {
							if (!weldForcesPoints.ContainsKey((itsp as IModelItem).Id)) {
								weldForcesPoints.Add((itsp as IModelItem).Id, result);
							}
						}
						;
					}
				}
				readerSolverK2Files.OnClose();
			}
		}

		/// <summary>
		/// Same pattern per weld element group, keyed by FEM element ID, using GetWeldValueElement.
		/// </summary>
		public void GetWeldValueStressElements(AnalysisModel.IAnalysisModel analysisModel, IDictionary<int, IDictionary<int, float[]>> weldStresses) {
			if (File.Exists(analysisModel.Directory + "\\" + analysisModel.FileNameNoExt + ".s99")) {
				string baseInput = Path.Combine(analysisModel.Directory, analysisModel.FileNameNoExt);
				readerSolverK2Files.OnOpen(1001, analysisModel.AnalysisType, baseInput, ResultSettings);

				foreach (KeyValuePair<int, IList<IFemElement2D>> itspG in analysisModel.MapWeldElements) {
					IDictionary<int, float[]> weldSpts = new Dictionary<int, float[]>();
					weldStresses.Add(itspG.Key, weldSpts);
					foreach (IFemElement2D itsp in itspG.Value) {
						float[] result = null;
						if (readerSolverK2Files.GetWeldValueElement(itsp, ref result)) {
							if (!weldSpts.ContainsKey((itsp as IAnalysisElemBase).ID)) {
								weldSpts.Add((itsp as IAnalysisElemBase).ID, result);
							}
						}
					}
				}
				readerSolverK2Files.OnClose();
			}
		}

		/// <summary>
		/// Same pattern with GetWeldCriteriaElement, storing one array per element.
		/// </summary>
		public void GetWeldValueCriteriaElements(AnalysisModel.IAnalysisModel analysisModel, IDictionary<int, IDictionary<int, float[]>> weldCriterias) {
			if (File.Exists(analysisModel.Directory + "\\" + analysisModel.FileNameNoExt + ".s99")) {
				string baseInput = Path.Combine(analysisModel.Directory, analysisModel.FileNameNoExt);
				readerSolverK2Files.OnOpen(1001, analysisModel.AnalysisType, baseInput, ResultSettings);

				foreach (KeyValuePair<int, IList<IFemElement2D>> itspG in analysisModel.MapWeldElements) {
					IDictionary<int, float[]> weldCriterea = new Dictionary<int, float[]>();
					weldCriterias.Add(itspG.Key, weldCriterea);
					foreach (IFemElement2D itsp in itspG.Value) {
						float[] result = null;
						if (readerSolverK2Files.GetWeldCriteriaElement(itsp, ref result)) {
							if (!weldCriterea.ContainsKey((itsp as IAnalysisElemBase).ID)) {
								weldCriterea.Add((itsp as IAnalysisElemBase).ID, result);
							}
						}
					}
				}
				readerSolverK2Files.OnClose();
			}
		}

		/// <summary>
		/// Overload that passes the factors to the reader and keeps a list of arrays per element.
		/// The list is created before the call and stored only when the reader reports success.
		/// </summary>
		public void GetWeldValueCriteriaElements(AnalysisModel.IAnalysisModel analysisModel, IDictionary<int, IDictionary<int, IList<float[]>>> weldCriterias, IList<double> factors) {
			if (File.Exists(analysisModel.Directory + "\\" + analysisModel.FileNameNoExt + ".s99")) {
				string baseInput = Path.Combine(analysisModel.Directory, analysisModel.FileNameNoExt);
				readerSolverK2Files.OnOpen(1001, analysisModel.AnalysisType, baseInput, ResultSettings);

				foreach (KeyValuePair<int, IList<IFemElement2D>> itspG in analysisModel.MapWeldElements) {
					IDictionary<int, IList<float[]>> weldCriterea = new Dictionary<int, IList<float[]>>();
					weldCriterias.Add(itspG.Key, weldCriterea);
					foreach (IFemElement2D itsp in itspG.Value) {
						IList<float[]> result = new List<float[]>();
						if (readerSolverK2Files.GetWeldCriteriaElement(itsp, result, factors)) {
							if (!weldCriterea.ContainsKey((itsp as IAnalysisElemBase).ID)) {
								weldCriterea.Add((itsp as IAnalysisElemBase).ID, result);
							}
						}
					}
				}
				readerSolverK2Files.OnClose();
			}
		}

		/// <summary>
		/// Returns the first float of the model's .r99 file, or 1 when that file is missing.
		/// </summary>
		public double GetLoadFactor(AnalysisModel.IAnalysisModel analysisModel) {
			double factor = 1;
			string fileLoadFactor = Path.Combine(analysisModel.Directory, analysisModel.FileNameNoExt) + ".r99";
			if (File.Exists(fileLoadFactor)) {
				FloatBlockFile fbf = new FloatBlockFile();
				fbf.OpenFile(fileLoadFactor);
				float[] values = new float[1];
				fbf.Read(values, 0, 1);
				factor = values[0];
				fbf.CloseFile();
			}
			return factor;
		}

		/// <summary>
		/// Reads from the .r99 file as many floats as the count in the first Int64 of the .s99
		/// file. The first float is read before the loop, so at least one is read even for a count
		/// of 0; a count of 3 returns three values. The .r99 file must exist whenever the .s99
		/// does, because File.Open throws otherwise.
		/// </summary>
		public IList<double> GetLoadFactors(AnalysisModel.IAnalysisModel analysisModel) {
			var results = new List<double>();

			string fileLoadFactor = Path.Combine(analysisModel.Directory, analysisModel.FileNameNoExt) + ".s99";
			string fileLoadFactorU = Path.Combine(analysisModel.Directory, analysisModel.FileNameNoExt) + ".r99";
			if (File.Exists(fileLoadFactor)) {
				int numberlc = GetNumberLoadCaseEig(analysisModel, fileLoadFactor);

				BinaryReader binaryReader = new BinaryReader(File.Open(fileLoadFactorU, FileMode.Open));
				float dPhtot = binaryReader.ReadSingle();
				results.Add(dPhtot);
				for (int ii = 1; ii < numberlc; ii++) {
					var eigenvecGlobalZ = binaryReader.ReadSingle();
					results.Add(eigenvecGlobalZ);
				}
				binaryReader.Close();
			}
			return results;
		}

		/// <summary>
		/// Header read: the first Int64 is the count returned, and the second is read and
		/// discarded.
		/// </summary>
		private static int GetNumberLoadCaseEig(AnalysisModel.IAnalysisModel analysisModel, string source99) {
			BinaryReader binaryReader = new BinaryReader(File.Open(source99, FileMode.Open));
			int numberlcs = (int)binaryReader.ReadInt64();
			binaryReader.ReadInt64();
			binaryReader.Close();
			return numberlcs;
		}
		#endregion // results further processing by OnTask
		#region Prestressing forces

		/// <summary>
		/// Returns false when the source has no .s99 file and true otherwise; the work happens in
		/// Open4AttachResults.
		/// </summary>
		public bool AttachResults(AnalysisModel.IAnalysisModel analysisModelSource, IResultsLocation resultsLocationSource, AnalysisModel.IAnalysisModel analysisModelTarget, IResultsLocation resultsLocationTarget, IStructuralModel iStructuralModel, TypeResults typeResults) {

			if (!Open4AttachResults(analysisModelSource, resultsLocationSource, analysisModelTarget, resultsLocationTarget, iStructuralModel, typeResults)) {
				return false;
			}

			return true;
		}
		/// <summary>
		/// Copies the results of the selected items from a source analysis into a target one. The
		/// shared reader opens on the source, and ReadResultsData runs with no storage. The target
		/// gets the source's .s99, .r05 and .s05 files where they are missing. If its load case
		/// count still differs from the source, the three files are overwritten and the target
		/// reader is reopened before WriteResultsData runs. The source reader stays open, and
		/// ResultSettings.TypeResults is overwritten with typeResults. With no target model, only
		/// the source read happens.
		/// </summary>
		private bool Open4AttachResults(AnalysisModel.IAnalysisModel analysisModelSource, IResultsLocation resultsLocationSource, AnalysisModel.IAnalysisModel analysisModelTarget, IResultsLocation resultsLocationTarget, IStructuralModel iStructuralModel, TypeResults typeResults)
		{
			if (analysisModelSource != null && File.Exists(analysisModelSource.NameSolverInputFileNoExt + ".s99")) {
				string baseInput = analysisModelSource.NameSolverInputFileNoExt;
				ResultSettings.TypeResults = typeResults;
				readerSolverK2Files.OnOpen(1001, analysisModelSource.AnalysisType, baseInput, ResultSettings);
				ReadResultsData(null, iStructuralModel, analysisModelSource);
			} else {
				return false;
			}
			if (analysisModelTarget != null) { 
				if (!File.Exists(analysisModelTarget.NameSolverInputFileNoExt + ".s99")) {
					File.Copy(analysisModelSource.NameSolverInputFileNoExt + ".s99", analysisModelTarget.NameSolverInputFileNoExt + ".s99");
				}
				if (!File.Exists(analysisModelTarget.NameSolverInputFileNoExt + ".r05")) {
					File.Copy(analysisModelSource.NameSolverInputFileNoExt + ".r05", analysisModelTarget.NameSolverInputFileNoExt + ".r05");
				}
				if (!File.Exists(analysisModelTarget.NameSolverInputFileNoExt + ".s05")) {
					File.Copy(analysisModelSource.NameSolverInputFileNoExt + ".s05", analysisModelTarget.NameSolverInputFileNoExt + ".s05");
				}

				string baseInput = analysisModelTarget.NameSolverInputFileNoExt;
				ResultSettings.TypeResults = typeResults;
				if (readerSolverK2FilesTarget == null) {
					readerSolverK2FilesTarget = new SolverK2Files();
				}
				readerSolverK2FilesTarget.Open4AttachResults(1001, baseInput, ResultSettings, iStructuralModel, readerSolverK2Files);
				// Example: a source with 4 load cases and a target left with 2 from an earlier run
				// makes the target files be replaced by the source's, and the reader reopens on
				// them.
				if (readerSolverK2FilesTarget.NumLC != readerSolverK2Files.NumLC) {
					readerSolverK2FilesTarget.OnClose();
					File.Copy(analysisModelSource.NameSolverInputFileNoExt + ".s99", analysisModelTarget.NameSolverInputFileNoExt + ".s99", true);
					File.Copy(analysisModelSource.NameSolverInputFileNoExt + ".r05", analysisModelTarget.NameSolverInputFileNoExt + ".r05", true);
					File.Copy(analysisModelSource.NameSolverInputFileNoExt + ".s05", analysisModelTarget.NameSolverInputFileNoExt + ".s05", true);
					readerSolverK2FilesTarget.Open4AttachResults(1001, baseInput, ResultSettings, iStructuralModel, readerSolverK2Files);
				}
				WriteResultsData(iStructuralModel, analysisModelSource, analysisModelTarget);
				readerSolverK2FilesTarget.OnClose();
			}
			return true;
		}


		/// <summary>
		/// Write Results
		/// </summary>
		private void WriteResultsData(IStructuralModel structuralModel, AnalysisModel.IAnalysisModel analysisModelSource, AnalysisModel.IAnalysisModel analysisModelTarget) {
			int numberSelItems = ResultSettings.SelectionItemList.List.Count;

			for (int inxSelItem = 0; inxSelItem < numberSelItems; inxSelItem++) {
				IModelItem itemStruct = ResultSettings.SelectionItemList.List[inxSelItem];
				float[] pVal = null;
				if (itemStruct != null) {
					List<ResObjectSelectItem> rsSelSource= GetResultsObjectSelection(structuralModel, ResultSettings, analysisModelSource, itemStruct);
					List<ResObjectSelectItem> rsSelTarget = GetResultsObjectSelection(structuralModel, ResultSettings, analysisModelTarget, itemStruct);

					for (int inxSelSeg = 0;inxSelSeg < rsSelSource.Count; inxSelSeg++) {
						ResObjectSelectItem rsSel = rsSelSource[inxSelSeg];
						ResObjectSelectItem rsTarget = rsSelTarget[inxSelSeg];

						var sectN = readerSolverK2Files.ReadNumberOfSection(ResultSettings.TypeResults, rsSel);
						readerSolverK2Files.ReadAllResults4Write(analysisModelSource, ResultSettings, rsSel, ref pVal);
						readerSolverK2FilesTarget.WriteAllResults(analysisModelTarget, ResultSettings, rsTarget, pVal, sectN);
					}
				}
			}
		}
		#endregion
		#region Support classes
		/// <summary>
		/// Running sum of one section's values for every load case, with numVal floats laid out
		/// case by case and NumValues counting the contributions. As a struct, its copies share the
		/// SumaValues array and the Ident object but each keeps its own NumValues, so count changes
		/// must be written back to the dictionary. A default instance has no array.
		/// </summary>
		public struct Result2DVectorData {

			private IdentNode ident;
			private int numVal;
			private int numValues;
			public float[] SumaValues;
			public Result2DVectorData(int numVall) {
				numVal = numVall;
				SumaValues = new float[numVal];
				ident = new IdentNode();
				numValues = 1;
			}
			public int NumValues {
				get { return numValues; }
				set { numValues = value; }
			}

			/// <summary>
			/// Element and node of a section. The class has no equality members, so dictionary keys
			/// of this type compare by reference.
			/// </summary>
			public class IdentNode {
				public int Elem { get; set; }
				public int IdNode { get; set; }
				public IdentNode() { }
			}

			public IdentNode Ident { get { return ident; } set { ident = value; } }
			/// <summary>
			/// Adds the first numVal entries of p element by element, so p must hold at least that
			/// many.
			/// </summary>
			internal void Add(float[] p) {
				for (int i = 0; i < numVal; i++) {
					SumaValues[i] += p[i];
				}
			}
			/// <summary>
			/// Divides the shared array in place, so calling it twice divides twice. Example:
			/// NumValues 4 and a sum of 10 leave 2.5.
			/// </summary>
			internal void CalcAverage() {
				for (int i = 0; i < numVal; i++) {
					SumaValues[i] /= NumValues;
				}
			}
		}
		#endregion // support classes

	}
}
