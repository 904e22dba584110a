/*
 * Builds a connection model through a replaceable factory. GenerateModel hands the same connection
 * data to the factory to create, in order, the project, messages, members, supports and parametric
 * folder, and then has the factory run its script synchronously. The factory can be replaced at
 * any time through the Factory property.
 */
using SyneLin.OpenModel.Connection;
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.ModelData;
using Autodesk.AdvanceSteel.CADLink;
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.DotNetRoots.Units;
using Autodesk.AdvanceSteel.DocumentManagement;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.CrossSection;
using Autodesk.AdvanceSteel.Topology;
using Autodesk.AdvanceSteel.Profiles;
using SyneLin.IdeaProject;
using SyneLin.WsLibCssService;
using OM = SyneLin.OpenModel;
using System.Diagnostics.CodeAnalysis;


namespace SyneLin.AdvanceSteel
{
    public class ConnectionBuilder : IConnectionBuilder
    {
        private IFactory mFactory;

        public ConnectionBuilder(IFactory Modelfactory)
        {
            mFactory = Modelfactory;
        }
        public IFactory Factory
        {
            get { return mFactory; }
            set { mFactory = value; }
        }

        /// <summary>
        /// Each step gets the same conData and runs in this fixed order. GenerateModel uses
        /// whatever factory is set at call time, and the script runs only after all five create
        /// calls have returned.
        /// </summary>
        public void GenerateModel(SyneLin.OpenModel.Connection.ConnectionData conData)
        {
            Factory.CreateProject(conData);
            Factory.CreateMessages(conData);
            Factory.CreateMembers(conData);
            Factory.CreateSupports(conData);
            Factory.CreateParametricFolder(conData);
            Factory.RunScriptSync();
        }
       
    }
}
