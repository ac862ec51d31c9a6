/*
 * Settable form of IDisplayableActionModel that adds the action's ActionGroup; its strings default
 * to empty, not null.
 */
using MelsaTra.Contracts.Enums;

namespace MelsaTra.Contracts.Models.Action;

public class DisplayableActionModel : IDisplayableActionModel
{
    public Guid Id { get; set; }

    public string Name { get; set; } = string.Empty;

    public string Color { get; set; } = string.Empty;

    public string Icon { get; set; } = string.Empty;

    public ActionGroup Group { get; set; }
}
