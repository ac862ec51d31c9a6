namespace MelsaTra.Contracts.Models.Abstraction;

/// <summary>
/// A record the API addresses by its id.
/// </summary>
public interface IModel<TId>
{
    TId Id { get; }
}
