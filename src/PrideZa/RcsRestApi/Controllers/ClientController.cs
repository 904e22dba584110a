/*
 * Serves a version 1.0 GET endpoint that returns the executing assembly's version, passed through
 * TextTools.FormatData, as a 200 response.
 */
using Microsoft.AspNetCore.Mvc;
using System.Reflection;
using PrideZa.Diagnostics;
using PrideZa.RcsRestApi.Services;

namespace PrideZa.RcsRestApi.Controllers;

[ApiController]
public class ClientController(IIdeaLogger logger, IRcsProjectCache cache) : BaseRcsController(logger, cache) {

    [Microsoft.AspNetCore.Mvc.MapToApiVersionAttribute("1.0")]
    [Microsoft.AspNetCore.Mvc.HttpGet("clients/idea-service-version", Name = "GetVersion")]
    public ActionResult<string> GetApiAssemblyVersion() {
        System.Version version = Assembly.GetExecutingAssembly()?.GetName()?.Version;
        if (version != null)
        {
            return Ok(TextTools.FormatData(version));
        }

        // When no version can be read, this throws an ApplicationException instead of returning an
        // error result.
        throw new System.ApplicationException("Unable to retrieve the assembly version");
    }

}
