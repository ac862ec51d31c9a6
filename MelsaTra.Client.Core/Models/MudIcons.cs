namespace MelsaTra.Client.Core.Models;

/// <summary>
/// A MudBlazor icon: its name and its SVG markup.
/// </summary>
public class MudIcons
{
    public string Name { get; set; } = string.Empty;

    public string Code { get; set; } = string.Empty;
}
