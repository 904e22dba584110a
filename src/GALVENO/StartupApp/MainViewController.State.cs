using System.Collections.Generic;
using CI.Common;
using GALVENO.Services.Common;
using GALVENO.Services.NonConformity;
using GALVENO.StructModel;
using PrideZa.Diagnostics;
using Unity;

namespace GALVENO.StartupApp
{
	/// <summary>
	/// State of the start window's controller that its first-commit parts in this folder set and read.
	/// </summary>
	public partial class MainViewController : NotifyPropertyChangedImpl
	{
		private readonly IIdeaLogger logger = IdeaDiagnostics.GetLogger("", default(LoggerCreationOptions));

		/// <summary>
		/// The input of the open project: taken from each load command's result, handed to the
		/// commands, the modeller and the generator, and released when the session is reset.
		/// </summary>
		private IServiceInputParam ServiceInputParam { get; set; }

		/// <summary>The structural model of the open project, taken from the input on each load.</summary>
		private IStructuralModel StructuralModel { get; set; }

		/// <summary>The generator of the model's origin; null when the model has none.</summary>
		private IStructModelGenerator structModelGenerator;

		/// <summary>The model came with analysis results (the generator's IsAimOrigin).</summary>
		private bool hasResults;

		/// <summary>The synchronize command is available (the generator's IsUsmOrigin).</summary>
		private bool isSynchronizeEnabled;

		/// <summary>The modeller commands are available (the generator's IsWebOrigin).</summary>
		private bool isModelerCommandEnabled;

		/// <summary>The generator's IsCtuOrigin.</summary>
		private bool isGeneratorFlagD;

		/// <summary>A command is running.</summary>
		private bool isBusy;

		private string pendingMessage = string.Empty;

		private string pendingText = string.Empty;

		private string lastSavedPath = string.Empty;

		/// <summary>The non-conformity issues the last load reported.</summary>
		private IList<INonConformityIssue> nonConformityIssues;

		/// <summary>The container the hosted modeller was last started in.</summary>
		private IUnityContainer HostedContainer { get; set; }

		/// <summary>The service entry point has been created and started once.</summary>
		private bool IsServiceInitialized { get; set; }

		private string statusText = string.Empty;

		/// <summary>Text of the window's status line.</summary>
		public string StatusText
		{
			get => statusText;
			set
			{
				statusText = value;
				NotifyPropertyChanged(nameof(StatusText));
			}
		}

		private string applicabilityDisplayInfo = string.Empty;

		/// <summary>Text that tells where the preview applies; cleared when the model selection is reset.</summary>
		public string ApplicabilityDisplayInfo
		{
			get => applicabilityDisplayInfo;
			set
			{
				applicabilityDisplayInfo = value;
				NotifyPropertyChanged(nameof(ApplicabilityDisplayInfo));
			}
		}
	}
}
