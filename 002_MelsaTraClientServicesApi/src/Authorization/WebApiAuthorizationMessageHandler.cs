/*
 * Attaches a bearer access token, requested for the configured scope, to outgoing HTTP requests
 * whose address lies under the configured web API base URL; the typed API clients in
 * ServiceCollectionExtensions send their requests through it.
 */
using MelsaTra.Client.Core.Options;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.Extensions.Options;

namespace MelsaTra.Client.Services.Api.Authorization;

public class WebApiAuthorizationMessageHandler : AuthorizationMessageHandler
{
    public WebApiAuthorizationMessageHandler(IAccessTokenProvider provider,
        IOptions<WebApiOptions> options, NavigationManager navigation) : base(
        provider, navigation)
    {
        ConfigureHandler
        (
            authorizedUrls: new[]
            {
                //Anything that points to our api
                options.Value.BaseUrl
            },
            scopes: new[] { options.Value.Scope }
        );
    }
}
