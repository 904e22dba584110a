namespace System.Runtime.CompilerServices
{
	/// <summary>
	/// Indicates that the compiler can emit a nullable attribute.
	/// This class should not be used by developers in source code.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Interface | AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
	internal sealed class NullableContextAttribute : Attribute
	{
		/// <summary>
		/// One nullability flag that applies to the whole annotated scope.
		/// </summary>
		public readonly byte Flag;

		/// <summary>
		/// Indicates that the compiler can emit a nullable attribute.
		/// This constructor should not be used by developers in source code.
		/// </summary>
		public NullableContextAttribute(byte flag) => Flag = flag;
	}

	/// <summary>
	/// Indicates that the compiler can emit a nullable attribute.
	/// This class should not be used by developers in source code.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.GenericParameter, AllowMultiple = false, Inherited = false)]
	internal sealed class NullableAttribute : Attribute
	{
		/// <summary>
		/// Nullability flags, one per part of a constructed type, starting with the type itself.
		/// </summary>
		public readonly byte[] NullableFlags;

		/// <summary>
		/// Indicates that the compiler can emit a nullable attribute.
		/// This constructor should not be used by developers in source code.
		/// </summary>
		public NullableAttribute(byte self) => NullableFlags = new byte[] { self };

		/// <summary>
		/// Indicates that the compiler can emit a nullable attribute.
		/// This constructor should not be used by developers in source code.
		/// </summary>
		public NullableAttribute(byte[] self) => NullableFlags = self;
	}
}
