/*
 * Reads weld results and load factors for an analysis model from files under the model's
 * CheckModelNetDrive folder. The weld readers share one pattern: they check that the
 * ExtLoadFactors file exists in the results subfolder, open the model's block file through
 * c51a105f4e5fa9166e0a76fe00cb5af2e, fill the caller's nested dictionary (outer key from the
 * model's grouping, inner key an item id), and then close the file. Load factors are read with
 * FloatBlockFile or BinaryReader, and the list from GetLoadFactors fits the per-factor criteria
 * overload. AttachResults passes its work to AttachConcreteClass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using AnalysisModel;
using CI;
using CI.Geometry3D;
using GALVENO.Results;
using CI.DataModel;

namespace Holders
{
    internal partial class WeldResultsReader : IGeneralResultsReader, IDisposable
    {
        #region Weld Forces
        /// <summary>
        /// Fills weldForces with one inner dictionary per WeldsById entry, mapping each weld item's
        /// Id to the maximal value array returned for it.
        /// </summary>
        public void GetWeldValueGCS(IAnalysisModel analysisModel, IDictionary<int, IDictionary<int, float[]>> weldForces)
        {
            // The path is built by plain concatenation, so CheckModelNetDrive and ResultsSubFolder
            // must carry their own separators; when the file is absent the method returns and
            // weldForces is left unchanged.
            var isWeldAttached = File.Exists(string.Concat(analysisModel.StructuralModel.CheckModelNetDrive, ExtensionHelper.ResultsSubFolder, analysisModel.StructuralModel.ModelName, ExtensionHelper.ExtLoadFactors));

            if (isWeldAttached)
            {
                string blockFileName = Path.Combine(analysisModel.StructuralModel.CheckModelNetDrive, analysisModel.StructuralModel.ModelName);
                // The block file path has no extension and is joined with Path.Combine, unlike the
                // existence check above; the file stays open until CloseFile below.
                c51a105f4e5fa9166e0a76fe00cb5af2e.OpenFile(1001L, analysisModel.Key, blockFileName, this, null, null, false, null);

                foreach (var pair in analysisModel.WeldsById)
                {
                    IDictionary<int, float[]> forces = new Dictionary<int, float[]>();
                    // An inner dictionary is added for every group, even one whose items return no
                    // value; Add throws if the caller's dictionary already holds this key, so
                    // weldForces should start empty.
                    weldForces.Add(pair.Key, forces);

                    foreach (var phi in pair.Value)
                    {
                        // Each item must be an IModelItem, otherwise the as-cast yields null and
                        // reading Id throws.
                        float[] value = null;
                        if (c51a105f4e5fa9166e0a76fe00cb5af2e.GetWeldValueMaximal((phi as IModelItem).Id, out value))
                        {
                            // When two items share an Id, the first value read is kept and later
                            // ones are dropped.
                            if (!forces.ContainsKey((phi as IModelItem).Id))
                                forces[(phi as IModelItem).Id] = value;
                        }
                    }
                }

                c51a105f4e5fa9166e0a76fe00cb5af2e.CloseFile();
            }
        }

        /// <summary>
        /// Same flow as GetWeldValueGCS, but grouped by MemberWeldsByMemberId and reading
        /// per-element values with GetWeldFemValue; elements returning false get no entry.
        /// </summary>
        public void GetWeldValueStressElements(IAnalysisModel analysisModel, IDictionary<int, IDictionary<int, float[]>> weldStresses)
        {
            var isWeldAttached = File.Exists(string.Concat(analysisModel.StructuralModel.CheckModelNetDrive, ExtensionHelper.ResultsSubFolder, analysisModel.StructuralModel.ModelName, ExtensionHelper.ExtLoadFactors));

            if (isWeldAttached)
            {
                string blockFileName = Path.Combine(analysisModel.StructuralModel.CheckModelNetDrive, analysisModel.StructuralModel.ModelName);
                c51a105f4e5fa9166e0a76fe00cb5af2e.OpenFile(1001L, analysisModel.Key, blockFileName, this, null, null, false, null);

                foreach (var pair in analysisModel.MemberWeldsByMemberId)
                {
                    IDictionary<int, float[]> stresses = new Dictionary<int, float[]>();
                    weldStresses.Add(pair.Key, stresses);

                    foreach (var element in pair.Value)
                    {
                        float[] value = null;
                        if (c51a105f4e5fa9166e0a76fe00cb5af2e.GetWeldFemValue(element, out value))
                        {
                            if (!stresses.ContainsKey(element.Id))
                                stresses[element.Id] = value;
                        }
                    }
                }

                c51a105f4e5fa9166e0a76fe00cb5af2e.CloseFile();
            }
        }

        /// <summary>
        /// Same flow again, storing for each element the single array from GetWeldFemMaxCriteria.
        /// </summary>
        public void GetWeldValueCriteriaElements(IAnalysisModel analysisModel, IDictionary<int, IDictionary<int, float[]>> weldCriterias)
        {
            var isWeldAttached = File.Exists(string.Concat(analysisModel.StructuralModel.CheckModelNetDrive, ExtensionHelper.ResultsSubFolder, analysisModel.StructuralModel.ModelName, ExtensionHelper.ExtLoadFactors));

            if (isWeldAttached)
            {
                string blockFileName = Path.Combine(analysisModel.StructuralModel.CheckModelNetDrive, analysisModel.StructuralModel.ModelName);
                c51a105f4e5fa9166e0a76fe00cb5af2e.OpenFile(1001L, analysisModel.Key, blockFileName, this, null, null, false, null);

                foreach (var pair in analysisModel.MemberWeldsByMemberId)
                {
                    IDictionary<int, float[]> criteria = new Dictionary<int, float[]>();
                    weldCriterias.Add(pair.Key, criteria);

                    foreach (var element in pair.Value)
                    {
                        float[] value = null;
                        if (c51a105f4e5fa9166e0a76fe00cb5af2e.GetWeldFemMaxCriteria(element, out value))
                        {
                            if (!criteria.ContainsKey(element.Id))
                                criteria[element.Id] = value;
                        }
                    }
                }

                c51a105f4e5fa9166e0a76fe00cb5af2e.CloseFile();
            }
        }

        /// <summary>
        /// Per-factor variant: each element gets a list of arrays, filled by GetWeldFemMaxCriteria
        /// using the given factors, typically those from GetLoadFactors.
        /// </summary>
        public void GetWeldValueCriteriaElements(IAnalysisModel analysisModel, IDictionary<int, IDictionary<int, IList<float[]>>> weldCriterias, IList<double> factors)
        {
            var isWeldAttached = File.Exists(string.Concat(analysisModel.StructuralModel.CheckModelNetDrive, ExtensionHelper.ResultsSubFolder, analysisModel.StructuralModel.ModelName, ExtensionHelper.ExtLoadFactors));

            if (isWeldAttached)
            {
                string blockFileName = Path.Combine(analysisModel.StructuralModel.CheckModelNetDrive, analysisModel.StructuralModel.ModelName);
                c51a105f4e5fa9166e0a76fe00cb5af2e.OpenFile(1001L, analysisModel.Key, blockFileName, this, null, null, false, null);

                foreach (var pair in analysisModel.MemberWeldsByMemberId)
                {
                    IDictionary<int, IList<float[]>> criteria = new Dictionary<int, IList<float[]>>();
                    weldCriterias.Add(pair.Key, criteria);

                    foreach (var element in pair.Value)
                    {
                        // A fresh list is made for each element; it is stored only when the call
                        // returns true, and only for the first element with a given Id.
                        IList<float[]> value = new List<float[]>();
                        if (c51a105f4e5fa9166e0a76fe00cb5af2e.GetWeldFemMaxCriteria(element, value, factors))
                        {
                            if (!criteria.ContainsKey(element.Id))
                                criteria[element.Id] = value;
                        }
                    }
                }

                c51a105f4e5fa9166e0a76fe00cb5af2e.CloseFile();
            }
        }

        /// <summary>
        /// Get the value of factor from the analysis results
        /// </summary> 
        /// <param name="analysisModel">analysis model</param>
        /// <returns>factor</returns>
        public double GetLoadFactor(IAnalysisModel analysisModel)
        {
            // Returned unchanged when the ExtLoadFactor file is missing, so callers get a neutral
            // factor of 1.
            double loadFactor = 1;
            string loadFactorFile = Path.Combine(Path.Combine(analysisModel.StructuralModel.CheckModelNetDrive, analysisModel.StructuralModel.ModelName), ExtensionHelper.ExtLoadFactor);
            if (File.Exists(loadFactorFile))
            {
                var file = new FloatBlockFile();
                file.OpenForReading(loadFactorFile, false);
                float[] loadFactorBuffer = new float[1];
                // Only the first float of the file is read; any further values are ignored.
                int read = file.ReadBlock(loadFactorBuffer, 0, 1);
                loadFactor = loadFactorBuffer[0];
                file.Close();
            }

            return loadFactor;
        }

        /// <summary>
        /// Get the value of factors from the analysis results
        /// </summary> 
        /// <param name="analysisModel">analysis model</param>
        /// <returns>factors</returns>
        public IList<double> GetLoadFactors(IAnalysisModel analysisModel)
        {
            // Returns an empty list when the ExtLoadFactors file is missing.
            IList<double> loadFactors = new List<double>();
            string loadFactorsFile = Path.Combine(Path.Combine(analysisModel.StructuralModel.CheckModelNetDrive, analysisModel.StructuralModel.ModelName), ExtensionHelper.ExtLoadFactors);
            string loadFactorFile = Path.Combine(Path.Combine(analysisModel.StructuralModel.CheckModelNetDrive, analysisModel.StructuralModel.ModelName), ExtensionHelper.ExtLoadFactor);
            if (File.Exists(loadFactorsFile))
            {
                // The count comes from the header of the ExtLoadFactors file, while the values
                // themselves are read from the ExtLoadFactor file below.
                int count = GetLoadFactorCount(analysisModel, loadFactorsFile);

                BinaryReader reader = new BinaryReader(File.Open(loadFactorFile, FileMode.Open));
                // The first value is narrowed to float before being stored, so it keeps only float
                // precision while later values keep full double precision.
                var factor = (float)reader.ReadDouble();
                loadFactors.Add(factor);
                // The first value is always read, even when count is 0 or negative; for count 3
                // the file must hold three doubles, giving a list of three factors.
                for (int i = 1; i < count; i++)
                {
                    var nextFactor = reader.ReadDouble();
                    loadFactors.Add(nextFactor);
                }
                reader.Close();
            }

            return loadFactors;
        }

        /// <summary>
        /// Gets the count of factors.
        /// </summary>
        /// <param name="analysisModel">The analysis model.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>count of factors</returns>
        static int GetLoadFactorCount(IAnalysisModel analysisModel, string fileName)
        {
            // The header is two Int64 values; only the first is returned, cast to int, and the
            // second is read but not used.
            BinaryReader reader = new BinaryReader(File.Open(fileName, FileMode.Open));

            var factorInt = (int)reader.ReadInt64();
            long factorsLength = reader.ReadInt64();

            reader.Close();

            return factorInt;
        }
        #endregion

        /// <summary>
        /// Returns false as soon as AttachConcreteClass reports failure for the given source and
        /// target models and locations, and true otherwise.
        /// </summary>
        public bool AttachResults(IAnalysisModel analysisModelSource, IResultsLocation resultsLocationSource, 
            IAnalysisModel analysisModelTarget, IResultsLocation resultsLocationTarget, GALVENO.StructModel.IStructuralModel iStructuralModel, TypeResults typeResults)
        {
            
            if (!AttachConcreteClass(analysisModelSource, resultsLocationSource, analysisModelTarget, resultsLocationTarget, iStructuralModel, typeResults))
                return false;

            return true;
        }

    }
}
