/*
 * Base for the Advance Steel commands: prepares the add-in environment before any command does its
 * work. PrepareEnvironment hooks an assembly resolver for the current AppDomain and then loads
 * four dependency assemblies from the add-in folder. When the runtime cannot bind an assembly, the
 * resolver searches that same folder for a file whose base name matches.
 */
namespace PrideZa.AdvanceSteel
{
  using System;
  using System.IO;
  using System.Reflection;

  using PrideZa.Diagnostics;

  /// <summary>
  /// Base class for the connection commands.
  /// </summary>
  public class IdeaConCheckCmdBase
  {
    /// <summary>
    /// Logger variable.
    /// </summary>
    private IIdeaLogger logger = LoggerFactory.GetLogger("IdeaConCheckCmdBase", LoggerCreationOptions.Default);

    /// <summary>
    /// Internal, so only code in this assembly can create the base directly; the public command
    /// classes derive from it.
    /// </summary>
    internal IdeaConCheckCmdBase()
    {
    }

    /// <summary>
    /// Resolves assemblies from the directory of this add-in.
    /// </summary>
    public static Assembly CurrentDomain_AssemblyResolveUI(object sender, ResolveEventArgs args)
    {
      AssemblyName assemblyName = new AssemblyName(args.Name);
      foreach (FileInfo file in new DirectoryInfo(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)).GetFiles())
      {
        string fileName = file.Name;
        if (!string.IsNullOrEmpty(file.Extension))
        {
          // Strips the extension so "Foo.dll" compares as "Foo" against the requested simple name.
          fileName = file.Name.Replace(file.Extension, "");
        }

        if (string.Equals(assemblyName.Name, fileName, StringComparison.InvariantCultureIgnoreCase))
        {
          // Loads from the file's bytes rather than its path, and the first matching file in
          // GetFiles order wins.
          return Assembly.Load(File.ReadAllBytes(file.FullName));
        }
      }

      // Returning null tells the runtime this handler could not resolve the request.
      return null;
    }

    /// <summary>
    /// Registers the assembly resolver and loads the required assemblies.
    /// </summary>
    protected void PrepareEnvironment()
    {
      this.logger.LogDebug("Prepare environment...");
      // The resolver is hooked before the explicit loads so that their own references can also be
      // found in the add-in folder.
      AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolveUI);
      string directory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
      // LoadFrom throws if one of these files is absent, which aborts the calling command.
      Assembly.LoadFrom(Path.Combine(directory, "Dependency1.dll"));
      Assembly.LoadFrom(Path.Combine(directory, "Dependency2.dll"));
      Assembly.LoadFrom(Path.Combine(directory, "Dependency3.dll"));
      Assembly.LoadFrom(Path.Combine(directory, "Dependency4.dll"));
    }
  }
}
