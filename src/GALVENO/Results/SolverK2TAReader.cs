/*
 * Reads per-node results such as temperature, heat flow, hydration and porosity from binary solver
 * files and passes them to a results store. An index file (SolverFile.s40) starts with an entry
 * count and the number of load cases or steps, then lists pairs of node id and seek position into
 * the value file (SolverFile.r40), where each node has one float per load case. ReadIndexFile must
 * run before ReadAllResults because it sets the shared numLC count that sizes every value array.
 * Step times come separately, from a count in SolverFile.s99 and a float list in SolverFile.r99.
 */
using AnalysisModel;
using CI.DataModel;
using CI.Geometry3D;
using CI.ServiceTypes;
using GALVENO.StructModel;
using GALVENO.StructModel.FEM1D;
using GALVENO.StructModel.Loading;
using StructuralModelTools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;


namespace GALVENO.Results
{
    internal class SolverK2TAReader : IGeneralResultsReader, IDisposable, ITAResultsReader
    {
        bool disposed = false;
        /// <summary>
        /// Number of load cases or steps, taken from the SolverFile.s40 header by ReadIndexFile; it
        /// stays zero until that method has run, and every read of per-node values uses it as the
        /// float count.
        /// </summary>
        private long numLC;
        public SolverK2TAReader()
        {
        }
        /// <summary>
        /// Must be set before ReadResults or ReadResultsData, which read TypeResults and
        /// SelectionItemList from it without a null check.
        /// </summary>
        public IResultsSettings ResultSettings { get; set; }

        public void OnClose()
        {
        }

        public void ReadResults(IResultsStorage resultsStorage, IStructuralModel structuralModel, IAnalysisModel analysisModel, IResultsLocation resultsLocation)
        {
            // Reading goes ahead only when the .s99 file exists next to the solver input name;
            // with no analysis model or no such file, nothing is stored.
            if (analysisModel != null && File.Exists(analysisModel.NameSolverInputFileNoExt + ".s99"))
            {
                // Only these six result types are read; any other type leaves the storage
                // unchanged.
                switch (ResultSettings.TypeResults)
                {
                    case TypeResults.FEM1DForces:
                    case TypeResults.NodalTemperature:
                    case TypeResults.NodalHeatFlow:
                    case TypeResults.NodalBinderDegreeOfHydration:
                    case TypeResults.NodalHeatOfHydration:
                    case TypeResults.NodalPorosity:
                        ReadResultsData(resultsStorage, structuralModel, analysisModel);
                        break;
                }
            }
        }

        public IList<double> ReadAllLoadCaseStepTimes(string path)
        {
            List<double> results = new List<double>();
            using (FileReaderWriter fileReaderR1 = new FileReaderWriter(path + "\\SolverFile.r99", FileMode.Open, FileAccess.Read,
                                                        FileShare.Read))
            using (FileReaderWriter fileReaderS1 = new FileReaderWriter(path + "\\SolverFile.s99", FileMode.Open, FileAccess.Read,
                                                        FileShare.Read))
            {
                // This local shadows the numLC field, so reading step times does not change the
                // count the temperature readers rely on.
                long numLC = fileReaderS1.ReadLong();
                for (int lc = 0; lc < numLC; ++lc)
                {
                    // Floats are read one after another from the start of the .r99 file, one per
                    // load case, and widened to double.
                    float value = fileReaderR1.ReadFloat();
                    results.Add(value);
                }
            }
            return results;
        }

        public IDictionary<int, IList<double>> ReadAllLoadCaseStepTemperatures(string path, IList<IPoint3D> nodes)
        {
            Dictionary<int, IList<double>> temperatures = new Dictionary<int, IList<double>>();
            // Reading the index sets numLC, which the loop below uses to copy each node's values.
            IDictionary<long, FileSeekFemElem1DTA> fileSeeker = ReadIndexFile(path, null);
            using (FileReaderWriter fileStreamR1 = new FileReaderWriter(path + "\\SolverFile.r40", FileMode.Open, FileAccess.Read,
                                                        FileShare.Read))
            {
                foreach (IModelItem node in nodes.OfType<IModelItem>())
                {
                    // Every element of nodes is an IPoint3D, so this list has exactly one entry,
                    // whose InxInSolver is the node's Id and is the key looked up in the index.
                    IList<ResObjectSelectItem> rsItems = GetResultsObjectSelection(node);
                    float[] values = null;
                    IList<IIdentSection> identSections = null;
                    // Each node's numLC floats are read at the seek its index entry gives.
                    ReadAllResults(fileStreamR1, fileSeeker, rsItems[0].InxInSolver, ref values, ref identSections);

                    List<double> nodeTemperatures = new List<double>();
                    for (int lc = 0; lc < numLC; ++lc)
                    {
                        nodeTemperatures.Add(values[lc]);
                    }
                    // Add throws if two nodes share an Id.
                    temperatures.Add(node.Id, nodeTemperatures);
                }
            }
            return temperatures;
        }

        private IDictionary<int, DeformationVector> DeformationNodes(IAnalysisModel analysisModel, IList<LoadCaseCoefficient> lccoeffs)
        {
            IDictionary<int, DeformationVector> deformationNodes = null;

            return deformationNodes;

        }

        private IDictionary<int, IPoint3D> GetNodesXYZ(IDictionary<int, DeformationVector> nodeDeformation)
        {
            IDictionary<int, IPoint3D> dictNodes = null;

            return dictNodes;
        }

        private void ReadResultsData(IResultsStorage resultsStorage, IStructuralModel structuralModel, IAnalysisModel analysisModel)
        {
            using (FileReaderWriter fileStreamR1 = new FileReaderWriter(analysisModel.Directory + "\\SolverFile.r40", FileMode.Open, FileAccess.Read,
                                                        FileShare.Read))
            {
                int numItem = ResultSettings.SelectionItemList.List.Count;
                for (int indexItem = 0; indexItem < numItem; ++indexItem)
                {
                    IModelItem itemResults = ResultSettings.SelectionItemList.List[indexItem];
                    if (itemResults == null)
                    {
                        continue;
                    }

                    float[] results = null;
                    IList<ResObjectSelectItem> rsItems = GetResultsObjectSelection(itemResults);

                    ResultsStoringInfo resultsInfoStore = new ResultsStoringInfo();
                    resultsInfoStore.NumVal = 1;

                    // The index is read again for every item, which also refreshes numLC before
                    // tempVal is sized from it.
                    IDictionary<long, FileSeekFemElem1DTA> fileSeeker = ReadIndexFile(analysisModel.Directory, rsItems);

                    // WA: Devided to number of dx, because all dx has same numbers of results result. Results is saved in every dx in Craft,
                    //     (it is necessary to maintain some format)
                    int numDx = 1;
                    ItemResults itemResultsNew = new ItemResults(resultsInfoStore.NumVal * numDx, ResultSettings.TypeResults);
                    IList<IIdentSection> identSections = null;
                    /// <summary> Temporary container to store values for all rsItems </summary>
                    int indexTempVal;
                    float[] tempVal;


                    foreach (ResObjectSelectItem rs in rsItems)
                    {
                        int numSections = ReadNumberOfSection(ResultSettings.TypeResults, fileStreamR1, fileSeeker, rs);
                        resultsInfoStore.NumSection += numSections;
                    }

                    resultsInfoStore.NumSection = 0;
                    indexTempVal = 0;
                    // tempVal holds one block of numLC values per selection entry, and
                    // GetResultsObjectSelection gives at most one, so one block fills it. For an
                    // item that is not an IPoint3D the list is empty, so tempVal stays all zero
                    // and identSections stays null when stored.
                    tempVal = new float[numLC];

                    foreach (ResObjectSelectItem rs in rsItems)
                    {
                        resultsInfoStore.ItemStruct = itemResults;
                        resultsInfoStore.NumCase = (int)numLC;

                        int numSections = ReadNumberOfSection(ResultSettings.TypeResults, fileStreamR1, fileSeeker, rs);
                        resultsInfoStore.NumSection += numSections;

                        resultsInfoStore.NumDx = 1;
                        resultsInfoStore.Phase = 0;

                        // Each call replaces results and identSections with new objects for this
                        // entry, so after the loop identSections holds the single NodeIdent of the
                        // last entry read.
                        ReadAllResults(fileStreamR1, fileSeeker, rs.InxInSolver, ref results, ref identSections);

                        // Temporary array.
                        Array.Copy(results, 0, tempVal, indexTempVal, resultsInfoStore.NumCase);
                        // With numLC = 3, the values land at tempVal[0..2] and indexTempVal moves
                        // to 3, where a further block would start.
                        indexTempVal += resultsInfoStore.NumCase;
                    }

                    itemResultsNew.AddResults(resultsInfoStore, tempVal, identSections);

                    // With no storage the results are built and then dropped.
                    if (resultsStorage != null)
                    {
                        resultsStorage.AddItemResults(itemResults, itemResultsNew);
                    }
                }
            }

        }


        private int ReadNumberOfSection(TypeResults typeResults, FileReaderWriter streamR1, IDictionary<long,FileSeekFemElem1DTA> fileSeeker, ResObjectSelectItem rs)
        {
            // Each selection entry counts as one section whatever the result type or file
            // contents.
            return 1;
        }

        private unsafe IDictionary<long, FileSeekFemElem1DTA> ReadIndexFile(string path, IList<ResObjectSelectItem> rsSel = null)
        {
            IDictionary<long, FileSeekFemElem1DTA> fileSeeker = new Dictionary<long, FileSeekFemElem1DTA>();

            using (FileReaderWriter streamS = new FileReaderWriter(path + "\\SolverFile.s40", FileMode.Open, FileAccess.Read,
                                                        FileShare.Read))
            {

                // Header: the first long is the number of index entries, the second the number of
                // load cases.
                long numBlockInx = streamS.ReadLong();
                numLC = streamS.ReadLong();

                // Two-long buffer reused for every id and seek pair, so no array is allocated per
                // entry.
                long* values = stackalloc long[2];

                for (int indexInx = 0; indexInx < numBlockInx; indexInx++)
                {
                    streamS.ReadLongs(values, 2);
                    FileSeekFemElem1DTA item;
                    item.IdNode = values[0];
                    item.Seek = values[1];
                    // When an id appears more than once, the first entry is kept and later ones
                    // are ignored.
                    if (!fileSeeker.ContainsKey(item.IdNode))
                    {
                        fileSeeker.Add(item.IdNode, item);
                    }
                }
            }

            return fileSeeker;
        }

        /// <summary>
        /// Reads numLC floats at the Seek that the index gives for the node, so the order of the
        /// calls does not matter. If the id is not in the index, fileSeek stays default: the block
        /// at 0 is read and the identifier gets id 0.
        /// </summary>
        unsafe private void ReadAllResults(FileReaderWriter streamR1, IDictionary<long, FileSeekFemElem1DTA> fileSeeker, int inxInSolver,
                                ref float[] pVal, ref IList<IIdentSection> pDx)
        {
            pDx = new List<IIdentSection>();
            FileSeekFemElem1DTA fileSeek;
            fileSeeker.TryGetValue(inxInSolver, out fileSeek);
            // A fresh array per call, so an array returned earlier is not overwritten by the next
            // read.
            pVal = new float[numLC];

            // Pins the array so the pointer handed to ReadFloats stays valid while the floats are
            // written into it.
            fixed (float* pData = pVal)
            {
                streamR1.Seek(fileSeek.Seek);
                streamR1.ReadFloats(pData, 0, (int)numLC);

                IIdentSection ident = new NodeIdent();
                // The identifier takes the id from the index entry, cast from long to int, and
                // position 0 because a node has no length.
                ident.ElemId = (int)fileSeek.IdNode;
                ident.FemElemId = (int)fileSeek.IdNode;
                ident.FemElemPosX = 0;
                pDx.Add(ident);
            }

        }

        unsafe public IList<ResObjectSelectItem> GetResultsObjectSelection(IModelItem itemSel)
        {
            List<ResObjectSelectItem> retList = new List<ResObjectSelectItem>();


            // Only items that are points get an entry; any other item yields an empty list and so
            // no values.
            IPoint3D node = itemSel as IPoint3D;
            if (node != null)
            {
                ResObjectSelectItem rstmp = new ResObjectSelectItem(itemSel);
                rstmp.IdPhysicalType1D = (int)enPhisicalTypeCBFEM.eNone;
                // The model Id becomes the key used to find the node in the SolverFile.s40 index,
                // so a node is found only when the solver index uses the same ids as the model.
                // For example, node Id 7 looks up the entry whose IdNode is 7 and reads numLC
                // floats at its Seek.
                rstmp.InxInSolver = (int)(node as IModelItem).Id;
                rstmp.LengthElem = 0;
                rstmp.ElemId = (node as IModelItem).Id;
                retList.Add(rstmp);
            }

            return retList;
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Only the flag is set; no file is kept open between calls, since every reader is opened
        /// and closed by a using block inside the method that reads it.
        /// </summary>
        void Dispose(bool disposing)
        {
            if(!disposed)
            {
                disposed = true;
            }
        }

        public IDictionary<int, IPoint3D> NodesDxyz(IStructuralModel iStructuralModel, IAnalysisModel analysisModel, CombiDescription combiDescription, IResultsLocation resultsLocation)
        {
            return null;
        }

        public IDictionary<int, IPoint3D> NodesDxyzConnection(IAnalysisModel analysisModel, IResultsLocation resultsLocation, int shapeInx)
        {
            return null;
        }

        public double GetLoadFactor(IAnalysisModel analysisModel)
        {
            return 0; //not supported
        }

        public void GetWeldValueGCS(IAnalysisModel analysisModel, IDictionary<int, IDictionary<int, float[]>> weldForces)
        {

        }

        public void GetWeldValueStressElements(IAnalysisModel analysisModel, IDictionary<int, IDictionary<int, float[]>> weldStresses)
        {
        }

        public void GetWeldValueCriteriaElements(IAnalysisModel analysisModel, IDictionary<int, IDictionary<int, float[]>> weldStresses)
        {
        }

        public void GetWeldValueCriteriaElements(IAnalysisModel analysisModel, IDictionary<int, IDictionary<int, IList<float[]>>> weldCriterias, IList<double> factors)
        {
        }
        public IList<Double> GetLoadFactors(IAnalysisModel analysisModel)
        {
            return null;
        }

        public IDictionary<int, float[]> PointReactions(IStructuralModel structuralModel, IAnalysisModel analysisModel, IResultsLocation resultsLocation)
        {
            return null;
        }

        public void GetBaseShearForces(IAnalysisModel analysisModel, int shearPlateId, ref float[] baseShearForces)
        {

        }

        /// <summary>
        /// One index entry from SolverFile.s40: the node id and the position in SolverFile.r40
        /// where that node's numLC floats begin.
        /// </summary>
        internal struct FileSeekFemElem1DTA
        {
            public long IdNode;
            public long Seek;
        }

		public bool AttachResults(IAnalysisModel analysisModelSource, IResultsLocation resultsLocationSource, IAnalysisModel analysisModelTarget, IResultsLocation resultsLocationTarget, IStructuralModel iStructuralModel, TypeResults typeResults)
        {
            return true;
        }
    }

    internal enum UpdateAction
    {
        Deformation,
        Forces
    }
}
