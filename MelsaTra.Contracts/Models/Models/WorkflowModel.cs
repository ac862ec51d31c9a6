/*
 * Workflow record with the integration id it belongs to and display text for color and icon; it
 * implements IDisplayableActionModel and IModel<Guid>, so code written against either interface
 * can take it.
 */
using MelsaTra.Contracts.Models.Abstraction;
using MelsaTra.Contracts.Models.Action;

namespace MelsaTra.Contracts.Models.Models;

/// <summary>
/// A workflow of an integration.
/// </summary>
public class WorkflowModel : IDisplayableActionModel, IModel<Guid>
{
    public Guid Id { get; set; }

    public Guid IntegrationId { get; set; }

    public string Name { get; set; } = string.Empty;

    public string Color { get; set; } = string.Empty;

    public string Icon { get; set; } = string.Empty;
}
