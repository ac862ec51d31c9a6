using MelsaTra.Contracts.Models.Form;

namespace MelsaTra.Contracts.Models.Integration;

public class IntegrationModel : IntegrationListModel
{
    public string Description { get; set; } = string.Empty;

    public string Color { get; set; } = string.Empty;

    public List<FieldModel> Fields { get; set; } = new();

    /// <summary>
    /// Not yet stored: the server has given it no id.
    /// </summary>
    public bool IsNew => Id == Guid.Empty;
}
