/*
 * Saves bytes under a file name; FileService does it as a browser download.
 */
namespace MelsaTra.Client.Core.Services.Shared;

public interface IFileService
{
    Task SaveFile(string fileName, byte[] bytes);
}
