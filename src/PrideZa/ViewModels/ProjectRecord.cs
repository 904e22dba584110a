/*
 * Holds a project's country code, creation and modification times and path, and turns each time
 * into a short and a long display string through two static helpers.
 */
using CI;
using ValroTra;
using System;
using System.IO;

namespace PrideZa.ViewModels
{
    public class ProjectRecord
    {
        public ProjectRecord()
        {

        }

        public CountryCode Code { get; set; }

        public DateTime Created { get; set; }

        public string CreatedShort
        {
            get
            {
                // A local copy is passed because the helper takes a ref, so whatever it does to
                // the value never reaches Created.
                DateTime created = Created;
                return StubService.RebuildBookmark(ref created);
            }
        }

        public string CreatedLong
        {
            get
            {
                DateTime created = Created;
                return MethodConverter.RebuildBookmark(ref created);
            }
        }

        public DateTime Modified { get; set; }

        public string ModifiedShort
        {
            get
            {
                DateTime modified = Modified;
                return StubService.RebuildBookmark(ref modified);
            }
        }

        public string ModifiedLong
        {
            get
            {
                // Same copy-then-ref pattern as CreatedLong, applied to Modified.
                DateTime modified = Modified;
                return MethodConverter.RebuildBookmark(ref modified);
            }
        }

        public string Path { get; set; }
    }
}
