/*
 * Declares the CRUD calls that the per-model API client interfaces extend, for models keyed by
 * TId, with every result wrapped in IResult.
 */
using MelsaTra.Contracts.Models.Abstraction;
using MelsaTra.Contracts.Services.Wrapper;

namespace MelsaTra.Client.Core.Api.Abstraction;

public interface IApiService<TModel, TId>
    where TModel : class, IModel<TId>
{
    string Route { get; }

    string Name { get; }

    Task<IResult<TId>> Create(TModel model);

    Task<IResult> Update(TModel model);

    Task<IResult> Delete(TModel model);

    Task<IResult<TModel>> GetById(TId id);

    /// <summary>
    /// A null queryParams means no filter keys.
    /// </summary>
    Task<IResult<IEnumerable<TModel>>> GetList(IDictionary<string, string>? queryParams);
}
