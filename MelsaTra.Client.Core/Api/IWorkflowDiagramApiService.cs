/*
 * Diagram calls kept apart from IApiService. It reads a workflow's diagram and routes, saves it as
 * events, lists routes for an action type, lists an integration's actions filtered by search text
 * and an optional group, and lists the fields under a parent id.
 */
using MelsaTra.Contracts.Enums;
using MelsaTra.Contracts.Models.Action;
using MelsaTra.Contracts.Models.Diagram;
using MelsaTra.Contracts.Models.Form;
using MelsaTra.Contracts.Models.Workflow.Events;
using MelsaTra.Contracts.Models.Workflow.Routes;
using MelsaTra.Contracts.Services.Wrapper;

namespace MelsaTra.Client.Core.Api;

public interface IWorkflowDiagramApiService
{
    Task<IResult<IWorkflowDetail>> GetWorkflowDetail(Guid workflowId);

    Task<IResult> SaveWorkflowDetail(Guid workflowId, IWorkflowEvents events);

    Task<IResult<IEnumerable<ActionRouteModel>>> GetRoutesByActionTypeId(Guid actionTypeId);

    Task<IResult<IEnumerable<IDisplayableActionModel>>> GetActionsByIntegrationId(Guid IntegrationId, string searchString, ActionGroup? actionGroup);

    Task<IResult<IEnumerable<FieldModel>>> GetFieldsByParentId(Guid parentId);
}
