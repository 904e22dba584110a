/*
 * Defines a WPF user control that builds its content from its markup, and an enum extension that
 * returns the first attribute of a requested type declared on the value's field, or null when
 * there is none.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;

namespace Licensing
{
    public sealed partial class MainPanel : UserControl
    {
        public MainPanel()
        {
            InitializeComponent();
        }
    }

    public static class EnumExtensions
    {
        public static TAttribute GetAttribute<TAttribute>(this Enum value) where TAttribute : Attribute
        {
            // The field is found by the value's name, so a value with no single named member, such
            // as a flags combination, gives an empty member array.
            object[] attributes = value.GetType().GetMember(value.ToString())[0].GetCustomAttributes(typeof(TAttribute), inherit: false);
            if (attributes.Length == 0)
            {
                return default(TAttribute);
            }

            return (TAttribute)attributes[0];
        }
    }
}
