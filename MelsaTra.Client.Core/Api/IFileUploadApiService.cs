/*
 * API client for uploaded files keyed by long ids: it gets a file's header fields and queues data
 * given as a JSON string.
 */
using MelsaTra.Client.Core.Api.Abstraction;
using MelsaTra.Contracts.Models.FileUpload;
using MelsaTra.Contracts.Services.Wrapper;

namespace MelsaTra.Client.Core.Api;

public interface IFileUploadApiService : IApiService<FileUploadSelectModel, long>
{
    Task<IResult<IEnumerable<FileUploadHeaderModel>>> GetFields(long id);

    Task<IResult> Queue(long id, string jsonData);
}
