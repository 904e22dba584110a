// Stands in for Perst's Persistent (the Perst object database is not served here): an object
// the database stores; Modify marks it as changed so that the next commit writes it again.
namespace Perst
{
    public class Persistent
    {
        /// <summary>True once Modify was called, until the object is stored again.</summary>
        public bool IsModified { get; protected set; }

        public virtual void Modify()
        {
            IsModified = true;
        }
    }
}
