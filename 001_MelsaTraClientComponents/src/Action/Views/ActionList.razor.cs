/*
 * Renders a searchable, filterable grid of action tiles from an IActionListViewModel. An optional
 * top grid holds a debounced search box and a row of filter chips, each shown only when its flag
 * allows it. A second grid, capped to the viewport height, shows skeleton placeholders while
 * loading, then one keyed ActionItem per item view model and a localized empty-state message.
 * Typing and chip clicks only write SearchString or run FilterSelectCommand. Refreshing
 * ActionItems, IsLoading and HasNoData is left to the view model.
 */
using MelsaTra.Client.Components.Action.Interfaces;
using MelsaTra.Client.Components.Action.ViewModels;
using MelsaTra.Client.Core.MVVM.Abstraction;
using MelsaTra.Client.Core.MVVM.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace MelsaTra.Client.Components.Action.Views;

public class ActionList : ChildViewBase<IActionListViewModel>
{
    /// <summary>
    /// Inline SVG path markup, passed to MudBlazor as the adornment icon string.
    /// </summary>
    private const string SearchIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.09-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.99 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14z\"/>";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The search grid is left out only when search is disabled and there are no filters;
        // RenderSearchBar then checks each flag, so either part can show alone.
        if (!ViewModel.DisableSearch || ViewModel.HasFilters)
        {
            builder.OpenComponent<MudGrid>(0);
            builder.AddComponentParameter(1, "Class", "mb-2");
            builder.AddAttribute(2, "ChildContent", (RenderFragment)RenderSearchBar);
            builder.CloseComponent();
        }

        builder.OpenComponent<MudGrid>(28);
        builder.AddComponentParameter(29, "Class", "overflow-y-auto");
        // The item area scrolls by itself, taking at most the viewport height less 250px.
        builder.AddComponentParameter(30, "Style", "max-height: calc(100vh - 250px)");
        builder.AddAttribute(31, "ChildContent", (RenderFragment)RenderItems);
        builder.CloseComponent();
    }

    private void RenderSearchBar(RenderTreeBuilder grid)
    {
        if (!ViewModel.DisableSearch)
        {
            grid.OpenComponent<MudItem>(3);
            grid.AddComponentParameter(4, "xs", 12);
            grid.AddAttribute(5, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudTextField<string>>(6);
                item.AddComponentParameter(7, "Immediate", true);
                // With Immediate set, the value is pushed while the user types, but only after
                // 1000 ms without a keystroke. Typing "abc" quickly writes SearchString once
                // rather than three times.
                item.AddComponentParameter(8, "DebounceInterval", 1000d);
                item.AddComponentParameter(9, "Variant", Variant.Outlined);
                // The placeholder is localized with the selected filter filled into {0}.
                item.AddComponentParameter(10, "Placeholder", (string)ViewModel.Localizer["Seach {0} Types...", ViewModel.SelectedFilter]);
                item.AddComponentParameter(11, "Adornment", Adornment.Start);
                item.AddComponentParameter(12, "AdornmentIcon", SearchIcon);
                item.AddComponentParameter(13, "Value", ViewModel.SearchString);
                // The new value goes straight into the view model's SearchString. What the search
                // does from there is up to the view model.
                item.AddComponentParameter(14, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.SearchString = value));
                item.CloseComponent();
            }));
            grid.CloseComponent();
        }

        if (ViewModel.HasFilters)
        {
            grid.OpenComponent<MudItem>(15);
            grid.AddComponentParameter(16, "xs", 12);
            grid.AddComponentParameter(17, "Class", "relative");
            grid.AddAttribute(18, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudChipSet<string>>(19);
                // ToggleSelection lets a second click on the selected chip clear the selection
                // again.
                item.AddComponentParameter(20, "SelectionMode", SelectionMode.ToggleSelection);
                item.AddAttribute(21, "ChildContent", (RenderFragment)(chips =>
                {
                    foreach (var filter in ViewModel.Filters)
                    {
                        chips.OpenComponent<MudChip<string>>(22);
                        chips.AddComponentParameter(23, "Text", filter);
                        // Each chip's callback captures its own filter text from the loop variable
                        // and runs FilterSelectCommand with it.
                        chips.AddComponentParameter(24, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                            ViewModel.FilterSelectCommand.HandleExecute(filter)));
                        chips.AddComponentParameter(25, "Variant", Variant.Outlined);
                        chips.AddComponentParameter(26, "Color", Color.Default);
                        chips.AddComponentParameter(27, "SelectedColor", Color.Primary);
                        chips.CloseComponent();
                    }
                }));
                item.CloseComponent();
            }));
            grid.CloseComponent();
        }
    }

    private void RenderItems(RenderTreeBuilder grid)
    {
        // The skeletons are added alongside the items, not in place of them. With IsLoading true
        // and three items, the grid shows 14 placeholders and then three tiles.
        if (ViewModel.IsLoading)
        {
            grid.OpenComponent<ActionSkeletonList>(32);
            grid.CloseComponent();
        }

        foreach (ActionItemViewModel actionItem in ViewModel.ActionItems)
        {
            grid.OpenComponent<ActionItem>(33);
            grid.AddComponentParameter(34, "ViewModel", actionItem);
            // Keying by Action.Id keeps each ActionItem component tied to its action when the list
            // is filtered or reordered, instead of matching components by position.
            grid.SetKey(actionItem.Action.Id);
            grid.CloseComponent();
        }

        // The empty-state text is chosen by HasNoData alone, separately from IsLoading and from
        // the item count.
        if (ViewModel.HasNoData)
        {
            grid.OpenComponent<MudItem>(35);
            grid.AddComponentParameter(36, "Class", "pa-8");
            grid.AddAttribute(37, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudText>(38);
                item.AddComponentParameter(39, "Align", Align.Center);
                item.AddComponentParameter(40, "Typo", Typo.h6);
                item.AddAttribute(41, "ChildContent", (RenderFragment)(text =>
                    text.AddContent(42, (string)ViewModel.Localizer["No {0} Types Available", ViewModel.SelectedFilter])));
                item.CloseComponent();
            }));
            grid.CloseComponent();
        }
    }
}
