namespace MelsaTra.Contracts.Services.Wrapper;

public interface IResult
{
    bool Succeeded { get; }

    string? Message { get; }
}

public interface IResult<out T> : IResult
{
    T Data { get; }
}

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

public class Result<T> : Result, IResult<T>
{
    public T Data { get; init; } = default!;

    public static Result<T> Success(T data) => new() { Succeeded = true, Data = data };

    public new static Result<T> Fail(string message) => new() { Message = message };
}
