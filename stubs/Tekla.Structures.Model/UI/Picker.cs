// Stands in for the Tekla Structures API's interactive picking and selection (host program's API,
// not rebuilt): a user picks in the program's window; here a test queues what the user picks
// (NextPicks: points or model objects) and sets what is selected (Selected). An empty queue is the
// user's interrupt, as in the program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model.UI
{
    public class Picker
    {
        public enum PickObjectsEnum
        {
            PICK_N_OBJECTS,
            PICK_N_PARTS,
            PICK_N_WELDS,
            PICK_N_BOLTGROUPS,
        }

        /// <summary>What the user will pick next: a Point, a ModelObject or a list of them.</summary>
        public static Queue<object> NextPicks { get; } = new Queue<object>();

        /// <summary>The prompts the user was shown.</summary>
        public static List<string> Prompts { get; } = new List<string>();

        public Point PickPoint(string prompt = "") => Next<Point>(prompt);

        public ModelObjectEnumerator PickObjects(PickObjectsEnum enumType, string prompt = "")
        {
            object pick = Next<object>(prompt);
            IEnumerable<ModelObject> objects = pick as IEnumerable<ModelObject> ?? new[] { (ModelObject)pick };
            if (enumType == PickObjectsEnum.PICK_N_PARTS)
            {
                objects = objects.OfType<Part>();
            }

            return new ModelObjectEnumerator(objects);
        }

        private static T Next<T>(string prompt)
            where T : class
        {
            Prompts.Add(prompt);
            if (NextPicks.Count == 0 || !(NextPicks.Peek() is T))
            {
                throw new ApplicationException("User interrupt");
            }

            return (T)NextPicks.Dequeue();
        }
    }

    public class ModelObjectSelector
    {
        /// <summary>The objects selected in the program's window.</summary>
        public static List<ModelObject> Selected { get; } = new List<ModelObject>();

        public ModelObjectEnumerator GetSelectedObjects() => new ModelObjectEnumerator(Selected);

        /// <summary>Selects the objects given (model objects, or identifiers of objects in the model).</summary>
        public bool Select(ArrayList objects)
        {
            var model = new Model();
            Selected.Clear();
            foreach (object o in objects)
            {
                ModelObject modelObject = o as ModelObject ?? (o is Identifier id ? model.SelectModelObject(id) : null);
                if (modelObject != null)
                {
                    Selected.Add(modelObject);
                }
            }

            return Selected.Count == objects.Count;
        }
    }
}
