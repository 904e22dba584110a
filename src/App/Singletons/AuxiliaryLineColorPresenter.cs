/*
 * Supplies the color of an auxiliary line presenter: the default color unless a lookup on the
 * stored loads gives a non-null value, in which case a check involving the setup picks one of two
 * setup-derived colors.
 */
using SyneLin.DRDesignPresenter;

namespace App.Singletons
{
    internal class AuxiliaryLineColorPresenter : AuxiliaryLinePresenter
    {
        private AuxiliaryLineVMLoads loads;
        public AuxiliaryLineColorPresenter(IDRDesignPresenterSetup setup, AuxiliaryLineVM auxiliaryLine, AuxiliaryLineVMLoads loads)
            : base(setup, auxiliaryLine)
        {
            this.loads = loads;
        }
        public override System.Windows.Media.Color Color
        {
            get
            {
                System.Windows.Media.Color e = DefaultColors.Get();
                // The cast to object makes this a plain reference null test, so a null lookup
                // keeps the default color.
                if ((object)StaticHolder052.Get(loads) != null)
                {
                    if (StaticHolder007.Get(SharedInstanceHolder102.Get(dEDesignPresenterSetup), StaticHolder052.Get(loads)))
                    {
                        e = SingletonHolder0744.Get(SharedMarker076.Get(dEDesignPresenterSetup));
                    }
                    else
                    {
                        e = InactiveColors.Get(SharedMarker076.Get(dEDesignPresenterSetup));
                    }
                }
                return e;
            }
        }
    }
}
