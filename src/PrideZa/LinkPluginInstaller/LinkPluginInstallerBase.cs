using System;
using System.IO;
using System.Reflection;
using PrideZa.Diagnostics;

namespace PrideZa.LinkPluginInstaller
{
	/// <summary>
	/// Start of a link plugin installer program: <see cref="Run"/> takes the command from the first
	/// argument ("register", "unregister" or "check", a leading '-' or '/' is allowed) and calls the
	/// host-specific overrides. The plugin is looked for in <see cref="IdeaDirectory"/>, the folder
	/// of the installer program.
	/// </summary>
	public abstract class LinkPluginInstallerBase
	{
		private static readonly IIdeaLogger logger = IdeaDiagnostics.GetLogger(typeof(LinkPluginInstallerBase));

		/// <summary>Folder of the running installer, which is the PrideZa install folder.</summary>
		protected string IdeaDirectory { get; } = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

		/// <summary>Version of the installer program, the PrideZa version being installed; null if unknown.</summary>
		protected Version Version { get; } = Assembly.GetEntryAssembly()?.GetName().Version;

		/// <summary>
		/// register/unregister: does it when the host application is installed (true when it is not,
		/// as there is nothing to do) and returns whether it succeeded; check: returns whether the
		/// plugin is registered. An unknown or missing command returns false.
		/// </summary>
		public bool Run(string[] args)
		{
			var command = args != null && args.Length > 0 ? args[0].TrimStart('-', '/').ToLowerInvariant() : string.Empty;
			logger.LogInformation("Run {command}, directory {IdeaDirectory}, version {Version}", command, IdeaDirectory, Version);
			switch (command)
			{
				case "register":
					return Apply(Register, command);
				case "unregister":
					return Apply(Unregister, command);
				case "check":
					return IsRegistered();
				default:
					logger.LogError("Unknown command '{command}'. Use register, unregister or check.", command);
					return false;
			}
		}

		protected abstract bool IsApplicationInstalled();

		protected abstract bool IsRegistered();

		protected abstract RegisterResult Register();

		protected abstract RegisterResult Unregister();

		private bool Apply(Func<RegisterResult> action, string command)
		{
			if (!IsApplicationInstalled())
			{
				logger.LogInformation("Application is not installed, nothing to {command}", command);
				return true;
			}

			var result = action();
			if (!result.IsSuccess)
			{
				logger.LogError(result.Message);
			}

			return result.IsSuccess;
		}
	}
}
