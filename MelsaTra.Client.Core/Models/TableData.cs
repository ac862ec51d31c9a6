namespace MelsaTra.Client.Core.Models;

/// <summary>
/// Paging state of a table, sent as query keys.
/// </summary>
public interface ITableData
{
    int Page { get; set; }

    int PageSize { get; set; }

    IDictionary<string, string> ToDictionary();
}

public class TableData : ITableData
{
    public int Page { get; set; }

    public int PageSize { get; set; } = 10;

    public IDictionary<string, string> ToDictionary() => new Dictionary<string, string>
    {
        [nameof(Page)] = Page.ToString(),
        [nameof(PageSize)] = PageSize.ToString()
    };
}
