/*
 * Builds a product code, a data folder path and the assembly version, and passes them with the app
 * name to ActionConverter.DoInitialize, keeping the returned code. Enable acts only when that code
 * is not 1, and only until it first completes. It loads a license object through reflection into
 * m_LicenseData, then feeds strings derived from it to a fixed sequence of ActionConverter calls.
 * GetLicenseSummary and GetLicenseState read that object back as an int-keyed collection, so
 * LoadLicenseData has to run before either of them. All text comes from DiskInfo table offsets,
 * mostly through GetText.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace GALVENO.TendonDesignerProject;

internal sealed class BitmapManager : IDisposable
{
    /// <summary>
    /// Guards Dispose so that its cleanup call runs at most once.
    /// </summary>
    private bool m_Disposed;

    private string m_ProductCode;

    /// <summary>
    /// Null until LoadLicenseData runs. Readers cast it with `as`, so an object of another type
    /// reaches them as null.
    /// </summary>
    private object m_LicenseData;

    private bool m_Enabled;

    /// <summary>
    /// Enable treats 1 as the value that skips all work. The constructor replaces this starting
    /// value with the result of DoInitialize.
    /// </summary>
    private readonly int m_InitializeResult = 1;

    public BitmapManager(string appName)
    {
        m_ProductCode = GetText(() => DiskInfo.GetString(15));
        string folderName = GetText(() => DiskInfo.GetString(26));
        // String concatenation adds no path separators, so any separators must come from the three
        // table strings around the folder name.
        string dataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)
                          + GetText(() => DiskInfo.GetString(41)) + folderName + GetText(() => DiskInfo.GetString(54));
        string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        m_InitializeResult = ActionConverter.DoInitialize(appName, version, dataPath);
    }

    public void Enable()
    {
        // m_Enabled is set only after every call below has returned. If one of them throws, a
        // later Enable repeats the whole sequence.
        if (m_Enabled)
        {
            return;
        }

        // When initialization returned 1, nothing runs and m_Enabled stays false, so each later
        // call checks again.
        if (m_InitializeResult != 1)
        {
            // Must come first because GetLicenseSummary and GetLicenseState read m_LicenseData.
            LoadLicenseData();
            ActionConverter.DoPhdl_RAIW(GetRaiwValue(), true);
            ActionConverter.DoPhdl_RVLIW(GetLicenseSummary(), true);
            ActionConverter.DoPhdl_RPLIW(GetRpliwValue(), GetLicenseState(), true);
            ActionConverter.DoPhdl_SDOTFA();
            ActionConverter.DoPhdl_SAC(1);
            ActionConverter.DoPhdl_StaCS();
            m_Enabled = true;
        }
    }

    private void LoadLicenseData()
    {
        string separator = GetText(() => DiskInfo.GetString(61));
        string prefix = GetText(() => DiskInfo.GetString(74));
        // The prefix appears at both index 0 and index 4. Index 3 is read straight from DiskInfo
        // rather than through GetText.
        string[] parts = new string[6];
        parts[0] = prefix;
        parts[1] = separator;
        parts[2] = ProcessInfo.CloneVector(m_ProductCode, 0, 2);
        parts[3] = DiskInfo.GetString(10);
        parts[4] = prefix;
        parts[5] = GetText(() => DiskInfo.GetString(83));
        // The lookup asks for a public static member and passes null as the target object, as
        // static access requires.
        object instance = PaneQueue.CloneVector(
            ClientList.CloneVector(ConfigSerializer.CloneVector(PathOptions.CloneVector(parts)), GetText(() => DiskInfo.GetString(94)),
                BindingFlags.Static | BindingFlags.Public),
            null);
        // A public instance property, named by table offset 111, is looked up from the object
        // obtained above. Its value becomes the license data.
        PropertyInfo dataProperty = ClientList.CloneVector(TemplateInvoker.CloneVector(instance), GetText(() => DiskInfo.GetString(111)),
            BindingFlags.Instance | BindingFlags.Public);
        m_LicenseData = PaneQueue.CloneVector(dataProperty, instance);
    }

    private string GetRaiwValue()
    {
        return string.Empty;
    }

    /// <summary>
    /// Walks the license entries and formats each entry whose OptionsToken value lies strictly
    /// between 859 and 3000, appending the result to one builder. For example, 860 and 2999 are
    /// kept, while 859 and 3000 are skipped. Formatting uses the table string at offset 120.
    /// </summary>
    private string GetLicenseSummary()
    {
        StringBuilder builder = PageSite.CloneVector();
        IEnumerator<KeyValuePair<int, object>> enumerator =
            DeploymentSite.CloneVector(m_LicenseData as ICollection<KeyValuePair<int, object>>);
        // The finally block hands a non-null enumerator to ImageFactory.CloneVector even when the
        // loop throws.
        try
        {
            while (DeviceCollection.CloneVector(enumerator))
            {
                KeyValuePair<int, object> entry = DockingPaneResolver.CloneVector(enumerator);
                if (OptionsToken.CloneVector(ref entry) > GetNumber(() => 859))
                {
                    if (OptionsToken.CloneVector(ref entry) < GetNumber(() => 3000))
                    {
                        ReferenceSite.CloneVector(builder,
                            ProcessSite.CloneVector(GetText(() => DiskInfo.GetString(120)), OptionsToken.CloneVector(ref entry),
                                ReferenceDesigner.CloneVector(ref entry)));
                    }
                }
            }
        }
        finally
        {
            if (enumerator != null)
            {
                ImageFactory.CloneVector(enumerator);
            }
        }

        return DiskEditor.CloneVector(builder);
    }

    private string GetRpliwValue()
    {
        return string.Empty;
    }

    /// <summary>
    /// Returns the string at offset 139 when key 1040 holds a nonzero value. Otherwise it returns
    /// the string at offset 144 when key 860 holds 1 and key 868 gave nothing. In every other case
    /// it returns empty. Unboxing requires a boxed uint at key 1040 and a boxed int at key 860; any
    /// other stored type throws InvalidCastException.
    /// </summary>
    private string GetLicenseState()
    {
        IDictionary<int, object> licenseData = m_LicenseData as IDictionary<int, object>;
        object value = null;
        if (ViewInvoker.CloneVector(licenseData, GetNumber(() => 1040), ref value) && value != null && (uint)value > 0u)
        {
            return GetText(() => DiskInfo.GetString(139));
        }

        object expiration = null;
        // The lookup's result is ignored; only whether expiration is still null matters below.
        ViewInvoker.CloneVector(m_LicenseData as IDictionary<int, object>, GetNumber(() => 868), ref expiration);
        IDictionary<int, object> licenseData2 = m_LicenseData as IDictionary<int, object>;
        object trial = null;
        ViewInvoker.CloneVector(licenseData2, GetNumber(() => 860), ref trial);
        if (trial != null && (int)trial == 1 && expiration == null)
        {
            return GetText(() => DiskInfo.GetString(144));
        }

        return string.Empty;
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The class has no finalizer, so this is reached only through Dispose(), with disposing true.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (!m_Disposed)
        {
            if (disposing)
            {
                SolutionAttribute.CloneVector();
            }

            m_Disposed = true;
        }
    }

    private string GetText(Func<string> text)
    {
        return ComponentCollection.CloneVector(text);
    }

    private static int GetNumber(Func<int> number)
    {
        return PackageResolver.CloneVector(number);
    }
}
