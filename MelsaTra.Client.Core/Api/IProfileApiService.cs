/*
 * Profile calls kept apart from IApiService: Get takes no id, plus Update and SetActive by token
 * id.
 */
using MelsaTra.Contracts.Models.Users;
using MelsaTra.Contracts.Services.Wrapper;

namespace MelsaTra.Client.Core.Api;

public interface IProfileApiService
{
    Task<IResult<UserModel>> Get();

    Task<IResult> SetActive(Guid tokenId);

    Task<IResult> Update(UserModel model);
}
