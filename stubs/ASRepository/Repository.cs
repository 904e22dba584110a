// Stands in for Advance Steel's ASRepository assembly: the tables of its data bases (host program's API,
// not rebuilt). A repository is a plain in-memory list per data base and row type that a test fills.
using System;
using System.Collections.Generic;

namespace ASRepository
{
    public enum eDatabase { AstorBase }

    public static class RepositoryFactory
    {
        private static readonly Dictionary<(eDatabase, Type), object> lists = new Dictionary<(eDatabase, Type), object>();

        /// <summary>The rows of type T in the given data base (the number selects nothing here).</summary>
        public static List<T> GetRepository<T>(eDatabase database, int id)
        {
            lock (lists)
            {
                if (!lists.TryGetValue((database, typeof(T)), out object list))
                    lists[(database, typeof(T))] = list = new List<T>();
                return (List<T>)list;
            }
        }
    }
}
