/*
 * Starts each ModelsChanged handler in turn without awaiting it and discards the returned tasks,
 * so callers never wait for listeners.
 */
namespace MelsaTra.Client.Core.Api.Abstraction;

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
