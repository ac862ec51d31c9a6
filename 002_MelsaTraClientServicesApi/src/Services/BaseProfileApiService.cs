using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Net.Http.Json;
using MelsaTra.Contracts.Models.Users;
using MelsaTra.Contracts.Services.Wrapper;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;

namespace MelsaTra.Client.Services.Api.Services;

/// <summary>
/// Concrete implementation of the Base Profile API service.
/// </summary>
public class BaseProfileApiService
{
    protected readonly HttpClient _httpClient;

    protected string Route => "api/v1/profile";

    /// <summary>
    /// Initializes a new instance of the <see cref="BaseProfileApiService"/> class.
    /// </summary>
    /// <param name="httpClient">The ASP.NET Core HttpClient for making API requests.</param>
    public BaseProfileApiService([NotNull] HttpClient httpClient)
    {
        // Fails fast at construction so a missing client never surfaces later as a null
        // dereference inside a request.
        _httpClient = httpClient ?? throw new ArgumentNullException(nameof(httpClient));
    }


    public async Task<IResult<UserModel>> Get()
    {
        try
        {
            return Result<UserModel>.Success(await _httpClient.GetFromJsonAsync<UserModel>(Route));
        }
        catch (AccessTokenNotAvailableException exception)
        {
            // Redirect sends the browser to sign in; the Fail result is still returned so the
            // caller's code path completes normally.
            exception.Redirect();
            return Result<UserModel>.Fail(exception.Message);
        }
        catch (HttpRequestException exception)
        {
            // A 404 means no profile exists yet, so it is reported as success with a null model
            // rather than as an error.
            if (exception.StatusCode == HttpStatusCode.NotFound) return Result<UserModel>.Success(default);
            return Result<UserModel>.Fail(exception.Message);
        }
        catch (Exception exception)
        {
            return Result<UserModel>.Fail(exception.Message);
        }
    }
}
