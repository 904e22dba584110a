// Stand-in for ASP.NET Core MVC API versioning: maps a controller action to an API version.
using System;

namespace Microsoft.AspNetCore.Mvc
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true, Inherited = false)]
    public sealed class MapToApiVersionAttribute : Attribute
    {
        public MapToApiVersionAttribute(string version)
        {
            Version = version;
        }

        public string Version { get; }
    }
}
