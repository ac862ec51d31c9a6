/*
 * Provides a generic client for a REST resource at Route, covering create, update, delete, fetch
 * by id and list fetch over HttpClient. Each call catches its own failures and returns a success
 * or failure result instead of throwing. The token-unavailable case starts the authentication
 * redirect, while any other error shows a localized error snackbar. Successful writes show a
 * localized success snackbar and then raise the shared models-changed event. Reads never raise
 * that event. Subclasses supply Route and Name, from which all the message templates are built.
 */
using MelsaTra.Client.Core.Api.Abstraction;
using MelsaTra.Contracts.Models.Abstraction;
using MelsaTra.Contracts.Services.Wrapper;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.Extensions.Localization;
using MudBlazor;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http.Json;
using System.Text.Json;

namespace MelsaTra.Client.Services.Api.Abstraction;

public abstract class ApiService<TModel, TId> : IApiService<TModel, TId>
    where TModel : class, IModel<TId>
{
    /// <summary>
    /// Raised after each successful create, update or delete so other parts of the app learn that
    /// the data changed.
    /// </summary>
    protected readonly IModelEvents<TModel> _changed;

    protected readonly IStringLocalizer _localizer;

    protected readonly HttpClient _httpClient;

    protected readonly ISnackbar _snackbar;

    public abstract string Route { get; }

    public abstract string Name { get; }

    public ApiService(
        [NotNull] IModelEvents<TModel> changed,
        [NotNull] HttpClient httpClient,
        [NotNull] IStringLocalizer localizer,
        [NotNull] ISnackbar snackbar)
    {
        _changed = changed
            ?? throw new ArgumentNullException(nameof(changed));
        _localizer = localizer
            ?? throw new ArgumentNullException(nameof(localizer));
        _httpClient = httpClient
            ?? throw new ArgumentNullException(nameof(httpClient));
        _snackbar = snackbar
            ?? throw new ArgumentNullException(nameof(snackbar));
    }

    /// <summary>
    /// Message templates are built from Name on each read. The '{0}' slot is filled with
    /// GetModelName or the id when the template is passed to the localizer. For Name "Item",
    /// UpdateErrorMessage is "Unable To Update Item: '{0}'".
    /// </summary>
    public string LoadListErrorMessage => "Unable To Load " + Plural;

    public string LoadErrorMessage => "Unable To Load " + Name + ": '{0}'";

    public string DeleteErrorMessage => "Unable To Delete " + Name + ": '{0}'";

    public string CreateErrorMessage => "Unable To Create " + Name + ": '{0}'";

    public string UpdateErrorMessage => "Unable To Update " + Name + ": '{0}'";

    public string DeleteSuccessMessage => Name + " Deleted: '{0}'";

    public string CreateSuccessMessage => Name + " Created: '{0}'";

    public string UpdateSuccessMessage => Name + " Updated: '{0}'";

    /// <summary>
    /// Appends "s" to Name, so "Item" becomes "Items". Override this where that rule does not fit.
    /// </summary>
    public virtual string Plural => Name + "s";

    /// <summary>
    /// The default display text is the Id's string form, which fills the message templates.
    /// Override this to show a different value.
    /// </summary>
    public virtual string GetModelName(TModel model)
    {
        return model.Id!.ToString()!;
    }

    public async Task<IResult<TId>> Create(TModel model)
    {
        try
        {
            // Posts the model as JSON to the collection route itself, not to an item route.
            var response = await _httpClient.PostAsJsonAsync(Route, model);
            // A non-success status throws here and sends control to the generic catch, so neither
            // the success message nor the change event occurs.
            response.EnsureSuccessStatusCode();
            // Reads the response body as an object carrying the new Id. Case-insensitive matching
            // lets a lowercase "id" property bind.
            var wrapper = JsonSerializer.Deserialize<IdModel<TId>>(
                await response.Content.ReadAsStringAsync(),
                new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = true
                })!;
            // The template doubles as the localizer key and is formatted with the model's display
            // name.
            _snackbar.Add(
                _localizer.GetString(
                    CreateSuccessMessage, GetModelName(model)),
                Severity.Success);
            // Raised only on success, after the snackbar is shown.
            _changed.InvokeModelsChanged();
            return Result<TId>.Success(wrapper.Id!);
        }
        catch (AccessTokenNotAvailableException exception)
        {
            // Starts the token-acquisition redirect. No snackbar is shown in this case.
            exception.Redirect();
            return Result<TId>.Fail(exception.Message);
        }
        catch (Exception exception)
        {
            _snackbar.Add(
                _localizer.GetString(
                    CreateErrorMessage, GetModelName(model)),
                Severity.Error);
            return Result<TId>.Fail(exception.Message);
        }
    }

    public async Task<IResult> Update(TModel model)
    {
        try
        {
            // The item endpoint is Route, a slash and the Id, so Route "api/items" with Id 5 gives
            // "api/items/5".
            string endPoint = Route + "/" + model.Id!.ToString()!;
            var response = await _httpClient.PutAsJsonAsync(endPoint, model);
            response.EnsureSuccessStatusCode();
            // Updates and deletes report success with Info severity, unlike Create, which uses
            // Success.
            _snackbar.Add(
                _localizer.GetString(
                    UpdateSuccessMessage, GetModelName(model)),
                Severity.Info);
            _changed.InvokeModelsChanged();
            return Result.Success();
        }
        catch (AccessTokenNotAvailableException exception)
        {
            exception.Redirect();
            return Result.Fail(exception.Message);
        }
        catch (Exception exception)
        {
            _snackbar.Add(
                _localizer.GetString(
                    UpdateErrorMessage, GetModelName(model)),
                Severity.Error);
            return Result.Fail(exception.Message);
        }
    }

    public async Task<IResult> Delete(TModel model)
    {
        try
        {
            string endPoint = Route + "/" + model.Id!.ToString()!;
            var response = await _httpClient.DeleteAsync(endPoint);
            response.EnsureSuccessStatusCode();
            _snackbar.Add(
                _localizer.GetString(
                    DeleteSuccessMessage, GetModelName(model)),
                Severity.Info);
            _changed.InvokeModelsChanged();
            return Result.Success();
        }
        catch (AccessTokenNotAvailableException exception)
        {
            exception.Redirect();
            return Result.Fail(exception.Message);
        }
        catch (Exception exception)
        {
            _snackbar.Add(
                _localizer.GetString(
                    DeleteErrorMessage, GetModelName(model)),
                Severity.Error);
            return Result.Fail(exception.Message);
        }
    }

    public async Task<IResult<TModel>> GetById(TId id)
    {
        try
        {
            string endPoint = Route + "/" + id!.ToString()!;
            // A non-success status makes GetFromJsonAsync throw, which lands in the generic catch.
            return Result<TModel>.Success(
                await _httpClient.GetFromJsonAsync<TModel>(endPoint)!);
        }
        catch (AccessTokenNotAvailableException exception)
        {
            exception.Redirect();
            return Result<TModel>.Fail(exception.Message);
        }
        catch (Exception exception)
        {
            // The error message is formatted with the raw id, since no model is available here.
            _snackbar.Add(
                _localizer.GetString(
                    LoadErrorMessage, id),
                Severity.Error);
            return Result<TModel>.Fail(exception.Message);
        }
    }

    public async Task<IResult<IEnumerable<TModel>>> GetList(
        IDictionary<string, string>? queryParams)
    {
        try
        {
            // Appends the query string to Route, so {"q":"a b","page":"2"} gives Route +
            // "?q=a%20b&page=2".
            var result = await _httpClient.GetFromJsonAsync<IEnumerable<TModel>>(
                Route + BuildQueryString(queryParams)
            )!;
            return Result<IEnumerable<TModel>>.Success(result!);
        }
        catch (AccessTokenNotAvailableException exception)
        {
            exception.Redirect();
            return Result<IEnumerable<TModel>>.Fail(exception.Message);
        }
        catch (Exception exception)
        {
            // The list error template has no placeholder, so no arguments are passed to format it.
            _snackbar.Add(
                _localizer.GetString(LoadListErrorMessage),
                Severity.Error);
            return Result<IEnumerable<TModel>>.Fail(exception.Message);
        }
    }

    /// <summary>
    /// Keys are appended as given and values URL-encoded (a null value as empty), in the
    /// dictionary's own order.
    /// </summary>
    protected string BuildQueryString(
        IDictionary<string, string>? queryParams = null)
    {
        // A null dictionary and an empty one both yield an empty string, which leaves the bare
        // Route.
        if (queryParams == null)
        {
            return string.Empty;
        }
        bool first = true;
        string result = string.Empty;
        foreach (var pair in queryParams)
        {
            // The first pair gets "?" and each later pair gets "&".
            result += first ? "?" : "&";
            result += pair.Key + "=" + Uri.EscapeDataString(pair.Value ?? "");
            first = false;
        }
        return result;
    }
}
