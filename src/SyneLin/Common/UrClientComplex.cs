namespace SyneLin.Common
{
    /// <summary>Undo/redo client that wraps data of type T as a whole.</summary>
    public class UrClientComplex<T>
    {
        private readonly UrClientType clientType;

        public UrClientComplex(UrClientType clientType)
        {
            this.clientType = clientType;
        }
    }
}
