/*
 * Body for an icon upload, carrying the file as raw bytes, empty by default.
 */
namespace MelsaTra.Contracts.Models.Integration;

public class UploadIconModel
{
    public byte[] FileData { get; set; } = [];
}
