namespace MelsaTra.Contracts.Services.Wrapper;

/// <summary>
/// Outcome of a call: success, or failure with the reason.
/// </summary>
public class Result : IResult
{
    public bool Succeeded { get; init; }

    public string? Message { get; init; }

    public static Result Success() => new() { Succeeded = true };

    public static Result Fail(string message) => new() { Message = message };
}
