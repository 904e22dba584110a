/*
 * Builds three kinds of gallery picture for a member (design view, results view and check results
 * view) and returns the file path each picture is given under a caller-supplied directory. Each
 * public builder gets a GallerySupportForSMember and a gallery item from a PictureGalleryFactory,
 * then names the item. It fills the item with typed setup entries and passes the interaction,
 * path, item and presentation source to SymbolQueueWindowDictionary.TogglePlugin. AddViewSettings
 * adds five shared entries before each builder adds its own: 8 for the design view, 9 for results
 * and 12 for check results. The interaction object is the only resource held across a call, and a
 * finally block releases it however the try block exits.
 */
using System.Collections.Generic;
using SyneLin.PictureGallery;
using PrideZa.SMember.Services.Gallery;
using PrideZa.Structure.Presentation;
using SyneLin.PictureGallery.Model;
using SyneLin.WsLibCssService;
using PrideZa.Structure;
using System.IO;
using GALVENO.UI.Services.Concrete.Results;
using GALVENO.UI;
using AnalysisModel;

namespace PrideZa.SMember
{
    /// <summary>
    /// Holds no fields, so everything a picture needs travels through the parameters and locals of
    /// a single call, and the three builders share nothing but AddViewSettings.
    /// </summary>
    internal static class RegistryQueue
    {
        /// <summary>
        /// Builds a design view picture and returns its path. A non-null fileName replaces the
        /// generated name, and viewDirection and the material read from source are the only inputs
        /// that vary the setup entries. The returned path is the same string handed to the final
        /// picture call.
        /// </summary>
        public static string CreateDesignViewPicture(string tempDir, IPresentationData source, CI.GraphicModel.ViewType viewDirection, string fileName = null)
        {
            // Acquired before the try block, so if this call throws there is nothing to release;
            // the null check in finally covers a null result instead.
            GallerySupportForSMember galleryInteraction = RegistryHelperWindowDictionary.TogglePlugin();
            try
            {
                PictureGalleryFactory pictureGallery = ToolboxEventArgsWindowDictionary.TogglePlugin();

                DirectoryInfo tmpDir = ConfigEditor.TogglePlugin(tempDir);
                // A caller-supplied name wins outright. For example, "beam.png" is used unchanged,
                // while null falls back to a name built from
                // ActivatorLoader.TogglePlugin().ToString() combined with a fixed XmlFileScope
                // value.
                string fileName2 = fileName ?? DatabaseEventArgs.TogglePlugin(ActivatorLoader.TogglePlugin().ToString(), XmlFileScope.TogglePlugin(65327));
                // The path combines tempDir with the same fileName2 given to the item below, so
                // the returned path and the item's name stay in agreement.
                string picturePath = PathResolver.TogglePlugin(tempDir, fileName2);

                IPictureGalleryItem galleryItem = ConnectionProviderWindowDictionary.TogglePlugin(pictureGallery);
                // The design view passes its own XmlFileScope value here, while both results
                // builders pass 65791 instead.
                PathStreamWindowDictionary.TogglePlugin(galleryItem, XmlFileScope.TogglePlugin(65336));
                EmulatorWindowDictionary.TogglePlugin(galleryItem, fileName2);
                // The item receives a value derived from the interaction object, which ties the
                // item to this call's galleryInteraction before any setup entries are added.
                ContextInvokerWindowDictionary.TogglePlugin(galleryItem, OptionsFactoryWindowDictionary.TogglePlugin(galleryInteraction));
                // The shared view entries go in first with deformed fixed to false, so the design
                // view never records a deformed state in them.
                AddViewSettings(galleryItem, deformed: false);
                // Every entry from here on repeats the same five calls. The list is fetched from
                // the item, a new SetupItem is made, and a fixed XmlFileScope value is set on it.
                // Then the entry's value and the type handle of that value's CLR type are set, and
                // the list and entry are passed to PcitureSiteWindowDictionary.TogglePlugin. The
                // list is fetched afresh for each entry.
                List<SetupItem> setupItems2 = BookmarkSetWindowDictionary.TogglePlugin(galleryItem);
                SetupItem metaSetupItem2 = PackageLoaderWindowDictionary.TogglePlugin();
                StoreSerializerWindowDictionary.TogglePlugin(metaSetupItem2, XmlFileScope.TogglePlugin(65347));
                // The design view always stores ResultsType.Normal as text under 65347, where both
                // results builders store the caller's resultType.
                ResourceSettingsWindowDictionary.TogglePlugin(metaSetupItem2, ResultsType.Normal.ToString());
                // A string type handle is paired with the string from ToString(); each entry in
                // this file pairs its value with the handle of its own CLR type.
                MemoryCollectionWindowDictionary.TogglePlugin(metaSetupItem2, GroupFactory.TogglePlugin(MenuInfo.TogglePlugin(typeof(string).TypeHandle)));
                PcitureSiteWindowDictionary.TogglePlugin(setupItems2, metaSetupItem2);
                List<SetupItem> setupItems3 = BookmarkSetWindowDictionary.TogglePlugin(galleryItem);
                SetupItem metaSetupItem3 = PackageLoaderWindowDictionary.TogglePlugin();
                StoreSerializerWindowDictionary.TogglePlugin(metaSetupItem3, XmlFileScope.TogglePlugin(65410));
                // The rendering choice follows the material. If
                // SolutionTableWindowDictionary.TogglePlugin(source) returns MaterialType.Steel,
                // the text "Surface" is stored; any other material stores RenderingMode.WireFemve
                // as text. Both results builders store RenderingMode.Rgb under the same 65410
                // value instead.
                ResourceSettingsWindowDictionary.TogglePlugin(metaSetupItem3, (SolutionTableWindowDictionary.TogglePlugin(source) == MaterialType.Steel) ? RenderingMode.Surface.ToString() : RenderingMode.WireFemve.ToString());
                MemoryCollectionWindowDictionary.TogglePlugin(metaSetupItem3, GroupFactory.TogglePlugin(MenuInfo.TogglePlugin(typeof(string).TypeHandle)));
                PcitureSiteWindowDictionary.TogglePlugin(setupItems3, metaSetupItem3);
                List<SetupItem> setupItems4 = BookmarkSetWindowDictionary.TogglePlugin(galleryItem);
                SetupItem metaSetupItem4 = PackageLoaderWindowDictionary.TogglePlugin();
                StoreSerializerWindowDictionary.TogglePlugin(metaSetupItem4, XmlFileScope.TogglePlugin(65463));
                // The int 0 goes under 65463, where the results view stores loadCaseId and the
                // check results view also stores 0.
                ResourceSettingsWindowDictionary.TogglePlugin(metaSetupItem4, 0);
                MemoryCollectionWindowDictionary.TogglePlugin(metaSetupItem4, GroupFactory.TogglePlugin(MenuInfo.TogglePlugin(typeof(int).TypeHandle)));
                PcitureSiteWindowDictionary.TogglePlugin(setupItems4, metaSetupItem4);
                List<SetupItem> setupItems5 = BookmarkSetWindowDictionary.TogglePlugin(galleryItem);
                SetupItem metaSetupItem5 = PackageLoaderWindowDictionary.TogglePlugin();
                StoreSerializerWindowDictionary.TogglePlugin(metaSetupItem5, XmlFileScope.TogglePlugin(65510));
                // False under 65510 is stored by all three builders.
                ResourceSettingsWindowDictionary.TogglePlugin(metaSetupItem5, false);
                MemoryCollectionWindowDictionary.TogglePlugin(metaSetupItem5, GroupFactory.TogglePlugin(MenuInfo.TogglePlugin(typeof(bool).TypeHandle)));
                PcitureSiteWindowDictionary.TogglePlugin(setupItems5, metaSetupItem5);
                List<SetupItem> setupItems6 = BookmarkSetWindowDictionary.TogglePlugin(galleryItem);
                SetupItem metaSetupItem6 = PackageLoaderWindowDictionary.TogglePlugin();
                StoreSerializerWindowDictionary.TogglePlugin(metaSetupItem6, XmlFileScope.TogglePlugin(65587));
                // These three bool entries (false, true, false under 65587, 65636 and 65697)
                // appear only in the design view.
                ResourceSettingsWindowDictionary.TogglePlugin(metaSetupItem6, false);
                MemoryCollectionWindowDictionary.TogglePlugin(metaSetupItem6, GroupFactory.TogglePlugin(MenuInfo.TogglePlugin(typeof(bool).TypeHandle)));
                PcitureSiteWindowDictionary.TogglePlugin(setupItems6, metaSetupItem6);
                List<SetupItem> setupItems7 = BookmarkSetWindowDictionary.TogglePlugin(galleryItem);
                SetupItem metaSetupItem7 = PackageLoaderWindowDictionary.TogglePlugin();
                StoreSerializerWindowDictionary.TogglePlugin(metaSetupItem7, XmlFileScope.TogglePlugin(65636));
                ResourceSettingsWindowDictionary.TogglePlugin(metaSetupItem7, true);
                MemoryCollectionWindowDictionary.TogglePlugin(metaSetupItem7, GroupFactory.TogglePlugin(MenuInfo.TogglePlugin(typeof(bool).TypeHandle)));
                PcitureSiteWindowDictionary.TogglePlugin(setupItems7, metaSetupItem7);
                List<SetupItem> setupItems8 = BookmarkSetWindowDictionary.TogglePlugin(galleryItem);
                SetupItem metaSetupItem8 = PackageLoaderWindowDictionary.TogglePlugin();
                StoreSerializerWindowDictionary.TogglePlugin(metaSetupItem8, XmlFileScope.TogglePlugin(65697));
                ResourceSettingsWindowDictionary.TogglePlugin(metaSetupItem8, false);
                MemoryCollectionWindowDictionary.TogglePlugin(metaSetupItem8, GroupFactory.TogglePlugin(MenuInfo.TogglePlugin(typeof(bool).TypeHandle)));
                PcitureSiteWindowDictionary.TogglePlugin(setupItems8, metaSetupItem8);
                List<SetupItem> setupItems9 = BookmarkSetWindowDictionary.TogglePlugin(galleryItem);
                SetupItem metaSetupItem9 = PackageLoaderWindowDictionary.TogglePlugin();
                StoreSerializerWindowDictionary.TogglePlugin(metaSetupItem9, XmlFileScope.TogglePlugin(65752));
                // The enum's underlying integer is stored. For example, a view type whose value is
                // 2 is stored as the int 2, paired with the int handle. Both results builders
                // store a fixed 8 under this same 65752 value.
                ResourceSettingsWindowDictionary.TogglePlugin(metaSetupItem9, (int)viewDirection);
                MemoryCollectionWindowDictionary.TogglePlugin(metaSetupItem9, GroupFactory.TogglePlugin(MenuInfo.TogglePlugin(typeof(int).TypeHandle)));
                PcitureSiteWindowDictionary.TogglePlugin(setupItems9, metaSetupItem9);
                // All three builders end with this call and pass the same null and 1.0 arguments.
                // Source is handed on here; in this builder it is also read for the material check
                // above.
                SymbolQueueWindowDictionary.TogglePlugin(galleryInteraction, picturePath, galleryItem, null, 1.0, source);
                // The path is returned only after the picture call completes; if that call throws,
                // the exception propagates and the finally block still runs.
                return picturePath;
            }
            finally
            {
                // The guard skips the release when RegistryHelperWindowDictionary.TogglePlugin
                // returned null.
                if (galleryInteraction != null)
                {
                    CommandAttribute.TogglePlugin(galleryInteraction);
                }
            }
        }

        /// <summary>
        /// Builds a results view picture for one load case and buckling shape and returns its path.
        /// Unlike the design view, the file name is always generated, and deformed reaches both the
        /// shared view entries and an entry of its own.
        /// </summary>
        public static string CreateResultsViewPicture(string tempDir, IPresentationData source, int loadCaseId, int bucklingShape, ResultsType resultType, SolverAnalysisType analysisType, bool deformed)
        {
            // As in the design view, the interaction is acquired before try, so only a
            // successfully obtained, non-null instance is released in finally.
            GallerySupportForSMember galleryInteraction = RegistryHelperWindowDictionary.TogglePlugin();
            try
            {
            PictureGalleryFactory pictureGallery = ToolboxEventArgsWindowDictionary.TogglePlugin();

            DirectoryInfo tmpDir = ConfigEditor.TogglePlugin(tempDir);
            // There is no file name parameter here, so every call gets a generated name from the
            // same ActivatorLoader and XmlFileScope calls the design view uses when fileName is
            // null.
            string text = DatabaseEventArgs.TogglePlugin(ActivatorLoader.TogglePlugin().ToString(), XmlFileScope.TogglePlugin(65327));
            string picturePath = PathResolver.TogglePlugin(tempDir, text);

            IPictureGalleryItem galleryItem = ConnectionProviderWindowDictionary.TogglePlugin(pictureGallery);
            PathStreamWindowDictionary.TogglePlugin(galleryItem, XmlFileScope.TogglePlugin(65791));
            EmulatorWindowDictionary.TogglePlugin(galleryItem, text);
            ContextInvokerWindowDictionary.TogglePlugin(galleryItem, OptionsFactoryWindowDictionary.TogglePlugin(galleryInteraction));
            // The caller's deformed flag is forwarded, so the fifth shared entry carries it rather
            // than false.
            AddViewSettings(galleryItem, deformed);
            List<SetupItem> setupItems = BookmarkSetWindowDictionary.TogglePlugin(galleryItem);
            SetupItem metaSetupItem = PackageLoaderWindowDictionary.TogglePlugin();
            StoreSerializerWindowDictionary.TogglePlugin(metaSetupItem, XmlFileScope.TogglePlugin(65804));
            // Deformed is also stored under 65804. With deformed true, both this entry and the
            // last shared entry hold true.
            ResourceSettingsWindowDictionary.TogglePlugin(metaSetupItem, deformed);
            MemoryCollectionWindowDictionary.TogglePlugin(metaSetupItem, GroupFactory.TogglePlugin(MenuInfo.TogglePlugin(typeof(bool).TypeHandle)));
            PcitureSiteWindowDictionary.TogglePlugin(setupItems, metaSetupItem);
            List<SetupItem> setupItems2 = BookmarkSetWindowDictionary.TogglePlugin(galleryItem);
            SetupItem metaSetupItem2 = PackageLoaderWindowDictionary.TogglePlugin();
            StoreSerializerWindowDictionary.TogglePlugin(metaSetupItem2, XmlFileScope.TogglePlugin(65347));
            // The enum is stored by name; for example, ResultsType.Normal becomes "Normal", with a
            // string handle to match.
            ResourceSettingsWindowDictionary.TogglePlugin(metaSetupItem2, resultType.ToString());
            MemoryCollectionWindowDictionary.TogglePlugin(metaSetupItem2, GroupFactory.TogglePlugin(MenuInfo.TogglePlugin(typeof(string).TypeHandle)));
            PcitureSiteWindowDictionary.TogglePlugin(setupItems2, metaSetupItem2);
            List<SetupItem> setupItems3 = BookmarkSetWindowDictionary.TogglePlugin(galleryItem);
            SetupItem metaSetupItem3 = PackageLoaderWindowDictionary.TogglePlugin();
            StoreSerializerWindowDictionary.TogglePlugin(metaSetupItem3, XmlFileScope.TogglePlugin(65410));
            // Results pictures always use RenderingMode.Rgb, whatever the material.
            ResourceSettingsWindowDictionary.TogglePlugin(metaSetupItem3, RenderingMode.Rgb.ToString());
            MemoryCollectionWindowDictionary.TogglePlugin(metaSetupItem3, GroupFactory.TogglePlugin(MenuInfo.TogglePlugin(typeof(string).TypeHandle)));
            PcitureSiteWindowDictionary.TogglePlugin(setupItems3, metaSetupItem3);
            List<SetupItem> setupItems4 = BookmarkSetWindowDictionary.TogglePlugin(galleryItem);
            SetupItem metaSetupItem4 = PackageLoaderWindowDictionary.TogglePlugin();
            StoreSerializerWindowDictionary.TogglePlugin(metaSetupItem4, XmlFileScope.TogglePlugin(65463));
            // The loadCaseId is stored under 65463 and again under 65887 below. For example, load
            // case 3 puts the int 3 in both entries.
            ResourceSettingsWindowDictionary.TogglePlugin(metaSetupItem4, loadCaseId);
            MemoryCollectionWindowDictionary.TogglePlugin(metaSetupItem4, GroupFactory.TogglePlugin(MenuInfo.TogglePlugin(typeof(int).TypeHandle)));
            PcitureSiteWindowDictionary.TogglePlugin(setupItems4, metaSetupItem4);
            List<SetupItem> setupItems5 = BookmarkSetWindowDictionary.TogglePlugin(galleryItem);
            SetupItem metaSetupItem5 = PackageLoaderWindowDictionary.TogglePlugin();
            StoreSerializerWindowDictionary.TogglePlugin(metaSetupItem5, XmlFileScope.TogglePlugin(65887));
            ResourceSettingsWindowDictionary.TogglePlugin(metaSetupItem5, loadCaseId);
            MemoryCollectionWindowDictionary.TogglePlugin(metaSetupItem5, GroupFactory.TogglePlugin(MenuInfo.TogglePlugin(typeof(int).TypeHandle)));
            PcitureSiteWindowDictionary.TogglePlugin(setupItems5, metaSetupItem5);
            List<SetupItem> setupItems6 = BookmarkSetWindowDictionary.TogglePlugin(galleryItem);
            SetupItem metaSetupItem6 = PackageLoaderWindowDictionary.TogglePlugin();
            StoreSerializerWindowDictionary.TogglePlugin(metaSetupItem6, XmlFileScope.TogglePlugin(65948));
            // The buckling shape number is passed through unchanged as an int entry; no range
            // check happens here.
            ResourceSettingsWindowDictionary.TogglePlugin(metaSetupItem6, bucklingShape);
            MemoryCollectionWindowDictionary.TogglePlugin(metaSetupItem6, GroupFactory.TogglePlugin(MenuInfo.TogglePlugin(typeof(int).TypeHandle)));
            PcitureSiteWindowDictionary.TogglePlugin(setupItems6, metaSetupItem6);
            List<SetupItem> setupItems7 = BookmarkSetWindowDictionary.TogglePlugin(galleryItem);
            SetupItem metaSetupItem7 = PackageLoaderWindowDictionary.TogglePlugin();
            StoreSerializerWindowDictionary.TogglePlugin(metaSetupItem7, XmlFileScope.TogglePlugin(66019));
            // The analysis type is stored by its enum name as text under 66019, the same value the
            // check results view uses.
            ResourceSettingsWindowDictionary.TogglePlugin(metaSetupItem7, analysisType.ToString());
            MemoryCollectionWindowDictionary.TogglePlugin(metaSetupItem7, GroupFactory.TogglePlugin(MenuInfo.TogglePlugin(typeof(string).TypeHandle)));
            PcitureSiteWindowDictionary.TogglePlugin(setupItems7, metaSetupItem7);
            List<SetupItem> setupItems8 = BookmarkSetWindowDictionary.TogglePlugin(galleryItem);
            SetupItem metaSetupItem8 = PackageLoaderWindowDictionary.TogglePlugin();
            StoreSerializerWindowDictionary.TogglePlugin(metaSetupItem8, XmlFileScope.TogglePlugin(65510));
            // False under 65510 matches the other two builders.
            ResourceSettingsWindowDictionary.TogglePlugin(metaSetupItem8, false);
            MemoryCollectionWindowDictionary.TogglePlugin(metaSetupItem8, GroupFactory.TogglePlugin(MenuInfo.TogglePlugin(typeof(bool).TypeHandle)));
            PcitureSiteWindowDictionary.TogglePlugin(setupItems8, metaSetupItem8);
            List<SetupItem> setupItems9 = BookmarkSetWindowDictionary.TogglePlugin(galleryItem);
            SetupItem metaSetupItem9 = PackageLoaderWindowDictionary.TogglePlugin();
            StoreSerializerWindowDictionary.TogglePlugin(metaSetupItem9, XmlFileScope.TogglePlugin(65752));
            // A fixed int 8 replaces the view direction that the design view takes from its caller
            // under 65752.
            ResourceSettingsWindowDictionary.TogglePlugin(metaSetupItem9, 8);
            MemoryCollectionWindowDictionary.TogglePlugin(metaSetupItem9, GroupFactory.TogglePlugin(MenuInfo.TogglePlugin(typeof(int).TypeHandle)));
            PcitureSiteWindowDictionary.TogglePlugin(setupItems9, metaSetupItem9);
            // The final call receives the same interaction, path and item built above, plus
            // source, which this builder reads nowhere else.
            SymbolQueueWindowDictionary.TogglePlugin(galleryInteraction, picturePath, galleryItem, null, 1.0, source);
            return picturePath;
            }
            finally
            {
                // The release happens only after the picture call has returned or thrown, so the
                // interaction stays live for that whole call.
                if (galleryInteraction != null)
                {
                    CommandAttribute.TogglePlugin(galleryInteraction);
                }
            }
        }

        /// <summary>
        /// Same flow as the results view, but the shared view entries always use false for
        /// deformed. This builder adds entries for the model type, the check result index and the
        /// presented concrete value. A try/finally here releases galleryInteraction.
        /// </summary>
        public static string CreateCheckResultsViewPicture(string tempDir, IPresentationData source, int loadCaseId, int bucklingShape, ResultsType resultType, SolverAnalysisType analysisType, CheckResultInx checkResultInx)
        {
            // Acquired outside the try block, so a throw here leaves nothing to release.
            GallerySupportForSMember galleryInteraction = RegistryHelperWindowDictionary.TogglePlugin();
            try
            {
            PictureGalleryFactory pictureGallery = ToolboxEventArgsWindowDictionary.TogglePlugin();

            DirectoryInfo tmpDir = ConfigEditor.TogglePlugin(tempDir);
            // The file name is always generated here, exactly as in the results view.
            string fileName = DatabaseEventArgs.TogglePlugin(ActivatorLoader.TogglePlugin().ToString(), XmlFileScope.TogglePlugin(65327));
            string picturePath = PathResolver.TogglePlugin(tempDir, fileName);

            IPictureGalleryItem galleryItem = ConnectionProviderWindowDictionary.TogglePlugin(pictureGallery);
            PathStreamWindowDictionary.TogglePlugin(galleryItem, XmlFileScope.TogglePlugin(65791));
            EmulatorWindowDictionary.TogglePlugin(galleryItem, fileName);
            ContextInvokerWindowDictionary.TogglePlugin(galleryItem, OptionsFactoryWindowDictionary.TogglePlugin(galleryInteraction));
            // False is passed explicitly, so the shared deformed entry is always false for check
            // results.
            AddViewSettings(galleryItem, false);
            List<SetupItem> setupItems = BookmarkSetWindowDictionary.TogglePlugin(galleryItem);
            SetupItem metaSetupItem = PackageLoaderWindowDictionary.TogglePlugin();
            StoreSerializerWindowDictionary.TogglePlugin(metaSetupItem, XmlFileScope.TogglePlugin(65804));
            // This entry under 65804 is fixed to false to match, where the results view stores its
            // deformed argument.
            ResourceSettingsWindowDictionary.TogglePlugin(metaSetupItem, false);
            MemoryCollectionWindowDictionary.TogglePlugin(metaSetupItem, GroupFactory.TogglePlugin(MenuInfo.TogglePlugin(typeof(bool).TypeHandle)));
            PcitureSiteWindowDictionary.TogglePlugin(setupItems, metaSetupItem);
            List<SetupItem> setupItems2 = BookmarkSetWindowDictionary.TogglePlugin(galleryItem);
            SetupItem metaSetupItem2 = PackageLoaderWindowDictionary.TogglePlugin();
            StoreSerializerWindowDictionary.TogglePlugin(metaSetupItem2, XmlFileScope.TogglePlugin(65347));
            // Stored by enum name, for example "Normal" for ResultsType.Normal.
            ResourceSettingsWindowDictionary.TogglePlugin(metaSetupItem2, resultType.ToString());
            MemoryCollectionWindowDictionary.TogglePlugin(metaSetupItem2, GroupFactory.TogglePlugin(MenuInfo.TogglePlugin(typeof(string).TypeHandle)));
            PcitureSiteWindowDictionary.TogglePlugin(setupItems2, metaSetupItem2);
            List<SetupItem> setupItems3 = BookmarkSetWindowDictionary.TogglePlugin(galleryItem);
            SetupItem metaSetupItem3 = PackageLoaderWindowDictionary.TogglePlugin();
            StoreSerializerWindowDictionary.TogglePlugin(metaSetupItem3, XmlFileScope.TogglePlugin(65410));
            ResourceSettingsWindowDictionary.TogglePlugin(metaSetupItem3, RenderingMode.Rgb.ToString());
            MemoryCollectionWindowDictionary.TogglePlugin(metaSetupItem3, GroupFactory.TogglePlugin(MenuInfo.TogglePlugin(typeof(string).TypeHandle)));
            PcitureSiteWindowDictionary.TogglePlugin(setupItems3, metaSetupItem3);
            List<SetupItem> setupItems4 = BookmarkSetWindowDictionary.TogglePlugin(galleryItem);
            SetupItem metaSetupItem4 = PackageLoaderWindowDictionary.TogglePlugin();
            StoreSerializerWindowDictionary.TogglePlugin(metaSetupItem4, XmlFileScope.TogglePlugin(65463));
            // The int 0 goes under 65463 here, as in the design view, while loadCaseId goes only
            // under 65887 below. For load case 3, the entries read 0 and 3.
            ResourceSettingsWindowDictionary.TogglePlugin(metaSetupItem4, 0);
            MemoryCollectionWindowDictionary.TogglePlugin(metaSetupItem4, GroupFactory.TogglePlugin(MenuInfo.TogglePlugin(typeof(int).TypeHandle)));
            PcitureSiteWindowDictionary.TogglePlugin(setupItems4, metaSetupItem4);
            List<SetupItem> setupItems5 = BookmarkSetWindowDictionary.TogglePlugin(galleryItem);
            SetupItem metaSetupItem5 = PackageLoaderWindowDictionary.TogglePlugin();
            StoreSerializerWindowDictionary.TogglePlugin(metaSetupItem5, XmlFileScope.TogglePlugin(65887));
            ResourceSettingsWindowDictionary.TogglePlugin(metaSetupItem5, loadCaseId);
            MemoryCollectionWindowDictionary.TogglePlugin(metaSetupItem5, GroupFactory.TogglePlugin(MenuInfo.TogglePlugin(typeof(int).TypeHandle)));
            PcitureSiteWindowDictionary.TogglePlugin(setupItems5, metaSetupItem5);
            List<SetupItem> setupItems6 = BookmarkSetWindowDictionary.TogglePlugin(galleryItem);
            SetupItem metaSetupItem6 = PackageLoaderWindowDictionary.TogglePlugin();
            StoreSerializerWindowDictionary.TogglePlugin(metaSetupItem6, XmlFileScope.TogglePlugin(65948));
            // The buckling shape is stored as an int without checks, as in the results view.
            ResourceSettingsWindowDictionary.TogglePlugin(metaSetupItem6, bucklingShape);
            MemoryCollectionWindowDictionary.TogglePlugin(metaSetupItem6, GroupFactory.TogglePlugin(MenuInfo.TogglePlugin(typeof(int).TypeHandle)));
            PcitureSiteWindowDictionary.TogglePlugin(setupItems6, metaSetupItem6);
            List<SetupItem> setupItems7 = BookmarkSetWindowDictionary.TogglePlugin(galleryItem);
            SetupItem metaSetupItem7 = PackageLoaderWindowDictionary.TogglePlugin();
            StoreSerializerWindowDictionary.TogglePlugin(metaSetupItem7, XmlFileScope.TogglePlugin(66019));
            ResourceSettingsWindowDictionary.TogglePlugin(metaSetupItem7, analysisType.ToString());
            MemoryCollectionWindowDictionary.TogglePlugin(metaSetupItem7, GroupFactory.TogglePlugin(MenuInfo.TogglePlugin(typeof(string).TypeHandle)));
            PcitureSiteWindowDictionary.TogglePlugin(setupItems7, metaSetupItem7);
            List<SetupItem> setupItems8 = BookmarkSetWindowDictionary.TogglePlugin(galleryItem);
            SetupItem metaSetupItem8 = PackageLoaderWindowDictionary.TogglePlugin();
            StoreSerializerWindowDictionary.TogglePlugin(metaSetupItem8, XmlFileScope.TogglePlugin(66056));
            // The model type is fixed to StructureModelType.SMEMBER, stored by name; the other
            // builders store no entry under 66056.
            ResourceSettingsWindowDictionary.TogglePlugin(metaSetupItem8, StructureModelType.SMEMBER.ToString());
            MemoryCollectionWindowDictionary.TogglePlugin(metaSetupItem8, GroupFactory.TogglePlugin(MenuInfo.TogglePlugin(typeof(string).TypeHandle)));
            PcitureSiteWindowDictionary.TogglePlugin(setupItems8, metaSetupItem8);
            List<SetupItem> setupItems9 = BookmarkSetWindowDictionary.TogglePlugin(galleryItem);
            SetupItem metaSetupItem9 = PackageLoaderWindowDictionary.TogglePlugin();
            StoreSerializerWindowDictionary.TogglePlugin(metaSetupItem9, XmlFileScope.TogglePlugin(66093));
            // The checkResultInx value is stored as its ToString() text with a string handle; only
            // this builder records it.
            ResourceSettingsWindowDictionary.TogglePlugin(metaSetupItem9, checkResultInx.ToString());
            MemoryCollectionWindowDictionary.TogglePlugin(metaSetupItem9, GroupFactory.TogglePlugin(MenuInfo.TogglePlugin(typeof(string).TypeHandle)));
            PcitureSiteWindowDictionary.TogglePlugin(setupItems9, metaSetupItem9);
            List<SetupItem> setupItems10 = BookmarkSetWindowDictionary.TogglePlugin(galleryItem);
            SetupItem metaSetupItem10 = PackageLoaderWindowDictionary.TogglePlugin();
            StoreSerializerWindowDictionary.TogglePlugin(metaSetupItem10, XmlFileScope.TogglePlugin(65510));
            // False under 65510 appears in all three builders.
            ResourceSettingsWindowDictionary.TogglePlugin(metaSetupItem10, false);
            MemoryCollectionWindowDictionary.TogglePlugin(metaSetupItem10, GroupFactory.TogglePlugin(MenuInfo.TogglePlugin(typeof(bool).TypeHandle)));
            PcitureSiteWindowDictionary.TogglePlugin(setupItems10, metaSetupItem10);
            List<SetupItem> setupItems11 = BookmarkSetWindowDictionary.TogglePlugin(galleryItem);
            SetupItem metaSetupItem11 = PackageLoaderWindowDictionary.TogglePlugin();
            StoreSerializerWindowDictionary.TogglePlugin(metaSetupItem11, XmlFileScope.TogglePlugin(66212));
            // The concrete presentation value is fixed to SigC and stored by name under 66212.
            ResourceSettingsWindowDictionary.TogglePlugin(metaSetupItem11, ConcretePresentationValueType.SigC.ToString());
            MemoryCollectionWindowDictionary.TogglePlugin(metaSetupItem11, GroupFactory.TogglePlugin(MenuInfo.TogglePlugin(typeof(string).TypeHandle)));
            PcitureSiteWindowDictionary.TogglePlugin(setupItems11, metaSetupItem11);
            List<SetupItem> setupItems12 = BookmarkSetWindowDictionary.TogglePlugin(galleryItem);
            SetupItem metaSetupItem12 = PackageLoaderWindowDictionary.TogglePlugin();
            StoreSerializerWindowDictionary.TogglePlugin(metaSetupItem12, XmlFileScope.TogglePlugin(65752));
            // The same fixed int 8 under 65752 as in the results view.
            ResourceSettingsWindowDictionary.TogglePlugin(metaSetupItem12, 8);
            MemoryCollectionWindowDictionary.TogglePlugin(metaSetupItem12, GroupFactory.TogglePlugin(MenuInfo.TogglePlugin(typeof(int).TypeHandle)));
            PcitureSiteWindowDictionary.TogglePlugin(setupItems12, metaSetupItem12);
            // Same closing call as the other builders; the returned path is the one built from
            // tempDir and the generated name.
            SymbolQueueWindowDictionary.TogglePlugin(galleryInteraction, picturePath, galleryItem, null, 1.0, source);
            return picturePath;
            }
            finally
            {
                // The null check mirrors the other builders, so a null interaction is never passed
                // to CommandAttribute.TogglePlugin.
                if (galleryInteraction != null)
                {
                    CommandAttribute.TogglePlugin(galleryInteraction);
                }
            }
        }

        /// <summary>
        /// Adds the five entries every picture starts with, in a fixed order: true, false, false,
        /// 5.0 and then deformed. Each entry is built with the same five calls the builders use.
        /// Each builder calls this before adding its own entries, so these five are created first
        /// on every item.
        /// </summary>
        private static void AddViewSettings(IPictureGalleryItem item, bool deformed)
        {
            List<SetupItem> setupItems = BookmarkSetWindowDictionary.TogglePlugin(item);
            SetupItem metaSetupItem = PackageLoaderWindowDictionary.TogglePlugin();
            StoreSerializerWindowDictionary.TogglePlugin(metaSetupItem, XmlFileScope.TogglePlugin(66348));
            // The first shared entry is always true, with a bool handle.
            ResourceSettingsWindowDictionary.TogglePlugin(metaSetupItem, true);
            MemoryCollectionWindowDictionary.TogglePlugin(metaSetupItem, GroupFactory.TogglePlugin(MenuInfo.TogglePlugin(typeof(bool).TypeHandle)));
            PcitureSiteWindowDictionary.TogglePlugin(setupItems, metaSetupItem);
            List<SetupItem> setupItems2 = BookmarkSetWindowDictionary.TogglePlugin(item);
            SetupItem metaSetupItem2 = PackageLoaderWindowDictionary.TogglePlugin();
            StoreSerializerWindowDictionary.TogglePlugin(metaSetupItem2, XmlFileScope.TogglePlugin(66411));
            ResourceSettingsWindowDictionary.TogglePlugin(metaSetupItem2, false);
            MemoryCollectionWindowDictionary.TogglePlugin(metaSetupItem2, GroupFactory.TogglePlugin(MenuInfo.TogglePlugin(typeof(bool).TypeHandle)));
            PcitureSiteWindowDictionary.TogglePlugin(setupItems2, metaSetupItem2);
            List<SetupItem> setupItems3 = BookmarkSetWindowDictionary.TogglePlugin(item);
            SetupItem metaSetupItem3 = PackageLoaderWindowDictionary.TogglePlugin();
            StoreSerializerWindowDictionary.TogglePlugin(metaSetupItem3, XmlFileScope.TogglePlugin(66472));
            // The second and third shared entries are always false.
            ResourceSettingsWindowDictionary.TogglePlugin(metaSetupItem3, false);
            MemoryCollectionWindowDictionary.TogglePlugin(metaSetupItem3, GroupFactory.TogglePlugin(MenuInfo.TogglePlugin(typeof(bool).TypeHandle)));
            PcitureSiteWindowDictionary.TogglePlugin(setupItems3, metaSetupItem3);
            List<SetupItem> setupItems4 = BookmarkSetWindowDictionary.TogglePlugin(item);
            SetupItem metaSetupItem4 = PackageLoaderWindowDictionary.TogglePlugin();
            StoreSerializerWindowDictionary.TogglePlugin(metaSetupItem4, XmlFileScope.TogglePlugin(66521));
            // The literal 5.0 is a double, which matches the double handle on the next line;
            // writing 5 would make the value an int while the handle stays double.
            ResourceSettingsWindowDictionary.TogglePlugin(metaSetupItem4, 5.0);
            MemoryCollectionWindowDictionary.TogglePlugin(metaSetupItem4, GroupFactory.TogglePlugin(MenuInfo.TogglePlugin(typeof(double).TypeHandle)));
            PcitureSiteWindowDictionary.TogglePlugin(setupItems4, metaSetupItem4);
            List<SetupItem> setupItems5 = BookmarkSetWindowDictionary.TogglePlugin(item);
            SetupItem metaSetupItem5 = PackageLoaderWindowDictionary.TogglePlugin();
            StoreSerializerWindowDictionary.TogglePlugin(metaSetupItem5, XmlFileScope.TogglePlugin(66594));
            // The only caller-controlled shared value. The design and check results views always
            // pass false, and the results view passes its deformed argument.
            ResourceSettingsWindowDictionary.TogglePlugin(metaSetupItem5, deformed);
            MemoryCollectionWindowDictionary.TogglePlugin(metaSetupItem5, GroupFactory.TogglePlugin(MenuInfo.TogglePlugin(typeof(bool).TypeHandle)));
            PcitureSiteWindowDictionary.TogglePlugin(setupItems5, metaSetupItem5);
        }
    }
}
