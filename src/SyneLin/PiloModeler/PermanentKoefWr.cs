using FrameModeler.DataProviderService.Data;
using SyneLin.Common;
using SyneLin.WsBase;
using Unity;

namespace SyneLin.PiloModeler
{
    /// <summary>
    /// Edits one stored record of Pilo permanent load factors; CanUpdate writes the edit back.
    /// </summary>
    public class PermanentKoefWr : DiWrapper<PermanentKoefData>
    {
        [InjectionConstructor]
        public PermanentKoefWr(IUnityContainer unity)
            : base(unity)
        {
        }

        public double GammaGInf
        {
            get { return myValue.GammaGInf; }
            set
            {
                if (myValue.GammaGInf != value)
                {
                    myValue.GammaGInf = value;
                    ChangedOn();
                }
            }
        }

        public double GammaGSup
        {
            get { return myValue.GammaGSup; }
            set
            {
                if (myValue.GammaGSup != value)
                {
                    myValue.GammaGSup = value;
                    ChangedOn();
                }
            }
        }

        public double Dzeta
        {
            get { return myValue.Dzeta; }
            set
            {
                if (myValue.Dzeta != value)
                {
                    myValue.Dzeta = value;
                    ChangedOn();
                }
            }
        }

        /// <summary>Writes a pending edit back to the stored record.</summary>
        public void CanUpdate()
        {
            if (IsChanged)
            {
                WriteToSource();
            }
        }

        public override int GetID(PermanentKoefData from)
        {
            return from.Id;
        }

        public override void SetID(PermanentKoefData to, int id)
        {
            to.Id = id;
        }

        public override void Copy(PermanentKoefData from, PermanentKoefData to)
        {
            to.GammaGInf = from.GammaGInf;
            to.GammaGSup = from.GammaGSup;
            to.Dzeta = from.Dzeta;
        }

        public override void CopyFull(IDiWrapper from)
        {
            if (from is PermanentKoefWr wr)
            {
                Copy(wr.myValue, myValue);
                ChangedOn();
            }
        }
    }
}
