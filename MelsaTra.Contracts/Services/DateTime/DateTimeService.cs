namespace MelsaTra.Contracts.Services.DateTime;

public interface IDateTimeService
{
    System.DateTime GetUtcNow();
}

public class DateTimeService : IDateTimeService
{
    public System.DateTime GetUtcNow() => System.DateTime.UtcNow;
}
