/*
 * List-row form of an integration: Guid id, name, and a status held as an IntegrationStatus value.
 */
using MelsaTra.Contracts.Enums;
using MelsaTra.Contracts.Models.Abstraction;

namespace MelsaTra.Contracts.Models.Integration;

public class IntegrationListModel : IModel<Guid>
{
    public Guid Id { get; set; }

    public string Name { get; set; } = string.Empty;

    public IntegrationStatus Status { get; set; }
}
