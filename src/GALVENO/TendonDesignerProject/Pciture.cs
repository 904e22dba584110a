/*
 * Loads an assembly by reflection, reads a features object from a static instance in it, and
 * answers feature queries by treating that object as an int-keyed dictionary. Feature numbers are
 * stored offset by 1000, so feature 8 lives at key 1008, and SetFeature writes at the same offset
 * that HasFeature reads. Each public call repeats GetLicenseData, so no license object is cached
 * here.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using SyneLin.LTools;
using PrideZa.Diagnostics;

namespace GALVENO.TendonDesignerProject;

internal static partial class Pciture
{
    private static IIdeaLogger Logger = ViewStack.CloneVector(DiskInfo.GetString(1), default(LoggerCreationOptions));

    /// <summary>
    /// Requires ten features (8, 16, 19, 33, 37, 41, 46, 48, 51 and 53) all to hold nonzero values.
    /// The first one that is missing or zero yields false.
    /// </summary>
    internal static bool HasAllFeatures()
    {
        object licenseData = GetLicenseData();
        if (licenseData != null)
        {
            IDictionary<int, object> features = licenseData as IDictionary<int, object>;
            if (HasFeature(features, GetNumber(() => 8)))
            {
                if (HasFeature(features, GetNumber(() => 16)))
                {
                    if (HasFeature(features, GetNumber(() => 19)))
                    {
                        if (HasFeature(features, GetNumber(() => 33)))
                        {
                            if (HasFeature(features, GetNumber(() => 37)))
                            {
                                if (HasFeature(features, GetNumber(() => 41)))
                                {
                                    if (HasFeature(features, GetNumber(() => 46)))
                                    {
                                        if (HasFeature(features, GetNumber(() => 48)))
                                        {
                                            if (HasFeature(features, GetNumber(() => 51)))
                                            {
                                                return HasFeature(features, GetNumber(() => 53));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        return false;
    }

    /// <summary>
    /// Null license data yields false without any dictionary lookup.
    /// </summary>
    internal static bool HasFeature(int feature)
    {
        object licenseData = GetLicenseData();
        if (licenseData != null)
        {
            return HasFeature(licenseData as IDictionary<int, object>, feature);
        }

        return false;
    }

    /// <summary>
    /// Writes to the same key HasFeature reads; for example, feature 16 maps to key 1016.
    /// Image.CloneVector is called on that key before DriveQueue stores the value.
    /// </summary>
    internal static void SetFeature(int feature, object value)
    {
        IDictionary<int, object> features = GetLicenseData() as IDictionary<int, object>;
        Image.CloneVector(features, GetNumber(() => 1000) + feature);
        DriveQueue.CloneVector(features, GetNumber(() => 1000) + feature, value);
    }

    /// <summary>
    /// An absent entry or a stored 0 means the feature is off. A stored value must be a boxed uint,
    /// or the unboxing throws InvalidCastException.
    /// </summary>
    private static bool HasFeature(IDictionary<int, object> features, int feature)
    {
        object value = null;
        ViewInvoker.CloneVector(features, GetNumber(() => 1000) + feature, ref value);
        if (value == null || (uint)value == 0u)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Builds a new encoder on each call. It decodes the assembly name, type name and two property
    /// names with lengths 8, 12, 31 and 31, then reads the static instance and its features
    /// property.
    /// </summary>
    internal static object GetLicenseData()
    {
        StringEncoder encoder = ControlLayout.CloneVector();
        UriBuilder codeBase = ProcessDesigner.CloneVector(EditorResolver.CloneVector(ActionHelper.CloneVector()));
        Assembly licenseAssembly = PathLoader.CloneVector(SelectionType.CloneVector(
            GroupFactory.CloneVector(EditorSite.CloneVector(SelectionType.CloneVector(RegistryList.CloneVector(codeBase), WindowFactory.CloneVector(codeBase)))),
            GetText(() => DatabaseCollection.CloneVector(encoder, EncodedAssemblyFile, 8, '\0'))));
        object instance = VectorSet.CloneVector(
            NodeEditor.CloneVector(
                OutlineSet.CloneVector(licenseAssembly, DatabaseCollection.CloneVector(encoder, EncodedTypeName, 12, '\0'), true, true),
                DatabaseCollection.CloneVector(encoder, EncodedInstanceProperty, 31, '\0')),
            null, null);
        return PaneQueue.CloneVector(
            NodeEditor.CloneVector(TemplateInvoker.CloneVector(instance), DatabaseCollection.CloneVector(encoder, EncodedFeaturesProperty, 31, '\0')),
            instance);
    }

    private static string GetText(Func<string> text)
    {
        return ComponentCollection.CloneVector(text);
    }

    private static int GetNumber(Func<int> number)
    {
        return PackageResolver.CloneVector(number);
    }
}
