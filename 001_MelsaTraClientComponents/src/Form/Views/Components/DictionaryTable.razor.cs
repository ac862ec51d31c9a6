/*
 * Renders an editable key/value table for a string dictionary and edits the caller's dictionary in
 * place. BuildRenderTree draws the outer MudItem and helper text, and hands the grid body to
 * BuildGrid. BuildGrid emits a header, one row of two text fields and a delete button per entry,
 * or an empty-state message. The row callbacks mutate Items directly and then raise ItemsChanged
 * with the same instance, so a parent using the Items/ItemsChanged binding pair receives the
 * edited dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace MelsaTra.Client.Components.Form.Views.Components;

public class DictionaryTable : ComponentBase
{
    /// <summary>
    /// SVG path markup passed to the buttons as icon content rather than an icon name.
    /// </summary>
    private const string AddIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 13h-6v6h-2v-6H5v-2h6V5h2v6h6v2z\"/>";
    private const string DeleteIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>";

    [Parameter]
    public bool Disabled { get; set; } = false;

    [Parameter]
    public string Label { get; set; } = string.Empty;

    [Parameter]
    public string HelperText { get; set; } = string.Empty;

    /// <summary>
    /// Edited in place by every handler below, so the parent's own dictionary object changes as
    /// well as receiving the change callback.
    /// </summary>
    [Parameter]
    public IDictionary<string, string> Items { get; set; } = new Dictionary<string, string>();

    [Parameter]
    public bool Required { get; set; } = false;

    [Parameter]
    public EventCallback<IDictionary<string, string>> ItemsChanged { get; set; }

    /// <summary>
    /// A fresh GUID gives each new row a key that cannot collide with existing keys, because
    /// Dictionary.Add throws on a duplicate.
    /// </summary>
    private async Task OnItemAdd()
    {
        Items.Add(Guid.NewGuid().ToString(), string.Empty);
        await ItemsChanged.InvokeAsync(Items);
    }

    /// <summary>
    /// Uses the key/value-pair overload of Remove, which removes the entry only if both its key and
    /// its value equal the pair captured when the row was rendered.
    /// </summary>
    private async Task OnItemDelete(KeyValuePair<string, string> item)
    {
        Items.Remove(item);
        await ItemsChanged.InvokeAsync(Items);
    }

    /// <summary>
    /// An unchanged key, or one already used by another row, is ignored so the rename never
    /// overwrites or collides. For example, with {"a":"1","c":"2"}, renaming "a" to "b" gives
    /// {"b":"1","c":"2"}, while renaming "a" to "c" leaves both entries unchanged.
    /// </summary>
    private async Task KeyChanged(string key, KeyValuePair<string, string> item)
    {
        if (key == item.Key || Items.ContainsKey(key))
            return;

        // A dictionary key cannot be changed in place, so the entry is removed and re-added under
        // the new key with its old value.
        Items.Remove(item.Key);
        Items.Add(key, item.Value);
        await ItemsChanged.InvokeAsync(Items);
    }

    private async Task ValueChanged(string value, KeyValuePair<string, string> item)
    {
        // The indexer overwrites the value of the existing key, or adds the key if it is no longer
        // present.
        Items[item.Key] = value;
        await ItemsChanged.InvokeAsync(Items);
    }

    /// <summary>
    /// Sequence numbers are fixed per source position so the diff can match frames between renders.
    /// Numbers 7 to 87 are left for BuildGrid, and the helper block continues at 88.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudItem>(0);
        builder.AddComponentParameter(1, "xs", 12);
        builder.AddComponentParameter(2, "Class", "ma-3");
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(outer =>
        {
            outer.OpenComponent<MudGrid>(4);
            outer.AddComponentParameter(5, "Class", "outline");
            outer.AddAttribute(6, "ChildContent", (RenderFragment)BuildGrid);
            outer.CloseComponent();

            // Helper text sits below the grid in MudBlazor's helper-text markup, so it looks like
            // the helper line of a normal input.
            outer.OpenElement(88, "div");
            outer.AddAttribute(89, "class", "mud-input-control-helper-container mt-3");
            outer.OpenElement(90, "p");
            outer.AddAttribute(91, "class", "mud-input-helper-text");
            outer.OpenElement(92, "div");
            outer.AddAttribute(93, "class", "d-flex");
            outer.OpenElement(94, "div");
            outer.AddAttribute(95, "class", "me-auto");
            outer.AddContent(96, HelperText);
            outer.CloseElement();
            outer.CloseElement();
            outer.CloseElement();
            outer.CloseElement();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Widths follow a 12-column grid: the label (10) plus the Add button (2), then Key and Value
    /// headers (5 each), a full-width divider, and for each entry key (5), value (5) and delete
    /// (2).
    /// </summary>
    private void BuildGrid(RenderTreeBuilder grid)
    {
        grid.OpenComponent<MudItem>(7);
        grid.AddComponentParameter(8, "xs", 10);
        grid.AddAttribute(9, "ChildContent", (RenderFragment)(cell =>
        {
            cell.OpenComponent<MudText>(10);
            cell.AddComponentParameter(11, "Typo", Typo.h6);
            cell.AddAttribute(12, "ChildContent", (RenderFragment)(text => text.AddContent(13, Label)));
            cell.CloseComponent();
        }));
        grid.CloseComponent();

        grid.OpenComponent<MudItem>(15);
        grid.AddComponentParameter(16, "xs", 2);
        grid.AddComponentParameter(17, "Class", "pl-2 d-flex justify-end");
        grid.AddAttribute(18, "ChildContent", (RenderFragment)(cell =>
        {
            cell.OpenComponent<MudButton>(19);
            cell.AddComponentParameter(20, "Disabled", Disabled);
            cell.AddComponentParameter(21, "Class", "pr-2 align-self-center");
            cell.AddComponentParameter(22, "Size", Size.Small);
            cell.AddComponentParameter(23, "Variant", Variant.Filled);
            cell.AddComponentParameter(24, "Color", Color.Success);
            cell.AddComponentParameter(25, "StartIcon", AddIcon);
            // Passing this as the receiver makes the component re-render after the handler
            // completes.
            cell.AddComponentParameter(26, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(OnItemAdd)));
            cell.AddAttribute(27, "ChildContent", (RenderFragment)(text => text.AddContent(28, "Add")));
            cell.CloseComponent();
        }));
        grid.CloseComponent();

        grid.OpenComponent<MudItem>(30);
        grid.AddComponentParameter(31, "xs", 5);
        grid.AddComponentParameter(32, "Class", "pa-1 pl-3");
        grid.AddAttribute(33, "ChildContent", (RenderFragment)(cell => cell.AddContent(34, "Key")));
        grid.CloseComponent();

        grid.OpenComponent<MudItem>(36);
        grid.AddComponentParameter(37, "xs", 5);
        grid.AddComponentParameter(38, "Class", "pa-1 pl-3");
        grid.AddAttribute(39, "ChildContent", (RenderFragment)(cell => cell.AddContent(40, "Value")));
        grid.CloseComponent();

        grid.OpenComponent<MudItem>(42);
        grid.AddComponentParameter(43, "xs", 12);
        grid.AddComponentParameter(44, "Class", "pa-1");
        grid.AddAttribute(45, "ChildContent", (RenderFragment)(cell =>
        {
            cell.OpenComponent<MudDivider>(46);
            cell.CloseComponent();
        }));
        grid.CloseComponent();

        // Each iteration's item is captured by its own lambdas, so every row's callbacks act on
        // that row's pair. Repeated sequence numbers inside the loop are expected for rows built
        // from the same code.
        foreach (var item in Items)
        {
            grid.OpenComponent<MudItem>(47);
            grid.AddComponentParameter(48, "xs", 5);
            grid.AddComponentParameter(49, "Class", "pa-1 pl-2");
            grid.AddAttribute(50, "ChildContent", (RenderFragment)(cell =>
            {
                cell.OpenComponent<MudTextField<string>>(51);
                cell.AddComponentParameter(52, "Disabled", Disabled);
                cell.AddComponentParameter(53, "Value", item.Key);
                // The field shows item.Key, but a rejected rename leaves the dictionary unchanged.
                cell.AddComponentParameter(54, "ValueChanged", EventCallback.Factory.Create<string>(this, new Func<string, Task>(key => KeyChanged(key, item))));
                cell.AddComponentParameter(55, "Variant", Variant.Outlined);
                cell.AddComponentParameter(56, "Margin", Margin.Dense);
                cell.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<MudItem>(58);
            grid.AddComponentParameter(59, "xs", 5);
            grid.AddComponentParameter(60, "Class", "pa-1 pl-2");
            grid.AddAttribute(61, "ChildContent", (RenderFragment)(cell =>
            {
                cell.OpenComponent<MudTextField<string>>(62);
                cell.AddComponentParameter(63, "Disabled", Disabled);
                cell.AddComponentParameter(64, "Value", item.Value);
                cell.AddComponentParameter(65, "ValueChanged", EventCallback.Factory.Create<string>(this, new Func<string, Task>(value => ValueChanged(value, item))));
                cell.AddComponentParameter(66, "Variant", Variant.Outlined);
                cell.AddComponentParameter(67, "Margin", Margin.Dense);
                cell.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<MudItem>(69);
            grid.AddComponentParameter(70, "xs", 2);
            grid.AddComponentParameter(71, "Class", "pa-1 pl-2 d-flex justify-center align-start");
            grid.AddAttribute(72, "ChildContent", (RenderFragment)(cell =>
            {
                cell.OpenComponent<MudIconButton>(73);
                cell.AddComponentParameter(74, "Disabled", Disabled);
                cell.AddComponentParameter(75, "Color", Color.Error);
                cell.AddComponentParameter(76, "Icon", DeleteIcon);
                cell.AddComponentParameter(77, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(() => OnItemDelete(item))));
                cell.CloseComponent();
            }));
            grid.CloseComponent();
        }

        // Only when the dictionary is empty, the message reads "No " + Label + " Values". For
        // example, a Label of "Headers" gives "No Headers Values".
        if (!Items.Any())
        {
            grid.OpenComponent<MudItem>(78);
            grid.AddComponentParameter(79, "xs", 12);
            grid.AddComponentParameter(80, "Class", "pa-5 d-flex justify-center");
            grid.AddAttribute(81, "ChildContent", (RenderFragment)(cell =>
            {
                cell.OpenComponent<MudText>(82);
                cell.AddAttribute(83, "ChildContent", (RenderFragment)(text =>
                {
                    text.AddContent(84, "No ");
                    text.AddContent(85, Label);
                    text.AddContent(86, " Values");
                }));
                cell.CloseComponent();
            }));
            grid.CloseComponent();
        }
    }
}
