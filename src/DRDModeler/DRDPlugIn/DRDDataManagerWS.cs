/*
 * Serves one held DRDDataManagerData through IDRDesignIO. ReadData hands out its contract, and
 * CommitData replaces the contract and the recorder info. ResultData returns the same object that
 * was passed in, so the caller sees committed changes on its own instance. IsChanged starts true
 * and is cleared by a commit.
 */
using System;
using System.Diagnostics.Eventing.Reader;
using System.ServiceModel;
using CI.BasicTypes;
using CI.DataModel;
using CI.DataModel.Common;
using CI.DataModel.Materials;
using CI.Geometry3D;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Connection;
using SyneLin.Common;
using Unity;
using SyneLin.DRDesignPresenter;
using PrideZa.WS;
using PrideZa.WS.ServiceContract;
using SyneLin.DRDesign;

namespace DRDModeler.DRDPlugIn
{
    public class DRDDataManagerWS : IDRDesignIO
    {
        #region Construction

        public DRDDataManagerWS(IUnityContainer container, DRDDataManagerData data)
        {
            myData = data;
            // The flag stays true until the first CommitData call.
            IsChanged = true;
        }

        #endregion

        #region public properties.
        public DRDDataManagerData ResultData
        {
            get
            {
                return myData;
            }
        }
        #endregion

        #region IDRDesignIO interface implementation
        /// implementatio of IDRDesignIO
        public DRDDataContract ReadData()
        {
            return myData.Data;
        }

        /// <summary>
        /// Both values are stored as given without checks; a null newData makes a later DRDesignID
        /// read fail when it reaches HeaderData.
        /// </summary>
        public bool CommitData(DRDDataContract newData, WsDataRecorderInfo changeInfo)
        {
            myData.Data = newData;
            myData.RecorderInfo = changeInfo;
            // A commit always clears the flag and always reports success.
            IsChanged = false;
            return true;
        }

        /// <summary>
        /// The ID of DRDesign
        /// </summary>
        public Guid DRDesignID
        {
            // The ID is read from the current contract each time, so it follows the latest commit.
            get { return myData.Data.HeaderData.ItemID; }
        }

        #endregion

        #region private properties

        private DRDDataManagerData myData;

        #endregion

        #region IDRDesignIO Members

        public bool IsChanged { get; set; }
        #endregion
    }
}
