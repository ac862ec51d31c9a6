/*
 * Base view model: observable through ObservableObject, with empty life-cycle hooks to override,
 * and Dispose routed to Dispose(bool) so subclasses can release what they hold.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace MelsaTra.Client.Core.MVVM.Abstraction;

public abstract class ViewModelBase : ObservableObject, IViewModel, IDisposable
{
    public virtual void OnInitialized()
    {
    }

    public virtual Task OnInitializedAsync() => Task.CompletedTask;

    public virtual void OnAfterRender(bool firstRender)
    {
    }

    protected virtual void Dispose(bool disposing)
    {
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
