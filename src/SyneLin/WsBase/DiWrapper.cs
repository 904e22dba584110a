using System.Globalization;
using SyneLin.Common;
using Unity;

namespace SyneLin.WsBase
{
    /// <summary>
    /// Editable copy (myValue) of one stored data-input record of type <typeparamref name="T"/>.
    /// Setters of subclasses write into myValue and call ChangedOn; WriteToSource copies the edited
    /// values back into the stored record. Subclasses say how ids are read/written and fields copied.
    /// </summary>
    public abstract class DiWrapper<T> : IDiWrapper where T : class, new()
    {
        protected readonly IUnityContainer myUnity;
        protected T myValue = new T();
        private T mySource;

        protected DiWrapper(IUnityContainer unity)
        {
            myUnity = unity;
        }

        public int Id => GetID(myValue);

        /// <summary>True after an edit that is not written to the source yet.</summary>
        public bool IsChanged { get; private set; }

        /// <summary>Takes <paramref name="source"/> as the stored record and loads a copy of it for editing.</summary>
        public void SetSource(T source)
        {
            mySource = source;
            SetID(myValue, GetID(source));
            Copy(source, myValue);
            IsChanged = false;
        }

        protected void ChangedOn()
        {
            IsChanged = true;
        }

        public void WriteToSource()
        {
            if (mySource == null)
            {
                return;
            }

            SetID(mySource, GetID(myValue));
            Copy(myValue, mySource);
            IsChanged = false;
        }

        /// <summary>Stored value shown in the unit of kind <paramref name="unitIndex"/> (TypeUnit); kinds the provider lacks show as stored.</summary>
        protected double getUnit(double value, int unitIndex)
        {
            IUnitData unit = FindUnit(unitIndex);
            return unit == null ? value : System.Convert.ToDouble(unit.Converter.Convert(value, typeof(double), null, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        }

        /// <summary>Shown value in the unit of kind <paramref name="unitIndex"/> turned back into the stored unit.</summary>
        protected double setUnit(double value, int unitIndex)
        {
            IUnitData unit = FindUnit(unitIndex);
            return unit == null ? value : System.Convert.ToDouble(unit.Converter.ConvertBack(value, typeof(double), null, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        }

        private IUnitData FindUnit(int unitIndex)
        {
            IUnitsProvider provider = myUnity != null && myUnity.IsRegistered<IUnitsProvider>() ? myUnity.Resolve<IUnitsProvider>() : null;
            return provider?.Units != null && provider.Units.TryGetValue((TypeUnit)unitIndex, out IUnitData unit) ? unit : null;
        }

        public abstract int GetID(T from);

        public abstract void SetID(T to, int id);

        public abstract void Copy(T from, T to);

        public abstract void CopyFull(IDiWrapper from);

        public virtual void AfterAdd()
        {
        }

        public virtual void BeforeDelete()
        {
        }
    }
}
