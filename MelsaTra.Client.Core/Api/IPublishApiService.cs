/*
 * Publish API client: it exports, imports, sets as current and lists the fields of a publish by
 * id. It also adds a Create overload taking CreatePublishModel that, unlike the inherited one,
 * returns no id.
 */
using MelsaTra.Client.Core.Api.Abstraction;
using MelsaTra.Contracts.Models.Form;
using MelsaTra.Contracts.Models.Integration;
using MelsaTra.Contracts.Services.Wrapper;

namespace MelsaTra.Client.Core.Api;

public interface IPublishApiService : IApiService<PublishModel, Guid>
{
    Task<IResult<IntegrationExportModel>> GetExport(Guid publishId);

    Task<IResult> Import(Guid publishId);

    Task<IResult> SetCurrent(Guid publishId);

    Task<IResult> Create(CreatePublishModel model);

    Task<IResult<IEnumerable<FieldModel>>> GetFieldList(Guid publishId);
}
