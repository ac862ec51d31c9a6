/*
 * Shows one integration's page: a title, a header, and a body whose content follows the header's
 * active tab. The route supplies the integration id and any trailing path, and OnParametersSet
 * copies both into the page view model. Nothing below the title renders until the view model's
 * Integration is non-null. The fields and details tabs are rendered directly, while the flows and
 * publishes tabs are resolved by type name through LazyComponent and share TabParameters.
 */
using System;
using MelsaTra.Client.Core.LazyLoading.Components;
using MelsaTra.Client.Core.MVVM.Abstraction;
using MelsaTra.Client.Integrations.Interfaces;
using MelsaTra.Client.Integrations.ViewModels.Pages;
using MelsaTra.Client.Integrations.ViewModels.Tabs;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace MelsaTra.Client.Integrations.Views.Pages;

/// <summary>
/// The guid constraint means a segment after Integrations that is not a guid does not match this
/// page. The catch-all puts the rest of the path into PageRoute. Both Authorize policies must be
/// met.
/// </summary>
[Route("Integrations/{IntegrationId:guid}/{*PageRoute}")]
[Authorize("Administrator")]
[Authorize("NotRelatedToCompany")]
public class IntegrationDetail : ViewBase<IntegrationDetailPageViewModel>
{
  protected override void BuildRenderTree(RenderTreeBuilder __builder)
  {
    __builder.OpenComponent<PageTitle>(0);
    __builder.AddAttribute(1, "ChildContent", (RenderFragment) (__builder2 =>
    {
      __builder2.AddContent(2, this.ViewModel.Localizer["Integration"]);
      __builder2.AddContent(3, " - ");
      // Null-conditional, so the title still renders, with an empty name, before the integration
      // is available.
      __builder2.AddContent(4, this.ViewModel.Integration?.Name);
    }));
    __builder.CloseComponent();
    __builder.AddMarkupContent(5, "\r\n\r\n");
    __builder.OpenElement(6, "div");
    __builder.AddAttribute(7, "class", "ma-2");
    if (this.ViewModel.Integration != null)
    {
      __builder.OpenComponent<MelsaTra.Client.Integrations.Views.Components.IntegrationDetailHeader>(8);
      __builder.AddComponentParameter(9, "ViewModel", this.ViewModel.HeaderViewModel);
      __builder.CloseComponent();
      // Any tab value without its own case falls through to IntegrationDetailTab.
      switch (this.ViewModel.HeaderViewModel.ActiveTab)
      {
        case MelsaTra.Client.Integrations.Enums.IntegrationDetailTabs.Fields:
          __builder.OpenComponent<MelsaTra.Client.Integrations.Views.Tabs.IntegrationFieldsTab>(10);
          __builder.AddComponentParameter(11, "Integration", this.ViewModel.Integration);
          __builder.CloseComponent();
          break;
        case MelsaTra.Client.Integrations.Enums.IntegrationDetailTabs.Flows:
          // The component is named by a type-name string, so this page needs no compile-time
          // reference to the workflow views.
          __builder.OpenComponent<LazyComponent>(12);
          __builder.AddComponentParameter(13, "Component", "MelsaTra.Client.Workflow.Views.Tabs.WorkflowListTab");
          __builder.AddComponentParameter(14, "Parameters", this.ViewModel.TabParameters);
          __builder.CloseComponent();
          break;
        case MelsaTra.Client.Integrations.Enums.IntegrationDetailTabs.Publishes:
          __builder.OpenComponent<LazyComponent>(15);
          __builder.AddComponentParameter(16, "Component", "MelsaTra.Client.Publishes.Views.Tabs.PublishListTab");
          __builder.AddComponentParameter(17, "Parameters", this.ViewModel.TabParameters);
          __builder.CloseComponent();
          break;
        default:
          __builder.OpenComponent<MelsaTra.Client.Integrations.Views.Tabs.IntegrationDetailTab>(18);
          __builder.AddComponentParameter(19, "Integration", this.ViewModel.Integration);
          __builder.CloseComponent();
          break;
      }
    }
    __builder.CloseElement();
  }

  [Parameter]
  public Guid IntegrationId { get; set; }

  [Parameter]
  public string PageRoute { get; set; }

  protected override void OnParametersSet()
  {
    // Copied on every parameter update, so navigating to another id or sub-path under this route
    // reaches the view model without the page being recreated.
    this.ViewModel.IntegrationId = this.IntegrationId;
    this.ViewModel.PageRoute = this.PageRoute;
  }
}
