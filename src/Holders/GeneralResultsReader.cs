/*
 * Reads per-step values from binary results files under an analysis model's results path and turns
 * them into per-item results. ReadResults checks for a marker file and the results type, then
 * ReadResultsForComparing walks the selected items, expands each into select items through
 * GetSelectItems, reads one block of singles per select item through ReadValues, and stores the
 * result. ReadValues and ReadAllLoadCaseStepTemperatures take their block length from the shared
 * m_countSteps and never seek the reader, so the order in which items are visited decides which
 * block each one gets. Many interface members here return null, zero or true, or throw
 * NotSupportedException, without reading anything.
 */
using AnalysisModel;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Results;
using GALVENO.StructModel.Loading;
using System;
using System.Collections.Generic;
using System.Linq;
using AM = AnalysisModel;
using SM = GALVENO.StructModel;

namespace Holders
{
    /// <summary>
    /// GeneralResultsReader.
    /// </summary>
    internal partial class GeneralResultsReader : IGeneralResultsReader, IDisposable, ITAResultsReader
    {
        /// <summary>
        /// Appended directly to ResultsPath with no separator added, so ResultsPath must already
        /// end with one; ReadResults reads nothing unless this file exists.
        /// </summary>
        private const string ResultsFileName = "RESULTS_FILE_NAME";

        /// <summary>
        /// Set once by Dispose(bool) so that later Dispose calls return at once.
        /// </summary>
        private bool m_disposed;

        /// <summary>
        /// Number of singles in one block; it sizes every values buffer and every read in
        /// ReadValues and bounds the copy loop in ReadAllLoadCaseStepTemperatures.
        /// </summary>
        private long m_countSteps;

        /// <summary>
        /// Gets or sets the <see cref="IResultsSettings"/>.
        /// </summary>
        public IResultsSettings ResultSettings { get; set; }


        #region IResultsReader implementation

        /// <summary>
        /// Nothing is held open between calls, since each reader is opened and disposed within a
        /// single method.
        /// </summary>
        public void OnClose()
        {
        }

        public void ReadResults(GALVENO.Results.IResultsStorage resultsStorage, SM.IStructuralModel structuralModel, AM.IAnalysisModel analysisModel, IResultsLocation resultsLocation)
        {
            // A null model or a missing marker file ends the call quietly, leaving resultsStorage
            // untouched.
            if (analysisModel == null || !System.IO.File.Exists(analysisModel.ResultsPath + ResultsFileName))
                return;
            TypeResults type = ResultSettings.TypeResults;
            // Each of the five listed types takes the same comparing path; any other type falls
            // through and nothing is read.
            if (type == TypeResults.NormalResults || type == TypeResults.ImperfectionCaseLevel || type == TypeResults.MemberLevel || type == TypeResults.ExtremeMemberPosition || type == TypeResults.ExtremeMemberForce)
            {
                //Comparing combinations calculation type
                ReadResultsForComparing(resultsStorage, structuralModel, analysisModel);
                return;
            }
        }

        public IList<double> ReadAllLoadCaseStepTimes(string path)
        {
            List<double> steps = new List<double>();
            using (var reader = new FileReaderWriter(path + ResultsFileNames.HeadStepTimesAllSteps, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
            using (var reader2 = new FileReaderWriter(path + ResultsFileNames.StepTimesAllSteps, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
            {
                // The count comes from the head file while the values come from the data file; the
                // data file must hold at least that many singles or the read runs past its end.
                long count = reader.ReadInt64();
                // For example, a head count of 3 reads the first three singles of the data file.
                for (int i = 0; i < count; i++)
                {
                    // Each single is widened to double when added, so the list holds exactly the
                    // stored float values.
                    float val = reader2.ReadSingle();
                    steps.Add(val);
                }
            }

            return steps;
        }

        /// <summary>
        /// Returns a temperature series per node id, each series holding m_countSteps values.
        /// </summary>
        public IDictionary<int, IList<double>> ReadAllLoadCaseStepTemperatures(string path, IList<IPoint3D> nodes)
        {
            Dictionary<int, IList<double>> temperatures = new Dictionary<int, IList<double>>();

            var members = GetMemberIndices(path, null);

            using (var reader2 = new FileReaderWriter(path + ResultsFileNames.TemperaturesAllSteps, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
            {
                // Only nodes that are also model items are read; the others are skipped and get no
                // entry.
                foreach (var item in nodes.OfType<IModelItem>())
                {
                    // Because item is an IPoint3D, GetSelectItems yields exactly one select item,
                    // so index 0 always exists.
                    var selectItems = GetSelectItems(item);
                    float[] tempVal = null;
                    IList<IIdentSection> ids = null;
                    // Each call reads the next m_countSteps singles from wherever reader2 stands,
                    // so the nodes list must follow the file's block order.
                    ReadValues(reader2, members, selectItems[0].ItemId, ref tempVal, ref ids);
                    List<double> temps = new List<double>();
                    for (int i = 0; i < m_countSteps; i++)
                    {
                        temps.Add(tempVal[i]);
                    }

                    // Dictionary.Add throws on a repeated node id.
                    temperatures.Add(item.Id, temps);
                }
            }

            return temperatures;
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only flips the flag; no resources are released here.
        /// </summary>
        void Dispose(bool disposing)
        {
            if (m_disposed)
                return;

            m_disposed = true;
        }

        #endregion


        #region Private helpers

        private void ReadResultsForComparing(GALVENO.Results.IResultsStorage resultsStorage, SM.IStructuralModel structuralModel, AM.IAnalysisModel analysisModel)
        {
            // The comparing path reads from the all-steps temperatures file, kept open for every
            // selected item.
            using (var reader = new FileReaderWriter(analysisModel.ResultsPath + ResultsFileNames.TemperaturesAllSteps, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
            {
                int count = ResultSettings.SelectionItemList.List.Count;
                for (int i = 0; i < count; i++)
                {
                    IModelItem item = ResultSettings.SelectionItemList.List[i];
                    float[] values = null;
                    // Null entries are skipped and add nothing to resultsStorage.
                    if (item == null)
                        continue;

                    var selectItems = GetSelectItems(item);
                    ResultsStoringInfo info = new ResultsStoringInfo();
                    info.CountSteps = 1;
                    var members = GetMemberIndices(analysisModel.ResultsPath, selectItems);
                    int factor = 1;
                    // With factor 1 and CountSteps 1, the results object is sized for a single
                    // step.
                    ItemResults itemResults = new ItemResults(info.CountSteps * factor, ResultSettings.TypeResults);
                    IList<IIdentSection> ids = null;

                    foreach (var selectItem in selectItems)
                    {
                        int steps = GetCountSteps(ResultSettings.TypeResults, reader, members, selectItem);
                        info.Count = info.Count + steps;
                    }

                    // The count is reset so the second loop's accumulation starts from zero.
                    info.Count = 0;
                    int offset = 0;
                    // The buffer holds one block; offset plus each copied length must stay within
                    // m_countSteps, or Array.Copy throws.
                    float[] allValues = new float[m_countSteps];
                    foreach (var selectItem in selectItems)
                    {
                        info.ItemStruct = item;
                        info.TotalSteps = (int)m_countSteps;
                        int steps = GetCountSteps(ResultSettings.TypeResults, reader, members, selectItem);
                        info.Count = info.Count + steps;
                        info.Multiplier = 1;
                        info.StartStep = 0;
                        // ids is replaced on every call, so only the last select item's ids reach
                        // AddResults.
                        ReadValues(reader, members, selectItem.ItemId, ref values, ref ids);
                        // The copy length comes from info.CountValues, and each select item's
                        // values are placed after the previous ones.
                        Array.Copy(values, 0, allValues, offset, info.CountValues);
                        offset += info.CountValues;
                    }

                    // An item that yields no select items still gets results, built from a
                    // zero-filled buffer.
                    itemResults.AddResults(info, allValues, ids);
                    // Without storage the results are built and then dropped.
                    if (resultsStorage != null)
                    {
                        resultsStorage.AddItemResults(item, itemResults);
                    }
                }
            }
        }

        private int GetCountSteps(TypeResults typeResults, FileReaderWriter reader, IDictionary<long, SectionRange> members, ResObjectSelectItem selectItem)
        {
            // Returns 1 whatever the type, reader or item.
            return 1;
        }

        /// <summary>
        /// The values array is pinned so ReadSingles can write into it directly; one section
        /// identity is produced per read.
        /// </summary>
        private unsafe void ReadValues(FileReaderWriter reader, IDictionary<long, SectionRange> members, int id, ref float[] values, ref IList<IIdentSection> ids)
        {
            ids = new List<IIdentSection>();
            SectionRange range = default(SectionRange);
            // An id absent from members leaves range at its default, so the section gets Id and
            // Index 0.
            members.TryGetValue(id, out range);
            values = new float[m_countSteps];
            fixed (float* buffer = values)
            {
                reader.ReadSingles(buffer, 0, (int)m_countSteps);
                IIdentSection section = MeshSection.NewCopy();
                // The long start index is cast to int, so values beyond int range are truncated.
                section.Id = (int)range.StartIndex;
                section.Index = (int)range.StartIndex;
                section.Position = 0f;
                ids.Add(section);
            }
        }

        /// <summary>
        /// Non-point items yield an empty list; a point yields one item whose ItemId and OwnerId
        /// are both its model id, at section 0 and position 0.
        /// </summary>
        public IList<ResObjectSelectItem> GetSelectItems(IModelItem modelItem)
        {
            List<ResObjectSelectItem> items = new List<ResObjectSelectItem>();
            IPoint3D point = modelItem as IPoint3D;
            if (point != null)
            {
                ResObjectSelectItem selectItem = new ResObjectSelectItem(modelItem);
                selectItem.SectionIndex = 0;
                selectItem.ItemId = (point as IModelItem).Id;
                selectItem.Position = 0d;
                selectItem.OwnerId = (point as IModelItem).Id;
                items.Add(selectItem);
            }

            return items;
        }

        #endregion

        #region Deformations

        public IDictionary<int, IPoint3D> NodesDxyz(SM.IStructuralModel iStructuralModel, AM.IAnalysisModel analysisModel, CombiDescription combiDescription, IResultsLocation resultsLocation)
        {
            // Callers get null, not an empty dictionary, and must check for it.
            return null;
        }

        /// <summary>
        /// Returns null for every shape index.
        /// </summary>
        public IDictionary<int, IPoint3D> NodesDxyzConnection(AM.IAnalysisModel analysisModel, IResultsLocation resultsLocation, int shapeInx)
        {
            return null;
        }

        /// <summary>
        /// Returns 0 rather than reading a factor from the model.
        /// </summary>
        public double GetLoadFactor(AM.IAnalysisModel analysisModel)
        {
            return 0d;
        }

        #endregion

        #region Weld results

        /// <summary>
        /// Gets the weld values at GCS.
        /// </summary>
        /// <param name="analysisModel">The analysis model.</param>
        /// <param name="weldForces">The weld values. First is weldId, second is a recordKind</param>
        public void GetWeldValueGCS(IAnalysisModel analysisModel, IDictionary<int, IDictionary<int, float[]>> weldForces)
        {
        }

        #endregion

        #region IHBEResultsReader Members

        /// <summary>
        /// Every weld stress and criteria query in this region throws, so callers must not route
        /// weld results here.
        /// </summary>
        public void GetWeldValueStressElements(AM.IAnalysisModel analysisModel, IDictionary<int, IDictionary<int, float[]>> weldStresses)
        {
            throw new NotSupportedException();
        }

        public void GetWeldValueCriteriaElements(IAnalysisModel analysisModel, IDictionary<int, IDictionary<int, float[]>> weldStresses)
        {
            throw new NotSupportedException();
        }

        public void GetWeldValueCriteriaElements(IAnalysisModel analysisModel, IDictionary<int, IDictionary<int, IList<float[]>>> weldCriterias, IList<double> factors)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Null rather than an empty list.
        /// </summary>
        public IList<double> GetLoadFactors(IAnalysisModel analysisModel)
        {
            return null;
        }

        #endregion

        #region IStructuralResultsReader Members

        /// <summary>
        /// Gets the point reactions.
        /// </summary>
        /// <param name="structuralModel">The structural model.</param>
        /// <param name="analysisModel">The analysis model.</param>
        /// <param name="resultsLocation">The results location.</param>
        /// <returns>Always null.</returns>
        public IDictionary<int, float[]> PointReactions(SM.IStructuralModel structuralModel, IAnalysisModel analysisModel, IResultsLocation resultsLocation)
        {
            return null;
        }

        /// <summary>
        /// baseShearForces is passed by reference but left as the caller supplied it.
        /// </summary>
        public void GetBaseShearForces(IAnalysisModel analysisModel, int shearPlateId, ref float[] baseShearForces)
        {
        }

        /// <summary>
        /// Private by default and returns null.
        /// </summary>
        IDictionary<int, DeformationVector> Get3DDeformations(IAnalysisModel analysisModel, IList<LoadCaseCoefficient> loadCasesCoeffs)
        {
            return null;
        }


        #region Display 3D error points

        /// <summary>
        /// Gets the dislocation points.
        /// </summary>
        /// <param name="point3Ds">The deformation vectors.</param>
        /// <returns>Dictionary of dislocation points.</returns>
        IDictionary<int, IPoint3D> GetDislocationPoints(IDictionary<int, DeformationVector> point3Ds)
        {
            return null;
        }

        #endregion

        #endregion IStructuralResultsReader Members

        /// <summary>
        /// Reports success without copying any results from source to target.
        /// </summary>
        public bool AttachResults(AM.IAnalysisModel analysisModelSource, GALVENO.Results.IResultsLocation resultsLocationSource, AM.IAnalysisModel analysisModelTarget, GALVENO.Results.IResultsLocation resultsLocationTarget, SM.IStructuralModel iStructuralModel, TypeResults typeResults)
        {
            return true;
        }

        /// <summary>
        /// A start/end pair of indices looked up per member id; ReadValues turns StartIndex into
        /// the section's Id and Index.
        /// </summary>
        internal struct SectionRange
        {
            public long StartIndex;
            public long EndIndex;
        }
    }
}
