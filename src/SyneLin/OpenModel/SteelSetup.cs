using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel
{
    /// <summary>Steel setup of a connection for one design code: a model item that reports its changes.</summary>
    [DataContract]
    [Serializable]
    public abstract class SteelSetup : CI.DataModel.IModelItem, INotifyPropertyChanged
    {
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        [DataMember]
        public Guid ContainerID { get; set; }

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        /// <summary>True once the setup was marked changed.</summary>
        public bool IsModified { get; private set; }

        public void Modify()
        {
            IsModified = true;
        }

        public void NotifyAllChanges()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
        }
    }
}
