// Stands in for System.Web.WebPages' HelperResult (ASP.NET Web Pages): the output of a Razor helper,
// written by the action it is made with. Called members only.
using System;
using System.IO;

namespace System.Web.WebPages
{
    public class HelperResult
    {
        public HelperResult(Action<TextWriter> action)
        {
            if (action == null) throw new ArgumentNullException(nameof(action));
        }
    }
}
