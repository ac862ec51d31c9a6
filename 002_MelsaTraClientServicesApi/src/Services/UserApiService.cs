/*
 * Calls the user endpoints of the web API: a paged and filtered user list, inviting a user,
 * checking whether an external id is already taken, and reading a user's notification
 * subscriptions. Every call goes through the injected HttpClient and returns a Result instead of
 * throwing. A missing access token triggers a login redirect, and most other failures show a
 * localized snackbar error. A successful invite raises the model-changed event for subscribers of
 * IModelEvents<UserModel>.
 */
using MelsaTra.Client.Core.Api;
using MelsaTra.Client.Core.Api.Abstraction;
using MelsaTra.Client.Core.Models;
using MelsaTra.Client.Services.Api.Abstraction;
using MelsaTra.Contracts.Models.Users;
using MelsaTra.Contracts.Services.Wrapper;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.Extensions.Localization;
using MudBlazor;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http.Json;

namespace MelsaTra.Client.Services.Api.Services;

public class UserApiService : ApiService<UserModel, Guid>, IUserApiService
{
    /// <summary>
    /// The {0} placeholder is filled with the invited user's email address, not the name.
    /// </summary>
    public const string InvitedSuccessMessage = "User '{0}' has been invited";

    public const string InvitedErrorMessage = "Unable to invite user '{0}'";

    public override string Route => "api/v1/Users";

    public override string Name => "User";

    public override string GetModelName(UserModel model)
    {
        return model.Name;
    }

    public UserApiService([NotNull] IModelEvents<UserModel> modelChanged, [NotNull] HttpClient httpClient, [NotNull] IStringLocalizer<UserApiService> localizer,
        [NotNull] ISnackbar snackbar) : base(modelChanged, httpClient, localizer, snackbar)
    {
    }

    public async Task<IResult<TableData<UserModel>>> GetList(ITableData state)
    {
        try
        {
            // BuildQueryString comes from ApiService and turns the table state's dictionary into a
            // suffix that is appended directly to the route.
            var url = Route + BuildQueryString(state.ToDictionary());

            var result = await _httpClient.GetFromJsonAsync<TableData<UserModel>>(url);

            return Result<TableData<UserModel>>.Success(result);
        }
        catch (AccessTokenNotAvailableException ex)
        {
            // Redirect sends the browser into the login flow; a failure result is still returned
            // so the caller receives a value while navigation happens.
            ex.Redirect();

            return Result<TableData<UserModel>>.Fail(ex.Message);
        }
        catch (Exception ex)
        {
            _snackbar.Add(_localizer.GetString(LoadListErrorMessage), Severity.Error);

            return Result<TableData<UserModel>>.Fail(ex.Message);
        }
    }
    
    public async Task<IResult> Invite(InviteUserModel user)
    {
        try
        {
            var url = Route + "/invite";

            var response = await _httpClient.PostAsJsonAsync(url, user);

            // A non-success status throws here, so the success snackbar and change event fire only
            // after the server has accepted the invite.
            response.EnsureSuccessStatusCode();

            _snackbar.Add(_localizer.GetString(InvitedSuccessMessage, user.Email), Severity.Info);

            // Notifies other holders of the scoped IModelEvents<UserModel> that the user set has
            // changed.
            _changed.InvokeModelsChanged();

            return Result.Success();
        }
        catch (AccessTokenNotAvailableException ex)
        {
            ex.Redirect();

            return Result.Fail(ex.Message);
        }
        catch (Exception ex)
        {
            _snackbar.Add(_localizer.GetString(InvitedErrorMessage, user.Email), Severity.Error);

            return Result.Fail(ex.Message);
        }
    }

    public async Task<IResult<bool>> ExternalIdExists(string externalId)
    {
        try
        {
            // A null id is sent as an empty value. Escaping stops characters such as spaces or '&'
            // from breaking the query, e.g. "a b&c" becomes "a%20b%26c".
            var url = Route + "/validation/externalIdexists?id=" + Uri.EscapeDataString(externalId ?? "");

            var response = await _httpClient.GetAsync(url);

            response.EnsureSuccessStatusCode();

            // The body is expected to be a bare true or false. Boolean.Parse ignores case and
            // surrounding whitespace but throws FormatException on anything else, which lands in
            // the generic catch.
            return Result<bool>.Success(Boolean.Parse(await response.Content.ReadAsStringAsync()));
        }
        catch (AccessTokenNotAvailableException ex)
        {
            ex.Redirect();

            return Result<bool>.Fail(ex.Message);
        }
        catch (Exception ex)
        {
            // Unlike the other calls, this one shows no snackbar, so reporting the failure is left
            // to the caller.
            return Result<bool>.Fail(ex.Message);
        }
    }
    
    public async Task<IResult<IEnumerable<NotificationSubscriptionModel>>> GetSubscriptions(Guid userId)
    {
        try
        {
            var url = $"{Route}/{userId}/subscriptions";

            var result = await _httpClient.GetFromJsonAsync<IEnumerable<NotificationSubscriptionModel>>(url);

            return Result<IEnumerable<NotificationSubscriptionModel>>.Success(result);
        }
        catch (AccessTokenNotAvailableException ex)
        {
            ex.Redirect();

            return Result<IEnumerable<NotificationSubscriptionModel>>.Fail(ex.Message);
        }
        catch (Exception ex)
        {
            _snackbar.Add(_localizer.GetString(LoadListErrorMessage), Severity.Error);

            return Result<IEnumerable<NotificationSubscriptionModel>>.Fail(ex.Message);
        }
    }
}
