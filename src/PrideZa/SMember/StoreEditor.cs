/*
 * Creates a scene model builder for a data model and registers one handler object under each of
 * twenty-two integer keys before returning it. The keys are all distinct and not contiguous, so
 * gaps such as 6 to 8 get no handler here.
 */
using SyneLin.Presentation.Scene3D;
using PrideZa.Structure.Presentation;

namespace PrideZa.SMember {

internal static class StoreEditor {
	public static SceneModelBuilder<IPresentationData, SMemberSceneBuilderSetup> CreateConnectionSceneBuilder(CI.DataModel.IDataModel sceneModel) {
		SceneModelBuilder<IPresentationData, SMemberSceneBuilderSetup> result = DriveDesignerWindowDictionary.TogglePlugin(sceneModel);
		// Every registration goes onto the builder created above, so the caller receives it
		// already filled. Each call pairs a fixed integer key with a newly constructed instance.
		TextFileOptionsWindowDictionary.TogglePlugin(result, 0, new ResourceQueue());
		TextFileOptionsWindowDictionary.TogglePlugin(result, 1, new DiskQueue());
		TextFileOptionsWindowDictionary.TogglePlugin(result, 2, new DatabaseInfo());
		TextFileOptionsWindowDictionary.TogglePlugin(result, 3, new DirectoryLoader());
		TextFileOptionsWindowDictionary.TogglePlugin(result, 4, new DomainManager());
		TextFileOptionsWindowDictionary.TogglePlugin(result, 5, new ToolboxInvoker());
		TextFileOptionsWindowDictionary.TogglePlugin(result, 23, new RegistryFactory());
		TextFileOptionsWindowDictionary.TogglePlugin(result, 13, new ViewResolver());
		TextFileOptionsWindowDictionary.TogglePlugin(result, 22, new StreamSettings());
		TextFileOptionsWindowDictionary.TogglePlugin(result, 32, new WindowContext());
		TextFileOptionsWindowDictionary.TogglePlugin(result, 17, new StubInvoker());
		TextFileOptionsWindowDictionary.TogglePlugin(result, 9, new ControlStream());
		TextFileOptionsWindowDictionary.TogglePlugin(result, 27, new MenuItemTable());
		// Key 28 is the only key whose object comes from a call instead of a constructor. Whether
		// that object is shared between builders depends on that call.
		TextFileOptionsWindowDictionary.TogglePlugin(result, 28, ResourceLoaderWindowDictionary.TogglePlugin());
		TextFileOptionsWindowDictionary.TogglePlugin(result, 29, new LineStack());
		TextFileOptionsWindowDictionary.TogglePlugin(result, 21, new ControlResolver());
		TextFileOptionsWindowDictionary.TogglePlugin(result, 30, new MenuLayout());
		TextFileOptionsWindowDictionary.TogglePlugin(result, 26, new ConnectionStack());
		TextFileOptionsWindowDictionary.TogglePlugin(result, 12, new AspectSettings());
		TextFileOptionsWindowDictionary.TogglePlugin(result, 31, new ContextSettings());
		TextFileOptionsWindowDictionary.TogglePlugin(result, 33, new DirectoryDictionary());
		TextFileOptionsWindowDictionary.TogglePlugin(result, 35, new GroupConverter());
		// Adding a handler means choosing a key that is not already listed above.
		return result;
	}
}
}
