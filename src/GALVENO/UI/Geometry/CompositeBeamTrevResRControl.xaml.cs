/*
 * A WPF control based on ObjectViewModelControlBase whose PictureName gives the full path of its
 * picture in the Pictures folder beside the assembly holding this control's type.
 */
using System.Windows;
using GALVENO.UI.Common;
using System.IO;
using System.Reflection;

namespace GALVENO.UI.Geometry
{
    public partial class CompositeBeamTrevResRControl : ObjectViewModelControlBase
    {

        public CompositeBeamTrevResRControl()
        {
            this.InitializeComponent();
        }


        public string PictureName
        {
            get
            {
                const string fileName = @"Pictures\CompositeBeamTrevResR.png";
                // Relative fallback, returned only when no assembly is found; it then depends on
                // the working directory.
                string outputPath = fileName;

                Assembly assembly = Assembly.GetAssembly(this.GetType());
                if (assembly != null)
                {
                    FileInfo f = new FileInfo(assembly.Location);
                    // Places the picture under the assembly's directory, so the path stays right
                    // however the application is launched.
                    outputPath = Path.Combine(f.DirectoryName, fileName);
                }

                return outputPath;
            }
        }

        private void ObjectViewModelControlBase_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
