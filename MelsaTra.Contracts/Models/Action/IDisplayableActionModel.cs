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
