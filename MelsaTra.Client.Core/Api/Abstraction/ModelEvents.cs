namespace MelsaTra.Client.Core.Api.Abstraction;

/// <summary>
/// Tells every listener that records of type T changed.
/// </summary>
public interface IModelEvents<T>
{
    event Func<Task>? ModelsChanged;

    void InvokeModelsChanged();
}

public class ModelEvents<T> : IModelEvents<T>
{
    public event Func<Task>? ModelsChanged;

    public void InvokeModelsChanged()
    {
        foreach (var handler in ModelsChanged?.GetInvocationList() ?? [])
        {
            _ = ((Func<Task>)handler)();
        }
    }
}
