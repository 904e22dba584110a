/*
 * Protects and unprotects strings through calls given DataProtectionScope.CurrentUser and the
 * shared static entropy field, so Unprotect only reads back text protected under the same user
 * scope and entropy. Protect passes null through unchanged, while Unprotect turns rejected or
 * unreadable input into an empty string.
 */
namespace SyneLin.WsBase
{
    internal class LineSet
    {
        /// <summary>
        /// Passed as the entropy argument to both the protect and the unprotect call, so both sides
        /// must see the same value for a round trip to succeed.
        /// </summary>
        private static byte[] entropy;
        public LineSet()
        {
        }
        internal static string Protect(string text)
        {
            string result;
            // Null input yields null rather than an empty string, unlike Unprotect.
            if (text == null)
            {
                result = null;
            }
            else
            {
                result = PartitionSet.NavigateBookmark(NodeOptions.NavigateBookmark(EditorManager.NavigateBookmark(OptionsAttribute.NavigateBookmark(), text), LineSet.entropy, System.Security.Cryptography.DataProtectionScope.CurrentUser));
            }
            return result;
        }
        internal static string Unprotect(string text)
        {
            // An empty string comes back both for input this check rejects and for any exception
            // in the try block, so callers cannot tell a failure from empty stored text.
            if (BookmarkService.NavigateBookmark(text))
            {
                return string.Empty;
            }
            try
            {
                byte[] unprotected = DiskStream.NavigateBookmark(AddinSettings.NavigateBookmark(text), LineSet.entropy, System.Security.Cryptography.DataProtectionScope.CurrentUser);
                return ContextSettings.NavigateBookmark(OptionsAttribute.NavigateBookmark(), unprotected);
            }
            catch
            {
            }
            return string.Empty;
        }
    }
}
