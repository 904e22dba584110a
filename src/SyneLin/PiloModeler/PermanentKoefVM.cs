using FrameModeler;
using SyneLin.Controls;
using SyneLin.WsBase;
using Unity;

namespace SyneLin.PiloModeler
{
  public class PermanentKoefVM : DiViewModel<PermanentKoefWr>   {
    
    [InjectionConstructor]
    public PermanentKoefVM(IUnityContainer container) : base(container)
    {

    }

    public double GammaGInf
    {
      get { return Wrapper.GammaGInf; }
      set {
        if (value == Wrapper.GammaGInf) return;
        // Negative input is rejected and the old value stays; a dialog tells the user why.
        if (TestNegativeValue(value)) {
          Wrapper.GammaGInf = value;
          Wrapper.CanUpdate();
        }
        // Raised even after a rejection so the bound editor reloads the stored value instead of
        // showing the refused one.
        OnPropertyChanged("GammaGInf");
      }
    }

    public double GammaGSup
    {
      get { return Wrapper.GammaGSup; }
      set
      {
        if (value == Wrapper.GammaGSup) return;
        if (TestNegativeValue(value))
        {
          Wrapper.GammaGSup = value;
          Wrapper.CanUpdate();
        }
        OnPropertyChanged("GammaGSup");
      }
    }

    public double Dzeta
    {
      get { return Wrapper.Dzeta; }
      set
      {
        if (value == Wrapper.Dzeta) return;
        if (TestNegativeValue(value))
        {
          Wrapper.Dzeta = value;
          Wrapper.CanUpdate();
        }
        OnPropertyChanged("Dzeta");
      }
    }

    /// <summary>
    /// Zero passes; only values below zero show the error and return false.
    /// </summary>
    private bool TestNegativeValue(double value)
    {
      if (value < 0)
      {
        MessageDialog.Error(FrameModeler.Properties.Resources.Pilo_NegativeKoeficient, null);
        return false;
      }
      return true;
    }
  }
}
