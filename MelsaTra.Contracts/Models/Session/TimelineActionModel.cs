/*
 * One timeline entry: a name and a DateTime.
 */
namespace MelsaTra.Contracts.Models.Session;

public class TimelineActionModel
{
    public string Name { get; set; } = string.Empty;

    public DateTime Time { get; set; }
}
