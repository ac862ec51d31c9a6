/*
 * A result that carries Data; its Fail hides the base Fail so that it returns Result<T>, with Data
 * left at its default.
 */
namespace MelsaTra.Contracts.Services.Wrapper;

public class Result<T> : Result, IResult<T>
{
    public T Data { get; init; } = default!;

    public static Result<T> Success(T data) => new() { Succeeded = true, Data = data };

    public new static Result<T> Fail(string message) => new() { Message = message };
}
