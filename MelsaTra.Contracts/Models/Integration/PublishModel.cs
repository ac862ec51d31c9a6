using MelsaTra.Contracts.Models.Abstraction;

namespace MelsaTra.Contracts.Models.Integration;

/// <summary>
/// A named copy of an integration as it was when published.
/// </summary>
public class PublishModel : IModel<Guid>
{
    public Guid Id { get; set; }

    public Guid IntegrationId { get; set; }

    public string Name { get; set; } = string.Empty;

    public bool IsCurrent { get; set; }
}
