/*
 * Renders one action as a clickable 150px square tile inside a MudItem, with the icon centred and
 * the border coloured with the action's colour. The ActionItemViewModel supplies every value: the
 * action itself, the computed style strings and the click, hover and leave commands. The tile's
 * mouse events run those commands, so any hover styling comes back through the view model on the
 * next render.
 */
using MelsaTra.Client.Components.Action.ViewModels;
using MelsaTra.Client.Core.MVVM.Abstraction;
using MelsaTra.Client.Core.MVVM.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace MelsaTra.Client.Components.Action.Views;

public class ActionItem : ChildViewBase<ActionItemViewModel>
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudItem>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(item =>
        {
            // The name row above the tile is rendered only when a click command is set.
            if (ViewModel.ClickCommand is not null)
            {
                item.OpenElement(2, "div");
                item.AddAttribute(3, "class", "d-flex align-center justify-center");
                item.AddAttribute(4, "style", "height: 50px; width: 150px");

                item.OpenComponent<MudText>(5);
                item.AddComponentParameter(6, "Align", Align.Center);
                item.AddComponentParameter(7, "Typo", Typo.h6);
                item.AddComponentParameter(8, "Class", "overflow-ellipsis");
                // Action.Color is inserted as a raw CSS value, so it must be a valid CSS colour
                // for the text to take it.
                item.AddComponentParameter(9, "Style", $"color:{ViewModel.Action.Color};");
                item.AddAttribute(10, "ChildContent", (RenderFragment)(text =>
                    text.AddContent(11, ViewModel.Action.Name)));
                item.CloseComponent();

                item.CloseElement();
            }

            item.OpenComponent<MudPaper>(12);
            item.AddComponentParameter(13, "Height", "150px");
            item.AddComponentParameter(14, "Width", "150px");
            item.AddComponentParameter(15, "Class", "rounded-xl border-8 border-solid d-flex align-center justify-center mud-width-full py-8 action-item");
            item.AddComponentParameter(16, "Elevation", 6);
            // The border always uses the action's colour, while the background part comes from the
            // view model's BackgroundColorStyle string, which is appended as is.
            item.AddComponentParameter(17, "Style", $"border-color:{ViewModel.Action.Color}; {ViewModel.BackgroundColorStyle}");
            // A click passes the tile's own Action to ClickCommand, so one shared command can tell
            // which tile was clicked.
            item.AddComponentParameter(18, "onclick", new System.Action(() =>
                ViewModel.ClickCommand.HandleExecute(ViewModel.Action)));
            // Hover and leave send null as the command parameter, so those commands act only on
            // their own view model.
            item.AddComponentParameter(19, "onmouseover", new System.Action(() =>
                ViewModel.MouseHoverCommand.HandleExecute(null)));
            item.AddComponentParameter(20, "onmouseout", new System.Action(() =>
                ViewModel.MouseLeaveCommand.HandleExecute(null)));
            item.AddAttribute(21, "ChildContent", (RenderFragment)(paper =>
            {
                paper.OpenComponent<MudIcon>(22);
                paper.AddComponentParameter(23, "Icon", ViewModel.Action.Icon);
                paper.AddComponentParameter(24, "Style", $"{ViewModel.IconColorStyle} font-size: 4rem;");
                paper.CloseComponent();
            }));
            item.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
