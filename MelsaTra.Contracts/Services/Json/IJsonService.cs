/*
 * Turns a value of any type into a JSON string.
 */
namespace MelsaTra.Contracts.Services.Json;

public interface IJsonService
{
    string Serialize<T>(T value);
}
