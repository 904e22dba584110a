using System.Collections.Generic;
using System.Reflection;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.ApplicationParts;
using Microsoft.AspNetCore.Mvc.Controllers;
using Microsoft.Extensions.DependencyInjection;
using PrideZa.Diagnostics;
using PrideZa.RcsRestApi.Controllers;
using PrideZa.RcsRestApi.Services;

namespace PrideZa.RcsRestApi
{
    // The start of the RCS REST API service, missing from the parts: serves the controllers on
    // http://127.0.0.1:PORT, the port given as the first argument.
    public class Program
    {
        public static void Main(string[] args)
        {
            new WebHostBuilder()
                .UseKestrel()
                .UseUrls("http://127.0.0.1:" + args[0])
                .ConfigureServices(services => services
                    .AddSingleton(IdeaDiagnostics.GetLogger("rcsrestapi"))
                    .AddSingleton<IRcsProjectCache, RcsProjectCache>()
                    .AddMvcCore()
                    // listing all of Suite's types throws under Mono (WPF), so MVC gets the controllers by name
                    .ConfigureApplicationPartManager(m => m.FeatureProviders.Add(new ControllerList())))
                .Configure(app => app.UseMvc())
                .Build()
                .Run();
        }

        class ControllerList : IApplicationFeatureProvider<ControllerFeature>
        {
            public void PopulateFeature(IEnumerable<ApplicationPart> parts, ControllerFeature feature)
                => feature.Controllers.Add(typeof(ClientController).GetTypeInfo());
        }
    }
}
