using Microsoft.JSInterop;

namespace MelsaTra.Client.Core.Services.Shared;

/// <summary>
/// Hands the bytes to the page's saveFile function, which makes the browser download them.
/// </summary>
public class FileService(IJSRuntime jsRuntime) : IFileService
{
    public async Task SaveFile(string fileName, byte[] bytes) => await jsRuntime.InvokeVoidAsync("saveFile", fileName, bytes);
}
