using System.Text.Json;

namespace MelsaTra.Contracts.Services.Json;

/// <summary>
/// Default System.Text.Json settings, the ones a file import reads back.
/// </summary>
public class JsonService : IJsonService
{
    public string Serialize<T>(T value) => JsonSerializer.Serialize(value);
}
