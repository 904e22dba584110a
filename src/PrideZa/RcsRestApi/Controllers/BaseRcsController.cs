using Microsoft.AspNetCore.Mvc;
using PrideZa.Diagnostics;
using PrideZa.RcsRestApi.Services;

namespace PrideZa.RcsRestApi.Controllers
{
	/// <summary>
	/// Base of the API controllers: the logger and the cache of open projects they share.
	/// </summary>
	public abstract class BaseRcsController : ControllerBase
	{
		protected BaseRcsController(IIdeaLogger logger, IRcsProjectCache cache)
		{
			Logger = logger;
			Cache = cache;
		}

		protected IIdeaLogger Logger { get; }

		protected IRcsProjectCache Cache { get; }
	}
}
