/*
 * Lists an integration's form fields with add, edit and delete actions. The Integration parameter
 * is copied into the tab view model, which also exposes the loading and empty flags and the three
 * commands. The view only chooses what to draw and forwards clicks. Add passes no argument to its
 * command, while edit and delete pass the field of the row that was clicked. The list area shows a
 * skeleton while loading, a message when there is no data, and otherwise one card per field.
 */
using MelsaTra.Client.Components.Shared.Views;
using MelsaTra.Client.Core.MVVM.Abstraction;
using MelsaTra.Client.Core.MVVM.Extensions;
using MelsaTra.Client.Integrations.Interfaces;
using MelsaTra.Client.Integrations.ViewModels.Tabs;
using MelsaTra.Contracts.Models.Integration;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace MelsaTra.Client.Integrations.Views.Tabs
{
    public class IntegrationFieldsTab : ViewBase<IntegrationFieldTabViewModel>
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<MudPaper>(0);
            __builder.AddComponentParameter(1, "class", "pa-6");
            __builder.AddAttribute(2, "ChildContent", (RenderFragment) (__builder2 =>
            {
              // Gutters is off, so the toolbar has no side padding and its button lines up with
              // the list below.
              __builder2.OpenComponent<MudToolBar>(3);
              __builder2.AddComponentParameter(4, "Gutters", false);
              __builder2.AddAttribute(5, "ChildContent", (RenderFragment) (__builder3 =>
              {
                __builder3.OpenComponent<MudButton>(6);
                // The button runs the view model command, which does nothing while it cannot
                // execute.
                __builder3.AddComponentParameter(7, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => this.ViewModel.ShowAddFieldDialogCommand.HandleExecute(null)));
                __builder3.AddComponentParameter(8, "Variant", Variant.Filled);
                __builder3.AddComponentParameter(9, "Color", Color.Success);
                __builder3.AddComponentParameter(10, "StartIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 13h-6v6h-2v-6H5v-2h6V5h2v6h6v2z\"/>");
                __builder3.AddAttribute(11, "ChildContent", (RenderFragment) (__builder4 => __builder4.AddContent(12, this.ViewModel.Localizer["Add Field"])));
                __builder3.CloseComponent();
              }));
              __builder2.CloseComponent();
              __builder2.AddMarkupContent(13, "\r\n    ");
              __builder2.OpenComponent<MudStack>(14);
              __builder2.AddComponentParameter(15, "Class", "overflow-y-auto pa-1");
              // The stack scrolls, not the whole paper. Its height is tied to the viewport, so a
              // long field list scrolls inside it while the toolbar above stays visible.
              __builder2.AddComponentParameter(16, "Style", "max-height: calc(100vh - 380px)");
              __builder2.AddAttribute(17, "ChildContent", (RenderFragment) (__builder3 =>
              {
                // The checks run in order, so the loading skeleton wins even if HasNoData is also
                // true. Five placeholder rows stand in for a field count that is not yet known.
                if (this.ViewModel.IsLoading)
                {
                  __builder3.OpenComponent<ItemSkeletonList>(18);
                  __builder3.AddComponentParameter(19, "ItemCount", 5);
                  __builder3.CloseComponent();
                }
                else if (this.ViewModel.HasNoData)
                {
                  __builder3.OpenComponent<MudItem>(20);
                  __builder3.AddComponentParameter(21, "Class", "pa-8");
                  __builder3.AddAttribute(22, "ChildContent", (RenderFragment) (__builder4 =>
                  {
                    __builder4.OpenComponent<MudText>(23);
                    __builder4.AddComponentParameter(24, "Align", Align.Center);
                    __builder4.AddComponentParameter(25, "Typo", Typo.h6);
                    __builder4.AddAttribute(26, "ChildContent", (RenderFragment) (__builder5 => __builder5.AddContent(27, this.ViewModel.Localizer["No Fields Avaliable"])));
                    __builder4.CloseComponent();
                  }));
                  __builder3.CloseComponent();
                }
                else
                {
                  // This branch reads Integration.Fields directly, so Integration must be set
                  // whenever IsLoading and HasNoData are both false. Every card reuses the same
                  // sequence numbers and has no key, so the renderer matches cards by position
                  // between renders.
                  foreach (MelsaTra.Contracts.Models.Form.FieldModel field in this.ViewModel.Integration.Fields)
                  {
                    __builder3.OpenComponent<MudPaper>(28);
                    __builder3.AddComponentParameter(29, "Elevation", 3);
                    __builder3.AddComponentParameter(30, "Class", "pa-4  d-flex flex-row");
                    __builder3.AddAttribute(31, "ChildContent", (RenderFragment) (__builder4 =>
                    {
                      __builder4.OpenComponent<MudIconButton>(32);
                      __builder4.AddComponentParameter(33, "Color", Color.Primary);
                      __builder4.AddComponentParameter(34, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M3 17.25V21h3.75L17.81 9.94l-3.75-3.75L3 17.25zM20.71 7.04c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.39-.39-1.02-.39-1.41 0l-1.83 1.83 3.75 3.75 1.83-1.83z\"/>");
                      // Each foreach iteration gets its own field variable, so every card's edit
                      // and delete callbacks capture that card's field and not the last one.
                      __builder4.AddComponentParameter(35, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => this.ViewModel.ShowEditFieldDialogCommand.HandleExecute(field)));
                      __builder4.CloseComponent();
                      __builder4.AddMarkupContent(37, "\r\n                        ");
                      __builder4.OpenComponent<MudText>(38);
                      // The label is cut off with an ellipsis when it is too long, which leaves
                      // room for the buttons on either side.
                      __builder4.AddComponentParameter(39, "Class", "align-self-center overflow-ellipsis ml-2");
                      __builder4.AddComponentParameter(40, "Typo", Typo.h5);
                      __builder4.AddAttribute(41, "ChildContent", (RenderFragment) (__builder5 => __builder5.AddContent(42, field.Label)));
                      __builder4.CloseComponent();
                      // The empty growing div takes up the free width of the flex row and pushes
                      // the delete button to the right edge.
                      __builder4.AddMarkupContent(43, "\r\n                        <div class=\"flex-grow-1\"></div>\r\n                        ");
                      __builder4.OpenComponent<MudIconButton>(44);
                      __builder4.AddComponentParameter(45, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M6 19c0 1.1.9 2 2 2h8c1.1 0 2-.9 2-2V7H6v12zM19 4h-3.5l-1-1h-5l-1 1H5v2h14V4z\"/>");
                      __builder4.AddComponentParameter(46, "Color", Color.Error);
                      // Deletion goes through the command with the field as argument; any
                      // confirmation or update of Integration.Fields happens in the view model,
                      // not here.
                      __builder4.AddComponentParameter(47, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => this.ViewModel.DeleteFieldCommand.HandleExecute(field)));
                      __builder4.CloseComponent();
                    }));
                    __builder3.CloseComponent();
                  }
                }
              }));
              __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
        }

        [Parameter]
        public IntegrationModel Integration { get; set; }

        protected override void OnParametersSet()
        {
            // Runs on each parameter update, so the view model always works on the integration the
            // detail page currently passes in.
            this.ViewModel.Integration = this.Integration;
        }
    }
}
