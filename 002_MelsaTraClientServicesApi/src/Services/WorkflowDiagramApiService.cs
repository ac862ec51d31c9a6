/*
 * Talks to the diagram endpoints of the web API: loading and saving a workflow's diagram, and
 * looking up routes for an action type, available actions for an integration with optional search
 * and group filters, and fields for a parent id. Unlike the other API services it does not derive
 * from ApiService and holds no model-change events, so saving a diagram notifies no subscribers.
 * Each method builds a URL under ResourceUrl, calls the injected HttpClient and turns the outcome
 * into a Result. A missing access token redirects to login; other failures show a localized
 * snackbar error.
 */
using System.Diagnostics.CodeAnalysis;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using MelsaTra.Client.Core.Api;
using MelsaTra.Contracts.Enums;
using MelsaTra.Contracts.Models.Action;
using MelsaTra.Contracts.Models.Diagram;
using MelsaTra.Contracts.Models.Form;
using MelsaTra.Contracts.Models.Workflow;
using MelsaTra.Contracts.Models.Workflow.Events;
using MelsaTra.Contracts.Models.Workflow.Routes;
using MelsaTra.Contracts.Services.Wrapper;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.Extensions.Localization;
using MudBlazor;

namespace MelsaTra.Client.Services.Api.Services;

public class WorkflowDiagramApiService : IWorkflowDiagramApiService
{
    /// <summary>
    /// Every request path is built from this relative root, so it resolves against the HttpClient
    /// base address set at registration.
    /// </summary>
    private const string ResourceUrl = "api/v1/diagram";

    private readonly IStringLocalizer<WorkflowDiagramApiService> _localizer;

    private readonly HttpClient _httpClient;

    private readonly ISnackbar _snackbar;

    /// <summary>
    /// In messages ending in '{0}', the placeholder is replaced by the id passed alongside them;
    /// the constant text itself is the key handed to the localizer.
    /// </summary>
    public const string UnableToLoadDiagramErrorMessage = "Unable To Load Diagram: '{0}'";

    public const string SaveDiagramSuccessMessage = "Diagram Saved";

    public const string UnableToSaveDiagramErrorMessage = "Unable To Save Diagram: '{0}'";
    
    public const string UnableToLoadRoutesErrorMessage = "Unable To Load Routes For Action Type: '{0}'";

    public const string UnableToLoadFieldsErrorMessage = "Unable To Load Fields For Parent: '{0}'";
    
    public const string UnableToLoadActionsErrorMessage = "Unable To Load Actions";

    public WorkflowDiagramApiService([NotNull] IStringLocalizer<WorkflowDiagramApiService> localizer,
        [NotNull] ISnackbar snackbar, [NotNull] HttpClient httpClient)
    {
        // Each dependency is checked at construction, so a missing registration fails when the
        // service is created rather than on its first request.
        _localizer = localizer ?? throw new ArgumentNullException(nameof(localizer));
        _httpClient = httpClient ?? throw new ArgumentNullException(nameof(httpClient));
        _snackbar = snackbar ?? throw new ArgumentNullException(nameof(snackbar));
    }

    /// <summary>
    /// Gets the <see cref="WorkflowDetailModel"/> a workflows diagram
    /// </summary>
    /// <param name="workflowId">Workflow id to get diagram for</param>
    /// <returns>Result with the parsed JSON</returns>
    public async Task<IResult<IWorkflowDetail>> GetWorkflowDetail(Guid workflowId)
    {
        try
        {
            var url = $"{ResourceUrl}/{workflowId}";

            // Deserializes to the concrete WorkflowDetailModel and exposes it through
            // IWorkflowDetail.
            var result = await _httpClient.GetFromJsonAsync<WorkflowDetailModel>(url);

            return Result<IWorkflowDetail>.Success(result);
        }
        catch (AccessTokenNotAvailableException ex)
        {
            ex.Redirect();

            return Result<IWorkflowDetail>.Fail(ex.Message);
        }
        catch (Exception ex)
        {
            _snackbar.Add(_localizer.GetString(UnableToLoadDiagramErrorMessage, workflowId), Severity.Error);

            return Result<IWorkflowDetail>.Fail(ex.Message);
        }
    }

    /// <summary>
    /// Save a workflow diagram
    /// </summary>
    /// <param name="workflowId">Workflow id to be saved</param>
    /// <param name="events">The diagram events to post</param>
    public async Task<IResult> SaveWorkflowDetail(Guid workflowId, IWorkflowEvents events)
    {
        try
        {
            var url = $"{ResourceUrl}/{workflowId}";

            // TValue is inferred as IWorkflowEvents, so System.Text.Json writes the members
            // declared on that interface, not members that exist only on the runtime type.
            var response = await _httpClient.PostAsJsonAsync(url, events);

            response.EnsureSuccessStatusCode();

            // This message has no '{0}', so the workflow id argument does not appear in the
            // formatted text.
            _snackbar.Add(_localizer.GetString(SaveDiagramSuccessMessage, workflowId),
                Severity.Success);

            return Result.Success();
        }
        catch (AccessTokenNotAvailableException ex)
        {
            ex.Redirect();

            return Result.Fail(ex.Message);
        }
        catch (Exception ex)
        {
            _snackbar.Add(_localizer.GetString(UnableToSaveDiagramErrorMessage, workflowId),
                Severity.Error);

            return Result.Fail(ex.Message);
        }
    }

    /// <summary>
    /// Get the routes for a given type
    /// </summary>
    /// <param name="actionTypeId">The type to get the routes for</param>
    /// <returns>a Result of a list of <see cref="ActionRouteModel"/></returns>
    public async Task<IResult<IEnumerable<ActionRouteModel>>> GetRoutesByActionTypeId(Guid actionTypeId)
    {
        try
        {
            var url = $"{ResourceUrl}/routes/{actionTypeId}";

            var result = await _httpClient.GetFromJsonAsync<IEnumerable<ActionRouteModel>>(url);

            return Result<IEnumerable<ActionRouteModel>>.Success(result);
        }
        catch (AccessTokenNotAvailableException ex)
        {
            ex.Redirect();

            return Result<IEnumerable<ActionRouteModel>>.Fail(ex.Message);
        }
        catch (Exception ex)
        {
            _snackbar.Add(_localizer.GetString(UnableToLoadRoutesErrorMessage, actionTypeId), Severity.Error);

            return Result<IEnumerable<ActionRouteModel>>.Fail(ex.Message);
        }
    }

    /// <summary>
    /// Gets the possible Actions for an integration
    /// </summary>
    /// <param name="IntegrationId">Integration id to get actions for</param>
    /// <returns>a Result of a list of <see cref="DisplayableActionModel"/></returns>
    public async Task<IResult<IEnumerable<IDisplayableActionModel>>> GetActionsByIntegrationId(Guid IntegrationId, string searchString, ActionGroup? actionGroup)
    {
        try
        {
            var url = $"{ResourceUrl}/actions/{IntegrationId}";

            // The query is assembled by hand: the first filter present starts with '?' and a later
            // one with '&'. With searchString "mail x" and a group whose integer value is 2 this
            // gives "?searchstring=mail%20x&group=2"; with only the group it gives "?group=2";
            // with neither, the URL has no query.
            var query = "";
            
            // Null and empty search strings are both treated as no filter.
            if (!string.IsNullOrEmpty(searchString))
            {
                query += "?searchstring=" + Uri.EscapeDataString(searchString);   
            }
            
            if (actionGroup != null)
            {
                // The enum is sent as its underlying integer, not as its name.
                query += query == "" ? $"?group={(int)actionGroup}" : $"&group={(int)actionGroup}";  
            }
            
            // The items are deserialized as concrete DisplayableActionModel; IEnumerable
            // covariance lets the sequence be returned as IEnumerable<IDisplayableActionModel>
            // without copying.
            var result = await _httpClient.GetFromJsonAsync<IEnumerable<DisplayableActionModel>>(url + query);

            return Result<IEnumerable<IDisplayableActionModel>>.Success(result);
        }
        catch (AccessTokenNotAvailableException ex)
        {
            ex.Redirect();

            return Result<IEnumerable<IDisplayableActionModel>>.Fail(ex.Message);
        }
        catch (Exception ex)
        {
            // Unlike the other error messages in this class, this one carries no id.
            _snackbar.Add(_localizer.GetString(UnableToLoadActionsErrorMessage), Severity.Error);

            return Result<IEnumerable<IDisplayableActionModel>>.Fail(ex.Message);
        }
    }
    
    /// <summary>
    /// Gets the <see cref="FieldModel"/> for the given parent id
    /// </summary>
    /// <param name="parentId">The id of the parent to get fields for</param>
    /// <returns>list of fields</returns>
    public async Task<IResult<IEnumerable<FieldModel>>> GetFieldsByParentId(Guid parentId)
    {
        try
        {
            var url = $"{ResourceUrl}/fields/{parentId}";

            var result = await _httpClient.GetFromJsonAsync<IEnumerable<FieldModel>>(url);

            return Result<IEnumerable<FieldModel>>.Success(result);
        }
        catch (AccessTokenNotAvailableException ex)
        {
            ex.Redirect();

            return Result<IEnumerable<FieldModel>>.Fail(ex.Message);
        }
        catch (Exception ex)
        {
            // Puts the parent id into the message's '{0}' placeholder.
            _snackbar.Add(_localizer.GetString(UnableToLoadFieldsErrorMessage, parentId), Severity.Error);

            return Result<IEnumerable<FieldModel>>.Fail(ex.Message);
        }
    }
}
