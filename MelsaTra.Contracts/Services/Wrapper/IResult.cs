/*
 * Outcome of a call: whether it succeeded, plus an optional message.
 */
namespace MelsaTra.Contracts.Services.Wrapper;

public interface IResult
{
    bool Succeeded { get; }

    string? Message { get; }
}
