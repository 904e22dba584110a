/*
 * Checks the program's own executable for a signing certificate, compares a value taken from it
 * with an expected string, and accepts the chain status only when it is NoError or UntrustedRoot.
 * Any exception on that path goes to the catch block. The catch block computes a CRC-32-based
 * number for the file, logs it with the error message and public key, then finds a matching type
 * by reflection and stores the number in a dictionary on it. All expected strings and member names
 * come from DomainSite decoding values held by HiddenValues.Instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using PrideZa.Diagnostics;

namespace DRDModeler.DataProviderService
{
    internal static partial class DeploymentList
    { 
        /// <summary>
        /// Shared by both ExtractDevice overloads for their error logging.
        /// </summary>
        private static IIdeaLogger logger = ServerScope.SelectStream(MenuCollection.SelectStream(4), LoggerCreationOptions.Default);

        /// <summary>
        /// Checks the signing certificate of the executable; a failure is logged and the checksum of the executable is handed to the service client.
        /// </summary>
        internal static void ExtractDevice()
        {
            DatabaseService database = new DatabaseService();
            // Must be set before IsServiceType, GetClientMemberName or GetStoreMemberName run,
            // because each reads this decoder.
            database.stringDecoder = new DomainSite();
            // Declared outside the try so the catch block can still pass whatever value was
            // reached to the checksum overload and the log.
            string exePath = null;
            string publicKey = null;
            try
            {
                // certificate validation
                string exeDirectory = ServerInvoker.SelectStream(ClientEventArgs.SelectStream(SymbolDesigner.SelectStream()));
                string exeName = database.stringDecoder.ExtractDevice(HiddenValues.Instance.ExtractDevice, 157, '\0');
                exePath = Path.Combine(exeDirectory, exeName);

                // An unsigned or unreadable file makes this throw, which reaches the same catch
                // block as the explicit throws below; the using disposes the certificate once the
                // checks end.
                using (var cert = X509Certificate.CreateFromSignedFile(exePath))
                {
                    if (cert == null)
                        throw ComponentToken.SelectStream(database.stringDecoder.ExtractDevice(HiddenValues.Instance.SelectStream, 145, '\0'));

                    // Assigned before the comparison so that a mismatch can still log the key.
                    publicKey = QueueSerializer.SelectStream(cert, true);
                    // The comparison ignores case, so a value differing only in letter case still
                    // passes.
                    if (!ConnectionScope.SelectStream(DriveSet.SelectStream(cert), database.stringDecoder.ExtractDevice(HiddenValues.Instance.AddImage, 211, '\0'), StringComparison.InvariantCultureIgnoreCase))
                    {
                        throw ContextInvoker.SelectStream(database.stringDecoder.ExtractDevice(HiddenValues.Instance.RebuildForm, 177, '\0'));
                    }
                }

                DialogFactory chainAuthorityType = DomainLoader.ExtractDevice(exePath);
                // UntrustedRoot is accepted alongside NoError; any other status throws with its
                // numeric value and its name as the format arguments.
                if (chainAuthorityType != DialogFactory.NoError && chainAuthorityType != DialogFactory.UntrustedRoot)
                {
                    throw ComponentToken.SelectStream(System.String.Format(database.stringDecoder.ExtractDevice(HiddenValues.Instance.SelectVector, 213, '\0'),
                        (int)chainAuthorityType, chainAuthorityType.ToString()));
                }
            }
            catch (Exception e)
            {
                // Can be -1 when the path is empty or the file cannot be read.
                int version = DeploymentList.ExtractDevice(exePath);
                ControlStream.SelectStream(logger, database.stringDecoder.ExtractDevice(HiddenValues.Instance.DisposeNetwork, 213, '\0'),
                    new object[] { e.Message, version, DriveSite.SelectStream(publicKey) ? string.Empty : publicKey });
                // A nested try keeps a failure in the reporting step from escaping ExtractDevice;
                // it is only logged.
                try
                {
                    var uriBuilder = ImageSerializer.SelectStream(ClientEventArgs.SelectStream(SymbolDesigner.SelectStream()));
                    // Where is lazy, so IsServiceType runs when Any and First enumerate the
                    // sequence.
                    IEnumerable<Type> type = DialogSerializer.SelectStream(MethodSet.SelectStream(MenuAttribute.SelectStream(ServerInvoker.SelectStream(ServerAttribute.SelectStream(PaneResolver.SelectStream(SymbolCollection.SelectStream(uriBuilder), Domain.SelectStream(uriBuilder)))), MenuCollection.SelectStream(1), database.stringDecoder.ExtractDevice(HiddenValues.Instance.DeleteOptions, 0, '\0')))).Where(database.IsServiceType);
                    // With no matching type, nothing is stored and the failure is only logged.
                    if (type.Any())
                    {
                        object client = ProcessList.SelectStream(VectorList.SelectStream(type.First(), GetText(database.GetClientMemberName)), null, null);
                        // The store member's value is cast with as, so a non-dictionary becomes
                        // null; the number is stored under the key from GetVersionKey.
                        BuilderSerializer.SelectStream(ActivityStack.SelectStream(VectorList.SelectStream(MenuInvoker.SelectStream(client), GetText(database.GetStoreMemberName)), client) as IDictionary<int, object>, GetNumber(HiddenValues.Instance.GetVersionKey), version);
                    }
                }
                catch (Exception e2)
                {
                    DatabaseEditor.SelectStream(logger, database.stringDecoder.ExtractDevice(HiddenValues.Instance.CloseMenuItem, 217, '\0'), e2, null);
                }
            }
        }

        // returns the checksum of the file, or -1
        internal static int ExtractDevice(string exePath)
        {
            // Uses its own decoder so the method works without a DatabaseService.
            DomainSite stringDecoder = new DomainSite();
            try
            {
                if (!DriveSite.SelectStream(exePath))
                {
                    // FileShare.ReadWrite lets the file be opened even when another handle has it
                    // open for writing.
                    using (FileStream fs = ProcessSite.SelectStream(exePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        // DirectorySettings yields four bytes, highest byte first; the result is
                        // converted starting at offset 0.
                        return ReferenceLayout.SelectStream(MethodQueue.SelectStream(new DirectorySettings(), fs), 0);
                    }
                }
            }
            catch (Exception e)
            {
                DatabaseEditor.SelectStream(logger, stringDecoder.ExtractDevice(HiddenValues.Instance.Exit, 217, '\0'), e, null);
            }

            // Returned both for an empty path and after a logged failure, so callers cannot tell
            // these apart.
            return -1;
        }

        private static int GetNumber(Func<int> getter)
        {
            return ToolbarDictionary.SelectStream(getter);
        }

        private static string GetText(Func<string> getter)
        {
            return OutlineEditor.SelectStream(getter);
        }

        [Serializable]
        internal sealed partial class HiddenValues
        {
            public static readonly HiddenValues Instance = Aspect.SelectStream();

            internal int GetVersionKey()
            {
                // Used as the dictionary key under which ExtractDevice stores the checksum.
                return 876;
            }
        }

        private sealed class DatabaseService
        {
            public DomainSite stringDecoder;

            internal bool IsServiceType(Type x)
            {
                // The decoded expected name passes through ToolbarList.SelectStream three times,
                // with the character pairs x/D, y/E and t/m, before the comparison.
                return MemoryManager.SelectStream(DriveResolver.SelectStream(DeviceInfo.SelectStream(x)), DriveResolver.SelectStream(ToolbarList.SelectStream(ToolbarList.SelectStream(ToolbarList.SelectStream(this.stringDecoder.ExtractDevice(HiddenValues.Instance.ShowPlugin, 3, '\0'), 'x', 'D'), 'y', 'E'), 't', 'm')));
            }

            internal string GetClientMemberName()
            {
                return this.stringDecoder.ExtractDevice(HiddenValues.Instance.UpdateStub, 1, '\0');
            }

            internal string GetStoreMemberName()
            {
                return this.stringDecoder.ExtractDevice(HiddenValues.Instance.DisconnectMenuItem, 1, '\0');
            }
        }
    }
}
