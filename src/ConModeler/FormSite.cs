/*
 * Builds one VersionData entry from the product name, the assembly version and user and license
 * fields read from SettingsStore.Default, then appends it to a caller's list. A setting that is
 * missing or null leaves its field at the default.
 */
using SyneLin.ConnectionService;
using SyneLin.ConnectionService.Data;
using SyneLin.IdeaProject;
using SyneLin.LTools.Data;
using SyneLin.WsBasicTypes.Data;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace ConModeler
{
    internal static class FormSite
    {
        internal static List<VersionData> InvokeServices_StaticWithDefault(List<VersionData> m_plugins, string trackerMessage = "")
        {
            VersionData versionData = new VersionData();
            versionData.Product = ApplicationInfo.GetProductName();
            versionData.TrackerMessage = trackerMessage;
            versionData.Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // Each key is read on its own; a value stored under the wrong type makes its cast
            // throw.
            SettingsStore.Default.Values.TryGetValue(868, out object value);
            if (value != null)
            {
                versionData.Description = ((LData)value).Description;
            }
            SettingsStore.Default.Values.TryGetValue(867, out object value2);
            if (value2 != null)
            {
                versionData.LicenseNumber = (string)value2;
            }
            SettingsStore.Default.Values.TryGetValue(864, out object value3);
            if (value3 != null)
            {
                // Runs after key 868 is applied: with Description "A" and value3 "B" the result is
                // "AB", and with key 868 absent it is just "B".
                versionData.Description = string.Concat(versionData.Description, (string)value3);
            }
            SettingsStore.Default.Values.TryGetValue(877, out object value4);
            if (value4 != null)
            {
                versionData.Company = (string)value4;
            }
            SettingsStore.Default.Values.TryGetValue(878, out object value5);
            if (value5 != null)
            {
                versionData.UserName = (string)value5;
            }
            SettingsStore.Default.Values.TryGetValue(879, out object value6);
            if (value6 != null)
            {
                versionData.Email = (string)value6;
            }
            SettingsStore.Default.Values.TryGetValue(875, out object value7);
            // Activated only when key 875 holds true; a missing key counts as false.
            versionData.IsActivated = value7 != null && (bool)value7;
            // A given list is extended in place and the same reference is returned; a null list is
            // replaced by a new one holding only this entry.
            if (m_plugins == null)
            {
                m_plugins = new List<VersionData>();
            }
            m_plugins.Add(versionData);
            return m_plugins;
        }
    }
}
