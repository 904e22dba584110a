// Stands in for the Tekla Structures API's model connection (host program's API, not rebuilt).
// The running program's model is a plain in-memory store that every Model instance shares:
// a test fills it (Insert objects, set ModelInfo, or Connected = false for no running program)
// and the code reads it back through the calls it makes.
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public class Model
    {
        internal static readonly List<ModelObject> Objects = new List<ModelObject>();
        private static int lastId;
        private static readonly ModelInfo info = new ModelInfo();
        private static readonly WorkPlaneHandler workPlaneHandler = new WorkPlaneHandler();

        /// <summary>Whether a program with an open model is running (what GetConnectionStatus answers).</summary>
        public static bool Connected { get; set; } = true;

        /// <summary>Empties the model (a test starts from a fresh one).</summary>
        public static void Clear()
        {
            lock (Objects)
            {
                Objects.Clear();
            }

            info.ModelName = info.ModelPath = null;
            workPlaneHandler.SetCurrentTransformationPlane(new TransformationPlane());
            Connected = true;
        }

        public bool GetConnectionStatus() => Connected;

        public ModelInfo GetInfo() => info;

        public WorkPlaneHandler GetWorkPlaneHandler() => workPlaneHandler;

        /// <summary>Nothing is buffered here: every change is in the model at once.</summary>
        public bool CommitChanges() => Connected;

        public ModelObject SelectModelObject(Identifier id)
        {
            if (id == null)
            {
                return null;
            }

            lock (Objects)
            {
                return Objects.FirstOrDefault(o => o.Identifier.Equals(id));
            }
        }

        public ObjectSelector GetModelObjectSelector() => new ObjectSelector();

        /// <summary>The objects selected in the program's window.</summary>
        public ModelObjectEnumerator SelectModelObjects() => new UI.ModelObjectSelector().GetSelectedObjects();

        internal static bool Add(ModelObject modelObject)
        {
            if (!Connected)
            {
                return false;
            }

            lock (Objects)
            {
                if (!Objects.Contains(modelObject))
                {
                    modelObject.Identifier.ID = ++lastId;
                    if (modelObject.Identifier.GUID == System.Guid.Empty)
                    {
                        modelObject.Identifier.GUID = System.Guid.NewGuid();
                    }

                    Objects.Add(modelObject);
                }
            }

            return true;
        }

        internal static bool Remove(ModelObject modelObject)
        {
            lock (Objects)
            {
                return Objects.Remove(modelObject);
            }
        }

        internal static bool Contains(ModelObject modelObject)
        {
            lock (Objects)
            {
                return Objects.Contains(modelObject);
            }
        }

        internal static List<ModelObject> Snapshot()
        {
            lock (Objects)
            {
                return Objects.ToList();
            }
        }
    }

    /// <summary>Name and folder of the open model.</summary>
    public class ModelInfo
    {
        public string ModelName { get; set; }

        public string ModelPath { get; set; }
    }

    /// <summary>Enumerates the objects of the model.</summary>
    public class ObjectSelector
    {
        public ModelObjectEnumerator GetAllObjects() => new ModelObjectEnumerator(Model.Snapshot());

        public ModelObjectEnumerator GetAllObjectsWithType(ModelObject.ModelObjectEnum type) => new ModelObjectEnumerator(Model.Snapshot().Where(o => o.Kind == type));
    }
}

namespace Tekla.Structures.Model
{
    /// <summary>Opens a model folder in the program: here it names the open model.</summary>
    public class ModelHandler
    {
        public bool Open(string modelFolder, bool saveCurrent)
        {
            if (!Model.Connected || !System.IO.Directory.Exists(modelFolder))
            {
                return false;
            }

            ModelInfo info = new Model().GetInfo();
            info.ModelPath = modelFolder;
            info.ModelName = System.IO.Path.GetFileName(modelFolder.TrimEnd('/', '\\'));
            return true;
        }

        public bool SetCurrentDirectory(string directory, bool create)
        {
            if (create && !string.IsNullOrEmpty(directory))
            {
                System.IO.Directory.CreateDirectory(directory);
            }

            if (!Model.Connected || !System.IO.Directory.Exists(directory))
            {
                return false;
            }

            new Model().GetInfo().ModelPath = directory;
            return true;
        }

        public bool CommitChanges() => new Model().CommitChanges();
    }

    /// <summary>A component (connection, detail, part) that made parts of the model.</summary>
    public abstract class BaseComponent : ModelObject
    {
        public string Name { get; set; } = string.Empty;
    }

    public class Connection : BaseComponent
    {
        public PositionTypeEnum PositionType { get; set; }
    }
}
