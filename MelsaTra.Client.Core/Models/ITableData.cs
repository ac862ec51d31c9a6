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
