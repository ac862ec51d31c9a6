/*
 * Workflow API client: a workflow's triggers, and Duplicate, which takes a workflow id and an
 * integration id and returns a Guid.
 */
using MelsaTra.Client.Core.Api.Abstraction;
using MelsaTra.Contracts.Models.Models;
using MelsaTra.Contracts.Models.Trigger;
using MelsaTra.Contracts.Services.Wrapper;

namespace MelsaTra.Client.Core.Api;

public interface IWorkflowApiService : IApiService<WorkflowModel, Guid>
{
    Task<IResult<IEnumerable<TriggerModel>>> GetTriggers(Guid workflowId);

    Task<IResult<Guid>> Duplicate(Guid id, Guid integrationid);
}
