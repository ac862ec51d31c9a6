/*
 * Tracks one selected model, which may be null, and announces changes through
 * SelectedModelChanged.
 */
using MelsaTra.Contracts.Models.Abstraction;

namespace MelsaTra.Client.Core.Api.Abstraction;

public interface ISelectedModel<TModel, TId>
    where TModel : IModel<TId>
{
    TModel? SelectedModel { get; set; }

    event Action<TModel?> SelectedModelChanged;
}
