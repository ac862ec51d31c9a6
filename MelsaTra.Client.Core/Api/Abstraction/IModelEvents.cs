namespace MelsaTra.Client.Core.Api.Abstraction;

/// <summary>
/// Tells every listener that records of type T changed.
/// </summary>
public interface IModelEvents<T>
{
    event Func<Task>? ModelsChanged;

    void InvokeModelsChanged();
}
