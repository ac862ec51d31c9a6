/*
 * Lays out the integration cards in a scrollable grid and picks one of three states from the view
 * model on each render. While loading, it shows nine placeholder cards. Once loaded with no data,
 * it shows a centered, localized message. Otherwise it renders one card for each item in the view
 * model's Integrations collection and passes each card its own view model.
 */
using MelsaTra.Client.Core.MVVM.Abstraction;
using MelsaTra.Client.Integrations.Interfaces;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace MelsaTra.Client.Integrations.Views.Components;

public class IntegrationCardList : ChildViewBase<IIntegrationCardListViewModel>
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
    // The grid scrolls vertically and is capped at the viewport height less 180 pixels, so a long
    // list scrolls inside the grid; on a 900px-tall viewport, for example, it stops growing at
    // 720px.
    __builder.OpenComponent<MudGrid>(0);
    __builder.AddComponentParameter(1, "Class", 
    "overflow-y-auto");
    __builder.AddComponentParameter(2, "Style", 
    "max-height: calc(100vh - 180px)");
    __builder.AddAttribute(3, "ChildContent", 
    (RenderFragment)((__builder2) => {
        // IsLoading is checked before HasNoData, so the empty message cannot appear while data is
        // still loading.
        if (!this.ViewModel.IsLoading)
        {
        
            if (!this.ViewModel.HasNoData)
            {
            
               // Every card in this loop is emitted with the same sequence numbers and no key, so
               // Blazor's diff matches cards to items by position when the collection changes.
               foreach (var integrationCardViewModel in this.ViewModel.Integrations) 
                {
                    __builder2.OpenComponent<IntegrationCard>(4);
                    __builder2.AddComponentParameter(5, "ViewModel", 
                    integrationCardViewModel);
                    __builder2.CloseComponent();
                }
            
            }
            else
            {
                // The message fills the whole 12-column row, and a top margin keeps it clear of
                // the grid's top edge.
                __builder2.OpenComponent<MudItem>(6);
                __builder2.AddComponentParameter(7, "xs", 
                12);
                __builder2.AddComponentParameter(8, "Class", 
                "mt-10");
                __builder2.AddAttribute(9, "ChildContent", 
                (RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<MudText>(10);
                    __builder3.AddComponentParameter(11, "Align", 
                    global::MudBlazor.Align.Center);
                    __builder3.AddComponentParameter(12, "Typo", 
                    global::MudBlazor.Typo.h5);
                    __builder3.AddAttribute(13, "ChildContent", 
                    (RenderFragment)((__builder4) => {
                        __builder4.AddContent(14, this.ViewModel.Localizer[
                        "No Integrations Avaliable"
                        ]);
                    }
                    )
                    );
                    __builder3.CloseComponent();
                }
                )
                );
                __builder2.CloseComponent();
            }
        
        }
        else
        {
            // Nine fixed placeholder cards stand in while loading; the count does not depend on
            // how many integrations will arrive.
            __builder2.OpenComponent<IntegrationLoadingCard>(15);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(16, "\r\n        ");
            __builder2.OpenComponent<IntegrationLoadingCard>(17);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(18, "\r\n        ");
            __builder2.OpenComponent<IntegrationLoadingCard>(19);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(20, "\r\n        ");
            __builder2.OpenComponent<IntegrationLoadingCard>(21);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(22, "\r\n        ");
            __builder2.OpenComponent<IntegrationLoadingCard>(23);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(24, "\r\n        ");
            __builder2.OpenComponent<IntegrationLoadingCard>(25);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(26, "\r\n        ");
            __builder2.OpenComponent<IntegrationLoadingCard>(27);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(28, "\r\n        ");
            __builder2.OpenComponent<IntegrationLoadingCard>(29);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(30, "\r\n        ");
            __builder2.OpenComponent<IntegrationLoadingCard>(31);
            __builder2.CloseComponent();
        
        }
    }
    )
    );
    __builder.CloseComponent();
    }
}
