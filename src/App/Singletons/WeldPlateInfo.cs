using SyneLin.OpenModel.Connection;
using System;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using TSG = Tekla.Structures.Geometry3d;
using PrideZa.TeklaShared.Descriptors;
using SyneLin.OpenModel;
using System.Collections.Generic;


namespace App.Singletons
{
    /// <summary>
    /// Per-weld record linking a Tekla weld to the plate data produced for it and to the beam and
    /// plate ids used in its labels.
    /// </summary>
    class WeldPlateInfo
    {
        #region members
        /// <summary>
        /// Resulting weld data
        /// </summary>
        private PlateData plateData;

        /// <summary>
        /// Index of the edge of plate where the weld has started.
        /// </summary>
        private int edgeInx;

        /// <summary>
        /// These index values used by TS for avoiding ambiguity in construction the weld
        /// </summary>
        private List<int> edgeInxCandidates;

        /// <summary>
        /// Id of assembly primary part. Beam for single plate node.
        /// </summary>
        private int beamId;

        /// <summary>
        /// Id of assembly secondary part. Plate for single plate node.
        /// Value is <= 0 in model with beam splices and single beam node with no plate on the weld, when membersNode.Id is passed to combine the specified one with all neighbouring members.
        /// </summary>
        private int plateId;

        /// <summary>
        /// Tekla weld this data belongs to.
        /// </summary>
        private BaseWeld weld;

        /// <summary>
        /// Specify if current wi data was created for weld defined by ONLY summurizing of all surfaces that leads to some edge. Currently it is used for weld id checki
        /// in case, that user has defined weld both as sum of surfaces and net surface.
        /// </summary>
        private bool isDefinedBySurface;
        #endregion

        #region properties

        internal PlateData PlateData
        {
            get { return plateData; }
            set { plateData = value; }
        }

        internal int EdgeInx
        {
            get { return edgeInx; }
            set { edgeInx = value; }
        }

        /// <summary>
        /// May be null until assigned; nothing here creates the list.
        /// </summary>
        internal List<int> EdgeInxCandidates
        {
            get { return edgeInxCandidates; }
            set { edgeInxCandidates = value; }
        }

        internal int BeamId
        {
            get { return beamId; }
            set { beamId = value; }
        }

        internal int PlateId
        {
            get { return plateId; }
            set { plateId = value; }
        }

        internal BaseWeld Weld
        {
            get { return weld; }
            set { weld = value; }
        }

        internal bool IsDefinedBySurface
        {
            get { return isDefinedBySurface; }
            set { isDefinedBySurface = value; }
        }
        #endregion

        /// <summary>
        /// Label rule: a positive BeamId with a positive PlateId gives "beam/plate", for example 12
        /// and 34 give "12/34"; a positive BeamId with PlateId &lt;= 0 gives null; BeamId &lt;= 0
        /// gives "PlateId=" plus the plate id.
        /// </summary>
        internal string BuildWeldLabel()
        {            
            // Callers must handle null here, because a beam without a positive plate id yields no
            // label rather than a beam-only one.
            if (BeamId > 0)
            {
                if (PlateId > 0)
                {
                    return string.Format("{0}/{1}", BeamId, PlateId);
                }
                else
                    return null;
            }
           
            // Reached for any BeamId <= 0, including zero or negative PlateId, so "PlateId=0" is a
            // possible result.
            return string.Format("PlateId={0}", PlateId);
        }

        /// <summary>
        /// Get string to create dictionary key based on current instance of <see cref="WeldPlateInfo"/>
        /// </summary>
        /// <returns></returns>
        internal string BuildBeamLabel()
        {
            // The key reuses the "PlateId=" prefix with the beam id, so beam 34 and plate 34
            // produce the same string "PlateId=34" and can collide in one dictionary.
            if (BeamId > 0)
            {
                return string.Format("PlateId={0}", BeamId);
            }
            else
                return null;
        }
    }
}
