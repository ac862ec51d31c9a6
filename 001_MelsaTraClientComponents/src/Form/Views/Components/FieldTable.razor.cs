/*
 * Shows a list of FieldModel items as a MudBlazor grid with add, edit and delete buttons, and
 * reports every change to a parent component. Add and edit open an UpsertField dialog through the
 * injected dialog service and wait for its result. A confirmed add or a delete changes the Fields
 * list in place. A confirmed edit builds a new list. After each change, FieldsChanged is raised
 * with the current list. Rendering is built by hand: BuildRenderTree wraps a MudGrid filled by
 * RenderGrid, and adds a helper-text line below it.
 */
using MelsaTra.Client.Components.Form.Views.Dialogs;
using MelsaTra.Contracts.Models.Form;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using MudBlazor;

namespace MelsaTra.Client.Components.Form.Views.Components;

/// <summary>
/// Has no markup file; BuildRenderTree produces all of the output.
/// </summary>
public class FieldTable : ComponentBase
{
    /// <summary>
    /// These three constants hold inline SVG path markup, which is passed unchanged to the
    /// StartIcon and Icon parameters of the buttons.
    /// </summary>
    private const string AddIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 13h-6v6h-2v-6H5v-2h6V5h2v6h6v2z\"/>";
    private const string EditIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M3 17.25V21h3.75L17.81 9.94l-3.75-3.75L3 17.25zM20.71 7.04c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.39-.39-1.02-.39-1.41 0l-1.83 1.83 3.75 3.75 1.83-1.83z\"/>";
    private const string DeleteIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M6 19c0 1.1.9 2 2 2h8c1.1 0 2-.9 2-2V7H6v12zM19 4h-3.5l-1-1h-5l-1 1H5v2h14V4z\"/>";

    /// <summary>
    /// Used as the heading and inside the empty-state message, so the default gives "No Fields
    /// Values".
    /// </summary>
    [Parameter] public string Label { get; set; } = "Fields";
    [Parameter] public string HelperText { get; set; } = string.Empty;
    /// <summary>
    /// Passed to all three button kinds, so it blocks add, edit and delete together.
    /// </summary>
    [Parameter] public bool Disabled { get; set; }
    [Parameter] public bool Required { get; set; }

    /// <summary>
    /// OnItemAdd and OnItemDelete modify this list object in place, so the parent's list already
    /// holds the change when FieldsChanged fires. OnItemUpdate assigns a new list instead.
    /// </summary>
    [Parameter] public List<FieldModel> Fields { get; set; } = new List<FieldModel>();
    /// <summary>
    /// Raised only after a change has been applied, never when a dialog is canceled. Paired with
    /// Fields, it lets a parent bind the list both ways.
    /// </summary>
    [Parameter] public EventCallback<List<FieldModel>> FieldsChanged { get; set; }

    /// <summary>
    /// Used only for the two dialog titles.
    /// </summary>
    [Inject] private IStringLocalizer<FieldTable> Localizer { get; set; } = null!;
    [Inject] private IDialogService DialogService { get; set; } = null!;

    private async Task OnItemAdd()
    {
        // The key "Field" must match the name of the dialog's parameter, or the dialog receives
        // nothing.
        var parameters = new DialogParameters { { "Field", new FieldModel() } };
        var dialogInstance = DialogService.Show<UpsertField>(Localizer.GetString("Create Field"), parameters);
        var result = await dialogInstance.Result;

        // A canceled dialog returns here, before the list is touched or the event is raised.
        if (result!.Canceled) return;
        Fields.Add((result.Data as FieldModel)!);
        await FieldsChanged.InvokeAsync(Fields);
    }

    private async Task OnItemUpdate(FieldModel item)
    {
        // The dialog gets item.Clone() rather than the row's own object. The row is only swapped
        // out below, after a result that was not canceled.
        var parameters = new DialogParameters { { "Field", item.Clone() } };
        var dialogInstance = DialogService.Show<UpsertField>(Localizer.GetString("Update Field"), parameters);
        var result = await dialogInstance.Result;

        if (result!.Canceled) return;
        // Keeps order: for the list [A, B, C] with B edited to B', the new list is [A, B', C].
        Fields = Fields.Select(x =>
        {
            // Rows are matched by reference, so only the edited row is replaced by the dialog
            // result, even when another field shares its label.
            if (x != item) return x;
            return (result.Data as FieldModel)!;
        }).ToList();

        await FieldsChanged.InvokeAsync(Fields);
    }

    private async Task OnItemDelete(FieldModel item)
    {
        // List.Remove drops the first element that Equals item. If none matches, the list is
        // unchanged, but FieldsChanged is still raised.
        Fields.Remove(item);
        await FieldsChanged.InvokeAsync(Fields);
    }

    /// <summary>
    /// The sequence numbers are fixed per source position and rise in source order, so the
    /// renderer's diff can match frames between renders. RenderGrid uses 7 to 71 and this method
    /// uses the numbers on either side, so the two ranges never overlap.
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
            // Passing the method group makes RenderGrid run whenever the grid renders its child
            // content, so it picks up the current Fields and Label.
            outer.AddAttribute(6, "ChildContent", (RenderFragment)RenderGrid);
            outer.CloseComponent();

            outer.OpenElement(72, "div");
            outer.AddAttribute(73, "class", "mud-input-control-helper-container mt-3");
            outer.OpenElement(74, "p");
            outer.AddAttribute(75, "class", "mud-input-helper-text");
            outer.OpenElement(76, "div");
            outer.AddAttribute(77, "class", "d-flex");
            outer.OpenElement(78, "div");
            outer.AddAttribute(79, "class", "me-auto");
            outer.AddContent(80, HelperText);
            outer.CloseElement();
            outer.CloseElement();
            outer.CloseElement();
            outer.CloseElement();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Each row adds up to 12 columns: the header is label xs 10 plus button xs 2. The divider is
    /// xs 12. Each field row is edit xs 2, label xs 8 and delete xs 2.
    /// </summary>
    private void RenderGrid(RenderTreeBuilder grid)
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

        grid.OpenComponent<MudItem>(14);
        grid.AddComponentParameter(15, "xs", 2);
        grid.AddComponentParameter(16, "Class", "pl-2 d-flex justify-end");
        grid.AddAttribute(17, "ChildContent", (RenderFragment)(cell =>
        {
            cell.OpenComponent<MudButton>(18);
            cell.AddComponentParameter(19, "Disabled", Disabled);
            cell.AddComponentParameter(20, "Class", "pr-2 align-self-center");
            cell.AddComponentParameter(21, "Size", Size.Small);
            cell.AddComponentParameter(22, "Variant", Variant.Filled);
            cell.AddComponentParameter(23, "Color", Color.Success);
            cell.AddComponentParameter(24, "StartIcon", AddIcon);
            // Creating the callback with this as receiver makes the component re-render after
            // OnItemAdd finishes, which shows the added row.
            cell.AddComponentParameter(25, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnItemAdd));
            cell.AddAttribute(26, "ChildContent", (RenderFragment)(text => text.AddContent(27, "Add")));
            cell.CloseComponent();
        }));
        grid.CloseComponent();

        grid.OpenComponent<MudItem>(28);
        grid.AddComponentParameter(29, "xs", 12);
        grid.AddComponentParameter(30, "Class", "pa-1");
        grid.AddAttribute(31, "ChildContent", (RenderFragment)(cell =>
        {
            cell.OpenComponent<MudDivider>(32);
            cell.CloseComponent();
        }));
        grid.CloseComponent();

        // Every iteration reuses sequence numbers 35 to 62 and sets no key. The diff therefore
        // matches rows by position, so deleting an early row makes the later rows update in place.
        foreach (var item in Fields)
        {
            grid.OpenComponent<MudItem>(35);
            grid.AddComponentParameter(36, "xs", 2);
            grid.AddComponentParameter(37, "Class", "pa-1 pl-2 d-flex justify-center align-start");
            grid.AddAttribute(38, "ChildContent", (RenderFragment)(cell =>
            {
                cell.OpenComponent<MudIconButton>(39);
                cell.AddComponentParameter(40, "Disabled", Disabled);
                cell.AddComponentParameter(41, "Color", Color.Primary);
                cell.AddComponentParameter(42, "Icon", EditIcon);
                // A C# foreach gives each iteration its own item variable, so every row's button
                // calls OnItemUpdate with that row's object, not with the last one.
                cell.AddComponentParameter(43, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnItemUpdate(item)));
                cell.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<MudItem>(45);
            grid.AddComponentParameter(46, "xs", 8);
            grid.AddComponentParameter(47, "Class", "pa-1 pl-2 d-flex justify-center align-center");
            grid.AddAttribute(48, "ChildContent", (RenderFragment)(cell =>
            {
                cell.OpenComponent<MudText>(49);
                cell.AddComponentParameter(50, "Typo", Typo.body1);
                cell.AddAttribute(51, "ChildContent", (RenderFragment)(text => text.AddContent(52, item.Label)));
                cell.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<MudItem>(54);
            grid.AddComponentParameter(55, "xs", 2);
            grid.AddComponentParameter(56, "Class", "pa-1 pl-2 d-flex justify-center align-start");
            grid.AddAttribute(57, "ChildContent", (RenderFragment)(cell =>
            {
                cell.OpenComponent<MudIconButton>(58);
                cell.AddComponentParameter(59, "Disabled", Disabled);
                cell.AddComponentParameter(60, "Color", Color.Error);
                cell.AddComponentParameter(61, "Icon", DeleteIcon);
                // This is the same per-iteration capture as the edit button; OnItemDelete then
                // removes this exact row's object.
                cell.AddComponentParameter(62, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnItemDelete(item)));
                cell.CloseComponent();
            }));
            grid.CloseComponent();
        }

        // Runs only when there are no rows, so the placeholder and the field rows never appear
        // together.
        if (!Fields.Any())
        {
            grid.OpenComponent<MudItem>(63);
            grid.AddComponentParameter(64, "xs", 12);
            grid.AddComponentParameter(65, "Class", "pa-5 d-flex justify-center");
            grid.AddAttribute(66, "ChildContent", (RenderFragment)(cell =>
            {
                cell.OpenComponent<MudText>(67);
                cell.AddAttribute(68, "ChildContent", (RenderFragment)(text =>
                {
                    // The three pieces join into one line; with Label "Inputs" it reads "No Inputs
                    // Values".
                    text.AddContent(69, "No ");
                    text.AddContent(70, Label);
                    text.AddContent(71, " Values");
                }));
                cell.CloseComponent();
            }));
            grid.CloseComponent();
        }
    }
}
