/*
 * Renders the integrations list page for users who meet both authorization policies: a localized
 * page title, then a header and a card list inside a padded container. Each child gets its own
 * view model from the page view model, and this view keeps no state of its own.
 */
using MelsaTra.Client.Core.MVVM.Abstraction;
using MelsaTra.Client.Integrations.ViewModels.Pages;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace MelsaTra.Client.Integrations.Views.Pages;

[Route("Integrations")]
[Authorize("Administrator")]
[Authorize("NotRelatedToCompany")]
public class IntegrationList : ViewBase<IntegrationListPageViewModel>
{
  protected override void BuildRenderTree(RenderTreeBuilder __builder)
  {
    __builder.OpenComponent<PageTitle>(0);
    __builder.AddAttribute(1, "ChildContent", (RenderFragment) (__builder2 => __builder2.AddContent(2, this.ViewModel.Localizer["Integration"])));
    __builder.CloseComponent();
    __builder.AddMarkupContent(3, "\r\n\r\n");
    __builder.OpenElement(4, "div");
    __builder.AddAttribute(5, "class", "ma-2");
    // The header comes before the card list in the markup, so it is drawn above the list.
    __builder.OpenComponent<MelsaTra.Client.Integrations.Views.Components.IntegrationListHeader>(6);
    __builder.AddComponentParameter(7, "ViewModel", this.ViewModel.HeaderViewModel);
    __builder.CloseComponent();
    __builder.AddMarkupContent(8, "\r\n    ");
    __builder.OpenComponent<MelsaTra.Client.Integrations.Views.Components.IntegrationCardList>(9);
    __builder.AddComponentParameter(10, "ViewModel", this.ViewModel.ListViewModel);
    __builder.CloseComponent();
    __builder.CloseElement();
  }
}
