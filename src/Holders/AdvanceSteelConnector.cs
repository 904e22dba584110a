/*
 * Turns a selection in an Advance Steel model into a ConDataContract. The constructor stores the
 * design code and makes sure a WPF Application with a window exists. It also hooks ResolveAssembly
 * so that dependent assemblies can be loaded from a computed folder, and Dispose unhooks it.
 * GetSelection checks a license seat, prompts the user and gathers beams through CollectBeams.
 * ExportSelection or ExportCurrentSelection then pass the filled SelectionDescriptor to
 * CreateContract, which exports, converts and, when items are missing, shows a report before
 * exporting again. LoadResources runs only while IdeaConCheckCmdBase.ResourcesInitialized is
 * false, and each caller then sets that flag.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.Modelling;
using ConModeler.Data;
using SyneLin.AdvanceSteel;
using SyneLin.ConversionSupportUI;
using SyneLin.WsLibCssService;
using PrideZa.Diagnostics;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using CI;

namespace Holders
{
	internal partial class AdvanceSteelConnector : IDisposable
	{
		/// <summary>
		/// Static, so the value set through IdeaInstallDir is shared by every connector.
		/// </summary>
		private static string ideaInstallDir;

		/// <summary>
		/// Set by Dispose(bool), so a second Dispose call does nothing.
		/// </summary>
		private bool disposed;

		internal AdvanceSteelConnector(CodeType designCode)
		{
			InstanceHolder762.Invoke(this, designCode);
			// Creating a WPF Application makes it the current one, and WPF throws on a second
			// Application in the same domain, so this branch runs only when SharedHolder056
			// returns nothing.
			if (SharedHolder056.Invoke() == null)
			{
				new Application();
				// The new application is not kept from the line above but read back through
				// SharedHolder056, the same call the null test uses.
				Application application = SharedHolder056.Invoke();
				Window window = new Window();
				SharedHolder014.InvokeOn(window, 0.0);
				InstanceHolder242.InvokeOn(window, 0.0);
				SigningStateBw.InvokeOn(window, false);
				SharedHolder095.InvokeOn(window, WindowStyle.None);
				InstanceHolder122.InvokeOn(window, false);
				SharedSlot101.InvokeOn(window, true);
				InstanceHolder882.InvokeOn(application, window);
			}
			InstanceHolder382.Invoke(Singleton22.Invoke(SharedSlot086.InvokeOn(Holder055.Invoke())));
			// Dispose removes this handler by passing a new delegate to the same static method,
			// which works because such delegates compare equal.
			DefaultHolderEL.InvokeOn(SharedSlot098.Invoke(), new ResolveEventHandler(ResolveAssembly));
		}

		/// <summary>
		/// Field initializers run before the constructor body, so logger is ready for anything the
		/// constructor calls.
		/// </summary>
		private IIdeaLogger logger = Holder088.Invoke(StringTable.Get(1116), 0);
		internal CodeType DesignCode
		{
			get
			{
				return designCode;
			}
			set
			{
				designCode = value;
			}
		}

		internal static string GetStringResource()
		{
			return StringTable.Get(1);
		}

		private CodeType designCode;

		/// <summary>
		/// Returns null when the license check fails or the prompt throws. Otherwise it returns a
		/// descriptor that, unless skipPrompt is set, holds the beams found by CollectBeams.
		/// </summary>
		internal SelectionDescriptor GetSelection(bool keepSelection = false, bool skipPrompt = false)
		{
			object seatStatus = null;
			StringDecoder decoder = new StringDecoder();
			try
			{
				SigningStateJ.Invoke(LicenseObjectFactory.CreateInstance<ISeatStatusProvider>(), null);
				// seatStatus is filled through the ref argument, and unboxing it as uint throws if
				// the boxed value has another type.
				InstanceHolder432.InvokeOn(InstanceHolder34.InvokeOn(Singleton129.Invoke()), 1034, ref seatStatus);
				// This throw lands in the catch below along with any other error, so callers never
				// see an exception here, only null after the fallback message goes to Holder129.
				if (seatStatus == null || (uint)seatStatus == 0u)
				{
					throw Singleton03.Invoke(decoder.Decode(DelegateCache.LicenseBytesProvider ?? (DelegateCache.LicenseBytesProvider = new Func<byte[]>(DelegateCache.Instance.GetLicenseErrorBytes)), 0, '\0'));
				}
			}
			catch (Exception)
			{
				Holder129.Invoke(decoder.Decode(DelegateCache.FallbackBytesProvider ?? (DelegateCache.FallbackBytesProvider = new Func<byte[]>(DelegateCache.Instance.GetFallbackErrorBytes)), 0, '\0'));
				return null;
			}
			LoggerCallHolder.InvokeOn(logger, InstanceHolderEG.Invoke(StringTable.Get(6), null, 0), null, null);
			SelectionDescriptor selectionDescriptor = SharedHolder105.Invoke();
			DefaultHolderEF.InvokeOn(selectionDescriptor, SigningStateCr.Invoke());
			SelectionStateHolder.InvokeOn(selectionDescriptor, Holder063.Invoke());
			SelectionDescriptor selectionDescriptor2 = selectionDescriptor;
			ModelStateHolder.Prepare();
			// With skipPrompt set, neither the prompt nor CollectBeams runs, so the descriptor
			// comes back without gathered beams.
			if (!skipPrompt)
			{
				try
				{
					InstanceHolder27.InvokeOn(selectionDescriptor2, InstanceHolder262.Invoke(StringTable.Get(25), 0));
				}
				catch (Exception ex2)
				{
					// A failed prompt is logged and ends the call with null, and every later step
					// is skipped.
					SharedHolder089.InvokeOn(logger, StringTable.Get(66), ex2, null);
					return null;
				}
				Holder129.Invoke(StringTable.Get(161));
				Holder110.InvokeOn(selectionDescriptor2, SigningStateDk.Invoke());
				CollectBeams(selectionDescriptor2);
			}
			if (!keepSelection)
			{
				Holder129.Invoke(StringTable.Get(180));
				SelectionStateHolder.InvokeOn(selectionDescriptor2, SigningStateDk.Invoke());
			}
			return selectionDescriptor2;
		}

		/// <summary>
		/// Adds each selected object whose type code is 203, 217 or 218 to the collection from
		/// Singleton108, as Beam, CompoundStraightBeam or PolyBeam respectively, and ignores other
		/// types. The struct enumerator is passed by ref so each call advances the same value
		/// rather than a copy, and finally disposes it even when a call throws.
		/// </summary>
		public static void CollectBeams(SelectionDescriptor selection)
		{
			List<ObjectId>.Enumerator enumerator = DefaultHolderDW.InvokeOn(SharedInstanceHolderBX.InvokeOn(selection));
			try
			{
				while (Singleton40.Invoke(ref enumerator))
				{
					ObjectId objectId = SharedHolder093.Invoke(ref enumerator);
					FilerObject filerObject = SharedHolder109.Invoke(objectId);
					if (!Holder113.Invoke(filerObject, null))
					{
						switch (SigningStateY.InvokeOn(filerObject))
						{
						case (FilerObject.eObjectType)203:
						{
							Beam beam = filerObject as Beam;
							SharedSlot059.InvokeOn(Singleton108.InvokeOn(selection), beam);
							break;
						}
						case (FilerObject.eObjectType)217:
						{
							CompoundStraightBeam compoundBeam = filerObject as CompoundStraightBeam;
							SharedSlot059.InvokeOn(Singleton108.InvokeOn(selection), compoundBeam);
							break;
						}
						case (FilerObject.eObjectType)218:
						{
							PolyBeam polyBeam = filerObject as PolyBeam;
							SharedSlot059.InvokeOn(Singleton108.InvokeOn(selection), polyBeam);
							break;
						}
						}
					}
				}
			}
			finally
			{
				enumerator.Dispose();
			}
		}

		/// <summary>
		/// Repeats CollectBeams' loop, but first calls DefaultHolderEF on the selection and calls
		/// Holder002 on every id before opening it. It then builds the contract from the filled
		/// selection.
		/// </summary>
		internal ConDataContract ExportSelection(SelectionDescriptor selection)
		{
			DefaultHolderEF.InvokeOn(selection, SigningStateCr.Invoke());
			List<ObjectId>.Enumerator enumerator = DefaultHolderDW.InvokeOn(SharedInstanceHolderBX.InvokeOn(selection));
			try
			{
				while (Singleton40.Invoke(ref enumerator))
				{
					ObjectId objectId = SharedHolder093.Invoke(ref enumerator);
					Holder002.InvokeOn(objectId);
					FilerObject filerObject = SharedHolder109.Invoke(objectId);
					if (!Holder113.Invoke(filerObject, null))
					{
						switch (SigningStateY.InvokeOn(filerObject))
						{
						case (FilerObject.eObjectType)203:
						{
							Beam beam = filerObject as Beam;
							SharedSlot059.InvokeOn(Singleton108.InvokeOn(selection), beam);
							break;
						}
						case (FilerObject.eObjectType)217:
						{
							CompoundStraightBeam compoundBeam = filerObject as CompoundStraightBeam;
							SharedSlot059.InvokeOn(Singleton108.InvokeOn(selection), compoundBeam);
							break;
						}
						case (FilerObject.eObjectType)218:
						{
							PolyBeam polyBeam = filerObject as PolyBeam;
							SharedSlot059.InvokeOn(Singleton108.InvokeOn(selection), polyBeam);
							break;
						}
						}
					}
				}
			}
			finally
			{
				enumerator.Dispose();
			}
			return CreateContract(selection);
		}

		internal ConDataContract ExportCurrentSelection(bool keepSelection = false)
		{
			// GetSelection already runs CollectBeams when it prompts, so the result goes straight
			// to CreateContract. A null selection gives a null contract.
			SelectionDescriptor selection = GetSelection(keepSelection, false);
			if (selection == null)
			{
				return null;
			}
			return CreateContract(selection);
		}

		[Serializable]
		internal sealed partial class DelegateCache
		{
			public static readonly DelegateCache Instance = InstanceHolder31.Invoke();

			/// <summary>
			/// Both providers are filled on first use by the ?? assignments in GetSelection, so
			/// each delegate is created once and reused.
			/// </summary>
			public static Func<byte[]> LicenseBytesProvider;

			public static Func<byte[]> FallbackBytesProvider;
		}

		/// <summary>
		/// Exports once and converts with a MissingItemsReport. For example, if that first
		/// conversion flags missing items, the report is shown; a false result from SharedSlot102
		/// returns null, and a true result triggers a second export that is converted with no
		/// report.
		/// </summary>
		internal ConDataContract CreateContract(SelectionDescriptor selection)
		{
			ConDataContract contract = null;
			ModelExporter exporter = new ModelExporter();
			ExportedModel exportedModel = exporter.Export(InstanceHolder91.InvokeOn(selection), Singleton108.InvokeOn(selection), InstanceHolder1262.InvokeOn(selection));
			// The CountryCode is converted, through the CountryCode type handle, from the string
			// form of what InstanceHolderEE returns for this connector.
			MissingItemsReport missingItemsReport = InstanceHolder15.Invoke(MissingItemsReport.AdvanceSteelID, (CountryCode)InstanceHolder77.Invoke(Holder029.Invoke(typeof(CountryCode).TypeHandle), InstanceHolderEE.Invoke(this).ToString()));
			{
				ContractConverter converter = new ContractConverter(InstanceHolderEE.Invoke(this));
				try
				{
					contract = converter.Convert(exportedModel, missingItemsReport);
					if (InstanceHolder532.InvokeOn(missingItemsReport))
					{
						if (!IdeaConCheckCmdBase.ResourcesInitialized)
						{
							LoadResources();
							IdeaConCheckCmdBase.ResourcesInitialized = true;
						}
						// Holder090 and SharedHolder067 bracket the report on the same object read
						// from the application, and SharedHolder067 runs on both the cancel path
						// and the continue path.
						Holder090.InvokeOn(SharedSlot116.InvokeOn(SharedHolder056.Invoke()));
						if (!SharedSlot102.Invoke(missingItemsReport, SharedSlot116.InvokeOn(SharedHolder056.Invoke())))
						{
							SharedHolder067.InvokeOn(SharedSlot116.InvokeOn(SharedHolder056.Invoke()));
							return null;
						}
						SharedHolder067.InvokeOn(SharedSlot116.InvokeOn(SharedHolder056.Invoke()));
						exportedModel = exporter.Export(InstanceHolder91.InvokeOn(selection), Singleton108.InvokeOn(selection), InstanceHolder1262.InvokeOn(selection));
						contract = converter.Convert(exportedModel, null);
					}
				}
				finally
				{
					// The finally block also runs on the return-null path, so the converter
					// reaches SharedHolder038 whatever the outcome.
					if (converter != null)
					{
						SharedHolder038.InvokeOn(converter);
					}
				}
				return contract;
			}
		}

		public static string IdeaInstallDir
		{
			get
			{
				return ideaInstallDir;
			}
			set
			{
				ideaInstallDir = value;
			}
		}

		/// <summary>
		/// Shows the report for MissingItemsReport.AdvanceSteelID with the same resource guard and
		/// Holder090/SharedHolder067 bracket as CreateContract, without exporting anything.
		/// </summary>
		internal void ReportMissingItems()
		{
			if (!IdeaConCheckCmdBase.ResourcesInitialized)
			{
				LoadResources();
				IdeaConCheckCmdBase.ResourcesInitialized = true;
			}
			Holder090.InvokeOn(SharedSlot116.InvokeOn(SharedHolder056.Invoke()));
			SigningStateEh.Invoke(MissingItemsReport.AdvanceSteelID, SharedSlot116.InvokeOn(SharedHolder056.Invoke()));
			SharedHolder067.InvokeOn(SharedSlot116.InvokeOn(SharedHolder056.Invoke()));
		}

		/// <summary>
		/// Passes ten string-table entries to InstanceHolder1192. It then builds two
		/// ResourceDictionary objects, each given a URI from the string table, and adds them in
		/// order to the collection reached from the application.
		/// </summary>
		private static void LoadResources()
		{
			InstanceHolder1192.Invoke(StringTable.Get(225));
			InstanceHolder1192.Invoke(StringTable.Get(286));
			InstanceHolder1192.Invoke(StringTable.Get(335));
			InstanceHolder1192.Invoke(StringTable.Get(402));
			InstanceHolder1192.Invoke(StringTable.Get(473));
			InstanceHolder1192.Invoke(StringTable.Get(544));
			InstanceHolder1192.Invoke(StringTable.Get(603));
			InstanceHolder1192.Invoke(StringTable.Get(668));
			InstanceHolder1192.Invoke(StringTable.Get(729));
			InstanceHolder1192.Invoke(StringTable.Get(770));
			ResourceDictionary firstDictionary = InstanceHolder742.Invoke();
			Singleton15.InvokeOn(firstDictionary, InstanceHolder101.Invoke(StringTable.Get(809), UriKind.RelativeOrAbsolute));
			SharedHolder071.InvokeOn(SigningStateDv.InvokeOn(SigningStateC.InvokeOn(SharedHolder056.Invoke())), firstDictionary);
			ResourceDictionary secondDictionary = InstanceHolder742.Invoke();
			Singleton15.InvokeOn(secondDictionary, InstanceHolder101.Invoke(StringTable.Get(961), UriKind.RelativeOrAbsolute));
			SharedHolder071.InvokeOn(SigningStateDv.InvokeOn(SigningStateC.InvokeOn(SharedHolder056.Invoke())), secondDictionary);
		}

		/// <summary>
		/// Builds a file path from the requested assembly's name plus a suffix, under the folder
		/// from Singleton68, and loads it only if SharedHolder076 accepts the path.
		/// </summary>
		private static Assembly ResolveAssembly(object sender, ResolveEventArgs args)
		{
			try
			{
				AssemblyName assemblyName = SigningStateDf.Invoke(Singleton127.InvokeOn(args));
				string path = InstanceHolder3.Invoke(Singleton68.Invoke(), SigningStateAb.Invoke(InstanceHolder87.InvokeOn(assemblyName), StringTable.Get(1107)));
				if (SharedHolder076.Invoke(path))
				{
					return Singleton137.Invoke(path);
				}
			}
			catch (Exception)
			{
			}
			// Both a rejected path and a swallowed exception end here, and returning null lets the
			// runtime continue with its normal failure for that assembly.
			return null;
		}

		public void Dispose()
		{
			Dispose(true);
			// Called only after Dispose(true) has run, with this instance as the argument.
			SharedHolder085.Invoke(this);
		}

		private void Dispose(bool disposing)
		{
			if (!disposed)
			{
				// When disposing is false, the handler removal is skipped, but the object is still
				// marked disposed.
				if (disposing)
				{
					DefaultHolderDZ.InvokeOn(SharedSlot098.Invoke(), new ResolveEventHandler(ResolveAssembly));
				}
				disposed = true;
			}
		}
	}
}
