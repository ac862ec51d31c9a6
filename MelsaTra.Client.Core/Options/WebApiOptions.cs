namespace MelsaTra.Client.Core.Options;

/// <summary>
/// Where the MelsaTra API lives and the scope its access tokens carry.
/// </summary>
public class WebApiOptions
{
    public string BaseUrl { get; set; } = string.Empty;

    public string Scope { get; set; } = string.Empty;
}
