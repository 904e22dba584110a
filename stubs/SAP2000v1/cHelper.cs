// Stands in for the SAP2000 API's helper (the COM class "SAP2000v1.Helper"), which attaches to a running
// SAP2000 through its API object name. Host program's API, not rebuilt: the Helper class holds the
// API objects a test has started (Start) and hands them out by name; any other name fails as when
// the program is not running.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SAP2000v1
{
    public interface cHelper
    {
        object GetObject(string typeName);
    }

    public class Helper : cHelper
    {
        private static readonly Dictionary<string, object> running = new Dictionary<string, object>();

        /// <summary>Registers a running API object under its name (what the program does when it starts).</summary>
        public static void Start(string typeName, object apiObject)
        {
            lock (running) running[typeName] = apiObject;
        }

        /// <summary>Removes the API object of that name (the program was closed).</summary>
        public static void Stop(string typeName)
        {
            lock (running) running.Remove(typeName);
        }

        public object GetObject(string typeName)
        {
            lock (running)
            {
                if (typeName != null && running.TryGetValue(typeName, out object apiObject))
                {
                    return apiObject;
                }
            }

            throw new COMException("No running instance of the program was found for " + typeName + ".");
        }
    }
}
