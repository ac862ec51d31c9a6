/*
 * Creates a TImplementation typed as TInterface, with constructor arguments resolved by
 * ModelFactory.
 */
namespace MelsaTra.Client.Core.Services.Shared;

public interface IModelFactory
{
    TInterface Create<TInterface, TImplementation>()
        where TImplementation : TInterface;
}
