namespace PrideZa.DataModel.Connection.Fasteners
{
	/// <summary>  
	/// Represents an assembly of bolts, typically comprising only standard bolts.  
	/// Standard bolts do not include shear studs or other halfproducts that extend outside the plates.  
	/// </summary>  
	public record BoltAssembly : Entity
	{
		/// <summary>
		/// Backing field for OriginalId; the property reads and writes it directly, with no
		/// validation or conversion.
		/// </summary>
		int m_originalId;

		/// <summary>
		/// OriginalId
		/// </summary>
		public int OriginalId { get => m_originalId; init => m_originalId = value; }
	}
}
