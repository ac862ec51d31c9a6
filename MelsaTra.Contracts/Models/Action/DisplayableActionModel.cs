using MelsaTra.Contracts.Enums;

namespace MelsaTra.Contracts.Models.Action;

/// <summary>
/// Anything shown as an action tile: its name, CSS colour and SVG icon.
/// </summary>
public interface IDisplayableActionModel
{
    Guid Id { get; }

    string Name { get; }

    string Color { get; }

    string Icon { get; }
}

public class DisplayableActionModel : IDisplayableActionModel
{
    public Guid Id { get; set; }

    public string Name { get; set; } = string.Empty;

    public string Color { get; set; } = string.Empty;

    public string Icon { get; set; } = string.Empty;

    public ActionGroup Group { get; set; }
}
