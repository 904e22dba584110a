/*
 * Turns the items an ixvolix project selects in a running Tekla model into a ConDataContract for
 * connection analysis. All three entry points follow the same steps: check the Tekla connection,
 * resolve the selection, pick a CountryCode from the project type, convert to a lorderel model,
 * bind ids fetched from the connection service, apply the customization visitor, then call
 * OpenModelLink.BuildIdeaCon with one empty member result. GetProjectData and ReExportConnection
 * return the data and rethrow conversion errors after logging and showing them. Export runs
 * OpenProjAndExport inside a dialog; that method writes the data to a file next to the project and
 * reports failure as false. The static logger and the service singleton's IsSelfHosted flag are
 * shared by all three.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ConModeler.Data;
using SyneLin.OpenModel;
using SyneLin.TeklaLink.ModelTypes;
using PrideZa.Tekla;
using PrideZa.TeklaShared.Descriptors;
using PrideZa.TeklaShared.TeklaToLORDEREL;
using Tekla.Structures.Model;
using TeklaLink.PrideZa.Tekla;
using MessageBox = System.Windows.MessageBox;
using Tekla.Structures.Model.UI;
using IdeaDescriptors = PrideZa.TeklaShared.Descriptors;
using IdeaTekla = PrideZa.Tekla;
using System.Diagnostics;
using Sentry;
using PrideZa.Diagnostics;
using PrideZa.OpenModelLink;

namespace SyneLin.TeklaLink
{
	/// <summary>
	/// Export strategy bound to one project file path given at construction; only Export uses that
	/// path, the static methods take their input as arguments.
	/// </summary>
	public class IxvolixProjectToIdeaCon : ExportStrategy
	{
		private readonly string projectFileName;

		public IxvolixProjectToIdeaCon(string projectFileName)
		{
			this.projectFileName = projectFileName;
		}

		/// <summary>
		/// Created once for the type with an empty name and default options, and used by the error
		/// paths of all three conversion methods.
		/// </summary>
		static IIdeaLogger ideaLogger = IdeaLoggerFactory.Create("", default(LoggerCreationOptions));
		/// <summary>
		/// The result is whatever OpenDialog yields for OpenProjAndExport; that method gives false
		/// for a missing project file or a failed conversion.
		/// </summary>
		public override bool Export()
		{
			return IdeaWindowTools.OpenDialog<bool>(OpenProjAndExport);
		}

		/// <summary>
		/// Builds connection data for the project in ixvolixFileName without writing any file. Throws
		/// if the model is not connected. Conversion errors are logged, shown to the user and
		/// rethrown.
		/// </summary>
		public static ConDataContract GetProjectData( string ixvolixFileName)
		{
			var model = new Model();
			// This check sits outside the try block, so a missing Tekla connection throws without
			// being logged or shown to the user.
			if (!model.GetConnectionStatus())
				throw new Exception("Not connected to Tekla");

			var proj = new IxvolixProject(ixvolixFileName);

			// The selection's MajorBeams, MinorBeams and ConnParams feed the connection descriptor
			// below.
			var selected = new SelectedItemsInTS(proj, model);

			try
			{
				CountryCode countryCode;
				// Seven project types map to explicit CountryCode values, for example
				// KENYAN_PROJECT gives 13; every other type falls to 1.
				switch (proj.ProjecType)
				{
					case ProjectType.CHINESE_PROJECT:
						countryCode = (CountryCode)8;
						break;
					case ProjectType.RUSSIAN_PROJECT:
						countryCode = (CountryCode)9;
						break;
					case ProjectType.INDIAN_PROJECT:
						countryCode = (CountryCode)10;
						break;
					case ProjectType.KOREAN_PROJECT:
						countryCode = (CountryCode)11;
						break;
					case ProjectType.SOUTHEAST_ASIA_PROJECT:
						countryCode = (CountryCode)12;
						break;
					case ProjectType.KENYAN_PROJECT:
						countryCode = (CountryCode)13;
						break;
					case ProjectType.NORTH_AMERICAN_PROJECT:
						countryCode = (CountryCode)5;
						break;
					default:
						countryCode = (CountryCode)1;
						break;
				}

				// A new converter with fresh point and selection id tables is made per call,
				// carrying the same country code that GetLorderelModel also receives.
				var converToLorderel = new TeklaToLORDEREL();
				converToLorderel.ConversionPointIdTable = new PrideZa.TeklaShared.TeklaToLORDEREL.ConversionPointIds();
				converToLorderel.ConversionSelectionIdTable = new PrideZa.TeklaShared.TeklaToLORDEREL.ConversionPointIds();
				converToLorderel.CountryCode = countryCode;

				var lorderel = TeklaToLORDEREL.GetLorderelModel(converToLorderel, countryCode);

				// The lorderel model must exist before InputLoadsAndConnectionData fills it from
				// the converter, the selection and this position-free descriptor.
				var connectionDescriptor = ConnectionDescriptor.CreateConnectionDescriptorWithNoPos(model, selected.MajorBeams, selected.MinorBeams, selected.ConnParams);

				TeklaToLORDEREL.InputLoadsAndConnectionData(converToLorderel, lorderel, selected, connectionDescriptor);
				IList<Tuple<string, string, string, string>> mapOfPartsAndLuds = null;
				IList<Tuple<string, string, string>> mapOfPartsAndLCs = null;

				// This is a hack for importing old project
				SyneLin.ConnectionService.Service.ConnectionSrvSingleton.IsSelfHosted = true;

				// This is a hack for importing old project
				using (var service = SyneLin.ConnectionService.Service.ConnectionSrvSingleton.GetInstance())
				{
					// Returns four-string tuples for members and three-string tuples for load
					// cases; the service is disposed when the using block ends, before the maps
					// are bound.
					mapOfPartsAndLuds = service.GetXlongIdsOfMembersWOCenterLine(lorderel.Project);
					mapOfPartsAndLCs = service.GetXlongIdsOfLCs(lorderel.Project);
				}

				// The maps are bound into the model with an empty last argument, and the visitor's
				// result replaces lorderel.
				lorderel = customizations.ModifyCBFEMmodelVisitor.Apply(TeklaToLORDEREL.BindIdFromCbfem(lorderel, mapOfPartsAndLuds, mapOfPartsAndLCs, string.Empty));

				var syneLinConnection = new PrideZa.OpenModelLink.OpenModelLink();

				// The result object passed to BuildIdeaCon always holds exactly one empty
				// ResultOnMembers entry.
				var olmResults = new SyneLin.OpenModel.Result.OpenModelResult();
				var resultOnMembers = new List<SyneLin.OpenModel.Result.ResultOnMembers>();
				resultOnMembers.Add(new SyneLin.OpenModel.Result.ResultOnMembers());
				olmResults.ResultOnMembers = resultOnMembers;

				return syneLinConnection.BuildIdeaCon(lorderel, olmResults);
			}
			catch (Exception exc)
			{
				// Writes up to ten levels of the exception message to Trace, shows the top
				// message, then rethrows with the original stack trace.
				ideaLogger.Error("Failed import of project", exc);
				Trace.WriteLine(ExceptionHelper.GetFullMessage(exc, 10));
				IdeaWindowTools.ShowError(exc.Message);
				throw;
			}
		}

		// Export single connection for reexport from CBFEM
		public static ConDataContract ReExportConnection(PrideZa.ConProjectManager.IConnectionVM conn,bool reInputParts)
		{
			// Same steps as GetProjectData, but the project comes from the connection's Guids
			// rather than a file, and the selection can be refreshed first.
			var model = new Model();
			if (!model.GetConnectionStatus())
				throw new Exception("Not connected to Tekla");

			var proj = new IxvolixProject(conn.Guids);

			var selected = new SelectedItemsInTS(proj, model);

			// When reInputParts is true, the selection is replaced with re-input parts before
			// conversion; this step is outside the try block, so its failures are neither logged
			// nor shown.
			if (reInputParts)
			{
				List<Part> reInputedParts = TeklaHelper.ReInputSelectedAsParts();
				selected.ReInputSelectedItemsInTS(reInputedParts);
			}

			try
			{
				CountryCode countryCode;
				switch (proj.ProjecType)
				{
					case ProjectType.CHINESE_PROJECT:
						countryCode = (CountryCode)8;
						break;
					case ProjectType.RUSSIAN_PROJECT:
						countryCode = (CountryCode)9;
						break;
					case ProjectType.INDIAN_PROJECT:
						countryCode = (CountryCode)10;
						break;
					case ProjectType.KOREAN_PROJECT:
						countryCode = (CountryCode)11;
						break;
					case ProjectType.SOUTHEAST_ASIA_PROJECT:
						countryCode = (CountryCode)12;
						break;
					case ProjectType.KENYAN_PROJECT:
						countryCode = (CountryCode)13;
						break;
					case ProjectType.NORTH_AMERICAN_PROJECT:
						countryCode = (CountryCode)5;
						break;
					default:
						countryCode = (CountryCode)1;
						break;
				}

				var converToLorderel = new TeklaToLORDEREL();
				converToLorderel.ConversionPointIdTable = new PrideZa.TeklaShared.TeklaToLORDEREL.ConversionPointIds();
				converToLorderel.ConversionSelectionIdTable = new PrideZa.TeklaShared.TeklaToLORDEREL.ConversionPointIds();
				converToLorderel.CountryCode = countryCode;

				var lorderel = TeklaToLORDEREL.GetLorderelModel(converToLorderel, countryCode);

				var connectionDescriptor = ConnectionDescriptor.CreateConnectionDescriptorWithNoPos(model, selected.MajorBeams, selected.MinorBeams, selected.ConnParams);

				TeklaToLORDEREL.InputLoadsAndConnectionData(converToLorderel, lorderel, selected, connectionDescriptor);
				IList<Tuple<string, string, string, string>> mapOfPartsAndLuds = null;
				IList<Tuple<string, string, string>> mapOfPartsAndLCs = null;

				// This is a hack for importing old project
				SyneLin.ConnectionService.Service.ConnectionSrvSingleton.IsSelfHosted = true;

				// This is a hack for importing old project
				using (var service = SyneLin.ConnectionService.Service.ConnectionSrvSingleton.GetInstance())
				{
					mapOfPartsAndLuds = service.GetXlongIdsOfMembersWOCenterLine(lorderel.Project);
					mapOfPartsAndLCs = service.GetXlongIdsOfLCs(lorderel.Project);
				}

				lorderel = customizations.ModifyCBFEMmodelVisitor.Apply(TeklaToLORDEREL.BindIdFromCbfem(lorderel, mapOfPartsAndLuds, mapOfPartsAndLCs, string.Empty));

				var syneLinConnection = new PrideZa.OpenModelLink.OpenModelLink();

				var olmResults = new SyneLin.OpenModel.Result.OpenModelResult();
				var resultOnMembers = new List<SyneLin.OpenModel.Result.ResultOnMembers>();
				resultOnMembers.Add(new SyneLin.OpenModel.Result.ResultOnMembers());
				olmResults.ResultOnMembers = resultOnMembers;

				return syneLinConnection.BuildIdeaCon(lorderel, olmResults);
			}
			catch (Exception exc)
			{
				ideaLogger.Error("Failed import of project", exc);
				Trace.WriteLine(ExceptionHelper.GetFullMessage(exc, 10));
				IdeaWindowTools.ShowError(exc.Message);
				throw;
			}
		}

		private bool OpenProjAndExport(Window window)
		{
			// A missing project file returns false before Tekla is contacted at all.
			if (!File.Exists(projectFileName))
				return false;

			var proj = new IxvolixProject(projectFileName);

			var model = new Model();
			if (!model.GetConnectionStatus())
				throw new Exception("Not connected to Tekla");

			// The candidate path is the project's folder combined with proj.ModelName, so
			// folder/p.ixv with ModelName M gives folder/M.
			var xmlName = Path.GetDirectoryName(projectFileName);
			xmlName = Path.Combine(xmlName, proj.ModelName);

			var modelInfo = model.GetInfo();
			// Only when that path equals the model path Tekla reports is the Tekla model path
			// copied there; a failed copy throws before the try block, so the finally cleanup does
			// not run for it.
			if (xmlName == modelInfo.ModelPath)
			{
				if (!FileOperations.CopyFile(TeklaHelper.GetTeklaModelPath(), xmlName, false))
					throw new Exception(string.Format("Cannot copy the model to\n{0}!\nDo you have access rights for the destination folder and is the file not in use?", xmlName));
			}

			var selected = new SelectedItemsInTS(proj, model);

			try
			{
				CountryCode countryCode;
				switch (proj.ProjecType)
				{
					case ProjectType.CHINESE_PROJECT:
						countryCode = (CountryCode)8;
						break;
					case ProjectType.RUSSIAN_PROJECT:
						countryCode = (CountryCode)9;
						break;
					case ProjectType.INDIAN_PROJECT:
						countryCode = (CountryCode)10;
						break;
					case ProjectType.KOREAN_PROJECT:
						countryCode = (CountryCode)11;
						break;
					case ProjectType.SOUTHEAST_ASIA_PROJECT:
						countryCode = (CountryCode)12;
						break;
					case ProjectType.KENYAN_PROJECT:
						countryCode = (CountryCode)13;
						break;
					case ProjectType.NORTH_AMERICAN_PROJECT:
						countryCode = (CountryCode)5;
						break;
					default:
						countryCode = (CountryCode)1;
						break;
				}

				var converToLorderel = new TeklaToLORDEREL();
				converToLorderel.ConversionPointIdTable = new PrideZa.TeklaShared.TeklaToLORDEREL.ConversionPointIds();
				converToLorderel.ConversionSelectionIdTable = new PrideZa.TeklaShared.TeklaToLORDEREL.ConversionPointIds();
				converToLorderel.CountryCode = countryCode;

				var lorderel = TeklaToLORDEREL.GetLorderelModel(converToLorderel, countryCode);

				var connectionDescriptor = ConnectionDescriptor.CreateConnectionDescriptorWithNoPos(model, selected.MajorBeams, selected.MinorBeams, selected.ConnParams);

				TeklaToLORDEREL.InputLoadsAndConnectionData(converToLorderel, lorderel, selected, connectionDescriptor);

				IList<Tuple<string, string, string, string>> mapOfPartsAndLUds = null;
				IList<Tuple<string, string, string>> mapOfPartsAndLCs = null;

				// This is a hack for importing old project
				SyneLin.ConnectionService.Service.ConnectionSrvSingleton.IsSelfHosted = true;

				// This is a hack for importing old project
				using (var service = SyneLin.ConnectionService.Service.ConnectionSrvSingleton.GetInstance())
				{
					mapOfPartsAndLUds = service.GetXlongIdsOfMembersWOCenterLine(lorderel.Project);
					mapOfPartsAndLCs = service.GetXlongIdsOfLCs(lorderel.Project);
				}

				lorderel = customizations.ModifyCBFEMmodelVisitor.Apply(TeklaToLORDEREL.BindIdFromCbfem(lorderel, mapOfPartsAndLUds, mapOfPartsAndLCs, string.Empty));

				var syneLinConnection = new PrideZa.OpenModelLink.OpenModelLink();

				var olmResults = new SyneLin.OpenModel.Result.OpenModelResult();
				var resultOnMembers = new List<SyneLin.OpenModel.Result.ResultOnMembers>();
				resultOnMembers.Add(new SyneLin.OpenModel.Result.ResultOnMembers());
				olmResults.ResultOnMembers = resultOnMembers;

				var data = syneLinConnection.BuildIdeaCon(lorderel, olmResults);

				// The output name is the project path with its extension changed to
				// CBFEMConFEMExt, and the Tekla version is passed as the from argument.
				WriteProjectToFile(data, Path.ChangeExtension(projectFileName, TeklaCIO.CBFEMConFEMExt), TeklaHelper.GetTeklaVersion());
			}
			catch (Exception e)
			{
				ideaLogger.Error("Failed import of project", e);
				Trace.WriteLine(ExceptionHelper.GetFullMessage(e, 10));
				IdeaWindowTools.ShowError(e.Message);

				// Unlike the static methods, this path swallows the exception after logging and
				// showing it.
				return false;
			}
			finally
			{
				// Runs after success or after the catch returns, deleting the directory at the
				// Tekla model path in either case.
				FileOperations.DeleteDirectoryIfExists(TeklaHelper.GetTeklaModelPath());
			}

			return true;
		}

		/// <summary>
		/// Writes into a newly named temp directory and always returns true; any exception from
		/// WriteToFile propagates to the caller, which inside OpenProjAndExport is caught there.
		/// </summary>
		public bool WriteProjectToFile(ConDataContract ideaProjectData, string fileName,string from="")
		{
			ideaProjectData.WriteToFile(GetProjTempDir(), fileName, true,from);
			return true;
		}

		internal static string GetAppTempDir()
		{
			// .../AppData/Local
			var localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

			// The folder name is fixed, so every call returns the same path under the user's local
			// application data.
			return Path.Combine(localAppData, "PrideZa.TeklaCBFEM2019.0");
		}

		internal static string GetProjTempDir()
		{
			// A new GUID per call gives each write its own subfolder name; the folder is not
			// created here.
			return Path.Combine(GetAppTempDir(), Guid.NewGuid().ToString());
		}
	}
}
