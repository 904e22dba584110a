using System;

namespace PrideZa.Mvvm.Messenger
{
	/// <summary>
	/// An interface to a delegate.
	/// </summary>
	public interface IDelegateReference
	{
		/// <summary>
		/// Gets the delegate that the <see cref="IDelegateReference"/> targets, if the object is still alive.
		/// </summary>
		Delegate Target { get; }
	}
}
