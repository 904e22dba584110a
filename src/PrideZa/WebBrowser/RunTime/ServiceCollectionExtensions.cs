/*
 * Registers the Cef runtime manager as a singleton and exposes that same instance as an app
 * shutdown participant.
 */
using PrideZa.WebBrowser.RunTime;
using Microsoft.Extensions.DependencyInjection;
using PrideZa.ApplicationBase.AppShutdown;

namespace PrideZa.WebBrowser.RunTime;

public static class ServiceCollectionExtensions
{
	public static IServiceCollection AddWebBrowserServices(this IServiceCollection serviceCollection)
	{
		serviceCollection.AddSingleton<CefRuntimeManager>();
		// Forwarding to the concrete registration keeps a single shared instance instead of
		// constructing a second one.
		serviceCollection.AddSingleton<IAppShutdownParticipant>(sp => sp.GetRequiredService<CefRuntimeManager>());

		return serviceCollection;
	}
}
