/*
 * Renders a dialog where the user first picks how to add an integration and then fills in the form
 * for that choice. A radio group writes the picked IntegrationAddType into the view model. The
 * next render reads that value back to switch between the entry form and the import form, and each
 * form is driven by its own child view model. The cascading dialog instance is passed to the view
 * model whenever parameters are set, so the view model can act on the dialog that hosts it.
 */
using System;
using MelsaTra.Client.Core.MVVM.Abstraction;
using MelsaTra.Client.Core.Utils;
using MelsaTra.Client.Integrations.Enums;
using MelsaTra.Client.Integrations.ViewModels.Dialogs;
using MudBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MelsaTra.Client.Integrations.Interfaces;

namespace MelsaTra.Client.Integrations.Views.Dialogs;

public class AddIntegration : ViewBase<AddIntegrationDialogViewModel>
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<MudDialog>(0);
        __builder.AddComponentParameter(1, "DefaultFocus", DefaultFocus.FirstChild);
        __builder.AddAttribute(2, "DialogContent", (RenderFragment) (__builder2 =>
        {
          __builder2.OpenComponent<MudGrid>(3);
          __builder2.AddAttribute(4, "ChildContent", (RenderFragment) (__builder3 =>
          {
            __builder3.OpenComponent<MudItem>(5);
            __builder3.AddComponentParameter(6, "xs", 12);
            __builder3.AddAttribute(7, "ChildContent", (RenderFragment) (__builder4 =>
            {
              __builder4.OpenComponent<MudRadioGroup<IntegrationAddType>>(8);
              __builder4.AddComponentParameter(9, "Value", this.ViewModel.AddType);
              // Two-way binding: Value shows the current choice and this callback stores a new
              // one. Creating it with this as receiver lets the component re-render afterwards,
              // which is what makes the form below switch.
              __builder4.AddComponentParameter(10, "ValueChanged", EventCallback.Factory.Create<IntegrationAddType>(this, __value => this.ViewModel.AddType = __value));
              __builder4.AddAttribute(11, "ChildContent", (RenderFragment) (__builder5 =>
              {
                // Adds one radio for each value returned by EnumUtil.GetValues, labelled with the
                // value itself. A new enum member therefore adds an option without any change to
                // this view.
                foreach (MelsaTra.Client.Integrations.Enums.IntegrationAddType type in EnumUtil.GetValues<MelsaTra.Client.Integrations.Enums.IntegrationAddType>())
                {
                  // The same sequence numbers are reused on every iteration, because they identify
                  // this source position for the renderer's diff, not the item.
                  __builder5.OpenComponent<MudRadio<IntegrationAddType>>(12);
                  __builder5.AddComponentParameter(13, "Value", type);
                  __builder5.AddComponentParameter(14, "Color", Color.Primary);
                  __builder5.AddAttribute(15, "ChildContent", (RenderFragment) (__builder6 => __builder6.AddContent(16, type)));
                  __builder5.CloseComponent();
                }
              }));
              __builder4.CloseComponent();
            }));
            __builder3.CloseComponent();
            __builder3.AddMarkupContent(17, "\r\n            ");
            __builder3.OpenComponent<MudItem>(18);
            __builder3.AddComponentParameter(19, "xs", 12);
            __builder3.AddAttribute(20, "ChildContent", (RenderFragment) (__builder4 =>
            {
              // The enum's zero value selects the manual entry form and any other value selects
              // the import form. For example, while AddType still holds its default,
              // IntegrationForm renders and ImportForm is not created.
              if (this.ViewModel.AddType == default(IntegrationAddType))
              {
                __builder4.OpenComponent<MelsaTra.Client.Integrations.Views.Components.IntegrationForm>(21);
                __builder4.AddComponentParameter(22, "ViewModel", this.ViewModel.IntegrationForm);
                __builder4.CloseComponent();
              }
              else
              {
                __builder4.OpenComponent<MelsaTra.Client.Integrations.Views.Components.IntegrationImportForm>(23);
                __builder4.AddComponentParameter(24, "ViewModel", this.ViewModel.ImportForm);
                __builder4.CloseComponent();
              }
            }));
            __builder3.CloseComponent();
          }));
          __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
    }

    [CascadingParameter]
    public MudDialogInstance DialogInstance { get; set; }

    protected override void OnParametersSet()
    {
        // Runs on every parameter update, so the view model always holds the current cascaded
        // instance; it is null when no dialog cascades one.
        this.ViewModel.DialogInstance = this.DialogInstance;
    }
}
