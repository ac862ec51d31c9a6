// Stand-ins for what a browser host gives: the signed-in user's access token and the browser's
// address. The stub takes any bearer token.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;

namespace MelsaTra.Client.Services.Api.Example;

public class ExampleTokenProvider : IAccessTokenProvider
{
    public ValueTask<AccessTokenResult> RequestAccessToken() => RequestAccessToken(new AccessTokenRequestOptions());

    public ValueTask<AccessTokenResult> RequestAccessToken(AccessTokenRequestOptions options) =>
        ValueTask.FromResult(new AccessTokenResult(AccessTokenResultStatus.Success,
            new AccessToken { Value = "example", Expires = DateTimeOffset.Now.AddHours(1), GrantedScopes = [.. options.Scopes ?? []] },
            null, null));
}

public class ExampleNavigationManager : NavigationManager
{
    public ExampleNavigationManager() => Initialize("http://localhost/", "http://localhost/");

    protected override void NavigateToCore(string uri, NavigationOptions options) => Uri = ToAbsoluteUri(uri).ToString();
}
