/*
 * Holds one current selection and raises SelectedModelChanged with the new value each time the
 * selection is set.
 */
using MelsaTra.Client.Core.Api.Abstraction;
using MelsaTra.Contracts.Models.Abstraction;

namespace MelsaTra.Client.Services.Api.Abstraction;

public class SelectedModel<TModel, TId> : ISelectedModel<TModel, TId>
    where TModel : IModel<TId>
{
    private TModel? _model;

    TModel? ISelectedModel<TModel, TId>.SelectedModel
    {
        get => _model;
        set
        {
            // Fires on every assignment, including null or the same model assigned again.
            _model = value;
            SelectedModelChanged?.Invoke(_model);
        }
    }

    public event Action<TModel?> SelectedModelChanged;
}
