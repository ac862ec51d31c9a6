namespace MelsaTra.Contracts.Models.Abstraction;

/// <summary>
/// A body that carries only an id, such as {"id": "..."}.
/// </summary>
public class IdModel<TId> : IModel<TId>
{
    public IdModel()
    {
    }

    public IdModel(TId id)
    {
        Id = id;
    }

    public TId Id { get; set; } = default!;
}
