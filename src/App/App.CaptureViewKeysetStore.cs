/*
 * Lets the user pick a folder with a FolderBrowserDialog, checks it, and produces a
 * HostedModelerResult on a task started through SharedMode.Invoke().StartNew. The dialog and the
 * checks run on the calling thread; only the result-building methods run through StartNew. A
 * non-OK dialog gives a cancelled result from the cached DelegateCache delegate. A path rejected
 * by FileHashComparer or failing either database-file check gives a Completed result with a
 * message. Otherwise LoadStructModel builds the service input. OpenContext carries the path and
 * the owning command into those methods, and a static logger records the start and any load
 * failure.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using CI.Common;
using GALVENO.Services.Common;
using GALVENO.StartupApp;
using GALVENO.StructModel;
using PrideZa.Diagnostics;
using Sentry;

namespace App
{
	internal class OpenStructModelCommand : CommandBase<HostedModelerResult>
	{
		/// <summary>
		/// One logger shared by every instance, created when the class is first initialised.
		/// </summary>
		private static IIdeaLogger logger = RafterHolder.Invoke(ResourceStringLookup.Get(15945), default(LoggerCreationOptions));

		internal OpenStructModelCommand(MainViewController controller) : base(controller)
		{
		}

		internal override Task<HostedModelerResult> ExecuteAsync()
		{
			// Context fields are captured by the delegates passed to StartNew; Owner gives
			// LoadStructModel access to MainController.
			OpenContext context = new OpenContext();
			context.Owner = this;
			StaticCode.InvokeOn(logger, ResourceStringLookup.Get(15870), null);
			FolderBrowserDialog dialog = InstanceHolder21.Invoke();
			BaselineSlot.InvokeOn(dialog, SelfHolder127.InvokeOn(MainController));
			DialogRootSetter.InvokeOn(dialog, SelfHolder143.Invoke());
			// Any dialog result other than OK ends the command as a cancellation.
			if (DialogResultReader.InvokeOn(dialog) != DialogResult.OK)
			{
				// The delegate is created on the first cancellation and stored; later
				// cancellations reuse it because ?? assigns only while the field is null.
				return SharedMode.Invoke().StartNew(DelegateCache.cachedFunc ?? (DelegateCache.cachedFunc = new Func<HostedModelerResult>(DelegateCache.Instance.CreateCancelled)));
			}
			context.ModelPath = QualifierNoticeParser.InvokeOn(dialog);
			context.Model = null;
			// FileHashComparer returning false for the chosen path short-circuits to a Completed
			// result carrying the path in its message.
			if (!FileHashComparer.Invoke(context.ModelPath))
			{
				return SharedMode.Invoke().StartNew(new Func<HostedModelerResult>(context.BuildFromPath));
			}
			// Both the database path and the path InstanceHolder139 derives from it must pass
			// ThumbprintCache; || skips the second check when the first fails.
			string databasePath = SingletonHolder039.Invoke(context.ModelPath, DefaultFileNames.StructModelDatabase);
			if (!ThumbprintCache.Invoke(databasePath) || !ThumbprintCache.Invoke(InstanceHolder139.Invoke(databasePath)))
			{
				return SharedMode.Invoke().StartNew(new Func<HostedModelerResult>(context.BuildInvalidModel));
			}
			return SharedMode.Invoke().StartNew(new Func<HostedModelerResult>(context.LoadStructModel));
		}

		public override string GetCmdDescription()
		{
			return SyncDescriptions.Invoke();
		}

		[Serializable]
		internal sealed class DelegateCache
		{
			public static Func<HostedModelerResult> cachedFunc;

			public static readonly DelegateCache Instance = TransomHolder.Invoke();

			/// <summary>
			/// Cancelled outcome: status Completed2, no data, no message.
			/// </summary>
			internal HostedModelerResult CreateCancelled()
			{
				HostedModelerResult result = new HostedModelerResult();
				ResultStatusSetter.InvokeOn(result, HostedModelerResult.LoadOutcome.Completed2);
				return result;
			}
		}

		private sealed class OpenContext
		{
			public string ModelPath;

			public OpenStructModelCommand Owner;

			public StructuralModel Model;

			/// <summary>
			/// The message text is built by LatticeHolder from SingletonHolder053's value and
			/// ModelPath.
			/// </summary>
			internal HostedModelerResult BuildFromPath()
			{
				HostedModelerResult result = new HostedModelerResult();
				ResultStatusSetter.InvokeOn(result, HostedModelerResult.LoadOutcome.Completed);
				SelfHolder130.InvokeOn(result, LatticeHolder.Invoke(SingletonHolder053.Invoke(), ModelPath));
				return result;
			}

			internal HostedModelerResult BuildInvalidModel()
			{
				HostedModelerResult result = new HostedModelerResult();
				ResultStatusSetter.InvokeOn(result, HostedModelerResult.LoadOutcome.Completed);
				SelfHolder130.InvokeOn(result, LatticeHolder.Invoke(InstanceHolder1.Invoke(), ModelPath));
				return result;
			}

			/// <summary>
			/// On success the result carries the configured parameter, a path message and status
			/// Ready. Any Exception is logged, and Model is passed to BaselineKey when non-null.
			/// The method then returns Completed with null data and an error message built from the
			/// path.
			/// </summary>
			internal HostedModelerResult LoadStructModel()
			{
				try
				{
					IServiceInputParam serviceInputParam = HaspHolder.Invoke(ModelPath, JasperHolder.InvokeOn(Owner.MainController), null);
					ServiceInputConfigurer.InvokeOn(serviceInputParam, InstanceHolder19.Invoke());
					HostedModelerResult result = new HostedModelerResult();
					ResultDataSetter.InvokeOn(result, serviceInputParam);
					SelfHolder130.InvokeOn(result, LatticeHolder.Invoke(StaticTag.Invoke(), ModelPath));
					ResultStatusSetter.InvokeOn(result, HostedModelerResult.LoadOutcome.Ready);
					return result;
				}
				catch (Exception ex)
				{
					SentryId sentryId = LazyLabel.InvokeOn(logger, ResourceStringLookup.Get(19175), ex, null);
					if (Model != null)
					{
						BaselineKey.InvokeOn(Model);
					}
					HostedModelerResult result = new HostedModelerResult();
					ResultDataSetter.InvokeOn(result, null);
					SelfHolder130.InvokeOn(result, LatticeHolder.Invoke(SingletonHolder079.Invoke(), ModelPath));
					ResultStatusSetter.InvokeOn(result, HostedModelerResult.LoadOutcome.Completed);
					return result;
				}
			}
		}
	}
}
