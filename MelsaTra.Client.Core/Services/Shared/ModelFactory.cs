using Microsoft.Extensions.DependencyInjection;

namespace MelsaTra.Client.Core.Services.Shared;

/// <summary>
/// Builds the implementation with its dependencies taken from the container.
/// </summary>
public class ModelFactory(IServiceProvider serviceProvider) : IModelFactory
{
    public TInterface Create<TInterface, TImplementation>()
        where TImplementation : TInterface
        => ActivatorUtilities.CreateInstance<TImplementation>(serviceProvider);
}
