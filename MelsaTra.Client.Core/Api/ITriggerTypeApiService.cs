/*
 * Trigger type API client that adds nothing to IApiService's CRUD calls.
 */
using MelsaTra.Client.Core.Api.Abstraction;
using MelsaTra.Contracts.Models.Trigger;

namespace MelsaTra.Client.Core.Api;

public interface ITriggerTypeApiService : IApiService<TriggerTypeModel, Guid>
{
}
