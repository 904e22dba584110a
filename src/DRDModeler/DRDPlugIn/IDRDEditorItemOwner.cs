/*
 * Declares read-only access to a Unity dependency-injection container, a units provider,
 * library-data and material factories, an input/output manager and a calculation controller, all
 * held by one owner.
 */
using SyneLin.Common;
using SyneLin.DRDesign;
using Unity;

namespace DRDModeler.DRDPlugIn
{
    public interface IDRDEditorItemOwner
    {
        IUnityContainer Container { get; }
        IUnitsProvider UnitsProvider { get; }
        LibDataFactory LibDataFactory { get; }
        DRDMaterialFactory DRDMaterialFactory { get; }
        IDRDesignIO InputOutputManager { get; }
        DRDCalculationController CalcController { get; }
    }
}
