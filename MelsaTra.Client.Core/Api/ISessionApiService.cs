/*
 * Session API client: a paged list of SessionListModel rows, a session's dictionary as a string,
 * its timeline of actions, and RetryWorkflow, taking the session and a fromStart flag.
 */
using MelsaTra.Client.Core.Api.Abstraction;
using MelsaTra.Client.Core.Models;
using MelsaTra.Contracts.Models.Session;
using MelsaTra.Contracts.Services.Wrapper;
using MudBlazor;

namespace MelsaTra.Client.Core.Api;

public interface ISessionApiService : IApiService<SessionModel, Guid>
{
    Task<IResult<TableData<SessionListModel>>> GetList(ITableData state);

    Task<IResult<string>> GetDictionary(Guid id);

    Task<IResult<IEnumerable<TimelineActionModel>>> GetTimeline(Guid id);

    Task<IResult> RetryWorkflow(SessionModel SessionModel, bool fromStart);
}
