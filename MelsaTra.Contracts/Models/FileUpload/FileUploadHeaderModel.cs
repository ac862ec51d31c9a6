/*
 * One named header of an uploaded file; FileUploadSelectModel lists these.
 */
namespace MelsaTra.Contracts.Models.FileUpload;

public class FileUploadHeaderModel
{
    public string Name { get; set; } = string.Empty;
}
