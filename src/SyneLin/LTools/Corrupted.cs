/*
 * Checks that a file, whose path is built from a location returned by helper calls, has a
 * certificate whose derived string matches an expected value and that the file passes a
 * WinVerifyTrust check. A missing certificate, a mismatch or a trust failure each throws into one
 * shared catch. That catch logs the error with the file's GetHash value, then finds a type by
 * reflection and stores the hash in a dictionary reached through two of that type's members.
 * GetHash returns -1 when ViewResolver flags the path or reading fails. Nested n caches the
 * delegates behind every text lookup, and q carries the encoder those lookups use.
 */
using ConModeler.DataProviderService;
using SyneLin.LTools;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Win32;

namespace SyneLin.LTools
{
	internal static partial class Corrupted
	{
		/// <summary>
		/// One logger is created when the class is first used, and every catch block writes to it.
		/// </summary>
		private static IIdeaLogger ideaLogger = FormService.ChangeAddin(XmlFileSet.ChangeAddin(4), (LoggerCreationOptions)1);

		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal static void Check()
		{
			// The q instance holds the encoder, so the type filter and member-name lambdas below
			// can read text with it.
			Corrupted.q context = DriveProvider.ChangeAddin();
			context.enc = ClientTree.ChangeAddin();
			string filePath = null;
			string message = null;
			try
			{
				string resourceName = ConfigLoader.ChangeAddin(CommandFactory.ChangeAddin(PluginDictionary.ChangeAddin()));
				// Each text here comes from a delegate cached in n plus an integer passed to
				// InsertTextFile; the delegate is created on first use and reused afterward.
				filePath = ControlLoader.ChangeAddin(resourceName, DockingPaneFactory.InsertTextFile(context.enc, Corrupted.n.pathPartData ?? (Corrupted.n.pathPartData = new Func<byte[]>(Corrupted.n.Instance.iw)), 157, '\0'));
				X509Certificate x509Certificate = PluginTable.ChangeAddin(filePath);
				try
				{
					// A null certificate throws, so it reaches the shared catch like any other
					// failure.
					if (x509Certificate == null)
					{
						throw MenuCollection.ChangeAddin(DockingPaneFactory.InsertTextFile(context.enc, Corrupted.n.noCertificateData ?? (Corrupted.n.noCertificateData = new Func<byte[]>(Corrupted.n.Instance.ix)), 145, '\0'));
					}
					// This is set before the comparison, so the catch can log it even when a later
					// step throws.
					message = ViewTree.ChangeAddin(x509Certificate, true);
					if (!StreamResolver.ChangeAddin(PcitureEditor.ChangeAddin(x509Certificate), DockingPaneFactory.InsertTextFile(context.enc, Corrupted.n.expectedNameData ?? (Corrupted.n.expectedNameData = new Func<byte[]>(Corrupted.n.Instance.iy)), 211, '\0'), StringComparison.InvariantCultureIgnoreCase))
					{
						throw OptionsFactory.ChangeAddin(DockingPaneFactory.InsertTextFile(context.enc, Corrupted.n.nameMismatchData ?? (Corrupted.n.nameMismatchData = new Func<byte[]>(Corrupted.n.Instance.iz)), 177, '\0'));
					}
				}
				finally
				{
					// Releases the certificate whether or not the comparison threw.
					if (x509Certificate != null)
					{
						PaneToken.ChangeAddin(x509Certificate);
					}
				}
				// Any nonzero result counts as a failure, and its numeric value and name go into
				// the thrown message.
				WinVerifyTrustResult winVerifyTrustResult = EmulatorStack.ChangeAddin(filePath);
				if (winVerifyTrustResult != 0)
				{
					throw MenuCollection.ChangeAddin(PcitureSet.ChangeAddin(DockingPaneFactory.InsertTextFile(context.enc, Corrupted.n.trustFailureData ?? (Corrupted.n.trustFailureData = new Func<byte[]>(Corrupted.n.Instance.ja)), 213, '\0'), (int)winVerifyTrustResult, winVerifyTrustResult.ToString()));
				}
			}
			catch (Exception exception)
			{
				// filePath may still be null if the failure happened before it was assigned, and
				// GetHash receives it as it is.
				int value = EmulatorFactory.ChangeAddin(filePath);
				// The logged message is blank when ViewResolver flags it, for example when the
				// certificate step never ran.
				MethodFactory.ChangeAddin(ideaLogger, DockingPaneFactory.InsertTextFile(context.enc, Corrupted.n.logMessageData ?? (Corrupted.n.logMessageData = new Func<byte[]>(Corrupted.n.Instance.jb)), 213, '\0'), new object[]
				{
					ProcessSet.ChangeAddin(exception),
					value,
					ViewResolver.ChangeAddin(message) ? string.Empty : message
				});
				// This stage has its own catch, so a reflection failure is only logged and never
				// leaves Check.
				try
				{
					UriBuilder uriBuilder = ContextContext.ChangeAddin(CommandFactory.ChangeAddin(PluginDictionary.ChangeAddin()));
					// Candidate types come from an assembly found through a URI and are filtered
					// by IsMatchingType; only the first match is used.
					IEnumerable<Type> source = CommandStack.ChangeAddin(MemoryConverter.ChangeAddin(PaneEditor.ChangeAddin(ConfigLoader.ChangeAddin(ActivatorConverter.ChangeAddin(BookmarkFactory.ChangeAddin(WindowStream.ChangeAddin(uriBuilder), ProjectService.ChangeAddin(uriBuilder)))), XmlFileSet.ChangeAddin(1), DockingPaneFactory.InsertTextFile(context.enc, Corrupted.n.typeLookupData ?? (Corrupted.n.typeLookupData = new Func<byte[]>(Corrupted.n.Instance.jc)), 0, '\0')))).Where(new Func<Type, bool>(context.IsMatchingType));
					if (source.Any<Type>())
					{
						// The first member is read with null arguments to get obj, and the second
						// member, looked up on obj's type, gives the dictionary; the cast yields
						// null if that value isn't an IDictionary<int, object>.
						object obj = IconManager.ChangeAddin(AddinProvider.ChangeAddin(source.First<Type>(), ResourceLoader.ChangeAddin(new Func<string>(context.GetFirstMemberName))), null, null);
						IDictionary<int, object> dictionary = SelectionOptions.ChangeAddin(AddinProvider.ChangeAddin(LineStack.ChangeAddin(obj), ResourceLoader.ChangeAddin(new Func<string>(context.GetSecondMemberName))), obj) as IDictionary<int, object>;
						Func<int> rc;
						// The key delegate is cached like the text delegates, and the hash is
						// stored under the integer it returns.
						if ((rc = Corrupted.n.keySource) == null)
						{
							rc = (Corrupted.n.keySource = (() => 876));
						}
						FileLayout.ChangeAddin(dictionary, StoreLayout.ChangeAddin(rc), value);
					}
				}
				catch (Exception exception2)
				{
					DialogHelper.ChangeAddin(ideaLogger, DockingPaneFactory.InsertTextFile(context.enc, Corrupted.n.checkErrorData ?? (Corrupted.n.checkErrorData = new Func<byte[]>(Corrupted.n.Instance.jh)), 217, '\0'), exception2, null);
				}
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		[global::System.Diagnostics.DebuggerStepThrough]
		internal static int GetHash(string path)
		{
			StringEncoder stringEncoder = ClientTree.ChangeAddin();
			try
			{
				if (!ViewResolver.ChangeAddin(path))
				{
					// FileShare.ReadWrite lets a file that another process holds open for writing
					// still be read; the return inside using closes the stream first.
					using (FileStream fileStream = ResourceConverter.ChangeAddin(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
					{
						return PluginLayout.ChangeAddin(NetworkLayout.ChangeAddin(DriveResolver.ChangeAddin(), fileStream), 0);
					}
				}
			}
			catch (Exception exception)
			{
				DialogHelper.ChangeAddin(ideaLogger, DockingPaneFactory.InsertTextFile(stringEncoder, Corrupted.n.hashErrorData ?? (Corrupted.n.hashErrorData = new Func<byte[]>(Corrupted.n.Instance.ji)), 217, '\0'), exception, null);
			}
			// -1 stands for both a flagged path and a failed read.
			return -1;
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		[global::System.Diagnostics.DebuggerStepThrough]
		private static int GetInt(Func<int> source)
		{
			return PageType.ChangeAddin(source);
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		[global::System.Diagnostics.DebuggerStepThrough]
		private static string GetStr(Func<string> source)
		{
			return GroupList.ChangeAddin(source);
		}

		[Serializable]
		internal sealed partial class n
		{
			/// <summary>
			/// Each field holds a delegate bound to Instance; it is filled lazily by the ??
			/// assignment where it is used and is never set here.
			/// </summary>
			public static Func<byte[]> pathPartData;

			public static Func<byte[]> noCertificateData;

			public static Func<byte[]> expectedNameData;

			public static Func<byte[]> nameMismatchData;

			public static Func<byte[]> trustFailureData;

			public static Func<byte[]> logMessageData;

			public static Func<byte[]> typeLookupData;

			public static Func<byte[]> typeNameData;

			public static Func<byte[]> firstMemberData;

			public static Func<byte[]> secondMemberData;

			public static Func<int> keySource;

			public static Func<byte[]> checkErrorData;

			public static Func<byte[]> hashErrorData;

			public static readonly Corrupted.n Instance = StoreConverter.ChangeAddin();

			public n()
			{
			}
		}

		internal sealed class q
		{
			/// <summary>
			/// Check assigns this before any lambda that reads it runs.
			/// </summary>
			public StringEncoder enc;

			public q()
			{
			}

			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::System.Diagnostics.DebuggerStepThrough]
			internal bool IsMatchingType(Type x)
			{
				// The expected type name has three replacements applied in turn (x to D, y to E, t
				// to m) before both sides go through ProjectProvider and are compared.
				return ActionToken.ChangeAddin(ProjectProvider.ChangeAddin(NetworkScope.ChangeAddin(x)), ProjectProvider.ChangeAddin(DirectoryLoader.ChangeAddin(DirectoryLoader.ChangeAddin(DirectoryLoader.ChangeAddin(DockingPaneFactory.InsertTextFile(this.enc, Corrupted.n.typeNameData ?? (Corrupted.n.typeNameData = new Func<byte[]>(Corrupted.n.Instance.jd)), 3, '\0'), 'x', 'D'), 'y', 'E'), 't', 'm')));
			}

			[global::System.Diagnostics.DebuggerStepThrough]
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal string GetFirstMemberName()
			{
				// This and GetSecondMemberName supply the member names that Check resolves on the
				// matched type and then on obj's type.
				return DockingPaneFactory.InsertTextFile(this.enc, Corrupted.n.firstMemberData ?? (Corrupted.n.firstMemberData = new Func<byte[]>(Corrupted.n.Instance.je)), 1, '\0');
			}

			[global::System.Diagnostics.DebuggerStepThrough]
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal string GetSecondMemberName()
			{
				return DockingPaneFactory.InsertTextFile(this.enc, Corrupted.n.secondMemberData ?? (Corrupted.n.secondMemberData = new Func<byte[]>(Corrupted.n.Instance.jf)), 1, '\0');
			}
		}
	}
}
