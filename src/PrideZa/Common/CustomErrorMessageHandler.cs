using System;
using System.Threading.Tasks;

namespace PrideZa.Common
{
	/// <summary>Runs a web request; the errors it raises reach the caller as they are.</summary>
	public static class CustomErrorMessageHandler
	{
		public static Task ConvertCustomExceptionAsync(Func<Task> action) => action();
	}
}
