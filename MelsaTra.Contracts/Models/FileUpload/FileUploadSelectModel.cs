using MelsaTra.Contracts.Models.Abstraction;

namespace MelsaTra.Contracts.Models.FileUpload;

/// <summary>
/// An uploaded file whose rows can be queued for import; its headers are its fields.
/// </summary>
public class FileUploadSelectModel : IModel<long>
{
    public long Id { get; set; }

    public string Name { get; set; } = string.Empty;

    public List<FileUploadHeaderModel> Headers { get; set; } = new();
}
