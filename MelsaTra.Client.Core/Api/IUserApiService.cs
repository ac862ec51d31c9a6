/*
 * User API client: a table-paged list, inviting a user, asking whether an external id already
 * exists, and listing a user's notification subscriptions.
 */
using MelsaTra.Client.Core.Api.Abstraction;
using MelsaTra.Client.Core.Models;
using MelsaTra.Contracts.Models.Users;
using MelsaTra.Contracts.Services.Wrapper;
using MudBlazor;

namespace MelsaTra.Client.Core.Api;

public interface IUserApiService : IApiService<UserModel, Guid>
{
    Task<IResult<TableData<UserModel>>> GetList(ITableData state);

    Task<IResult> Invite(InviteUserModel user);

    Task<IResult<bool>> ExternalIdExists(string externalId);

    Task<IResult<IEnumerable<NotificationSubscriptionModel>>> GetSubscriptions(Guid userId);
}
