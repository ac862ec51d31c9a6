namespace MelsaTra.Client.Services.Options;

/// <summary>
/// IconsUrl + "/" + an integration's id is that integration's icon.
/// </summary>
public class BlobStorageOptions
{
    public string IconsUrl { get; set; } = string.Empty;
}
