/*
 * Renders one integration as a card inside a responsive grid cell, with an avatar, the name and a
 * status chip in the header, the description in the body and a single action button at the bottom.
 * Every value shown comes from the view model handed in by the parent list. The button click
 * passes the card's own integration to the view model's click command, so the card keeps no state
 * of its own.
 */
using System.ComponentModel;
using MelsaTra.Client.Components.Shared.Views;
using MelsaTra.Client.Core.MVVM.Abstraction;
using MelsaTra.Client.Core.MVVM.Extensions;
using MelsaTra.Client.Integrations.Interfaces;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace MelsaTra.Client.Integrations.Views.Components;

public class IntegrationCard : ChildViewBase<IIntegrationCardViewModel>
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
    // The cell spans the full 12-column row at extra-small and small widths and 4 columns from
    // medium up, so three cards share a row there (12 / 4 = 3).
    __builder.OpenComponent<MudItem>(0);
    __builder.AddComponentParameter(1, "xs", 
    12);
    __builder.AddComponentParameter(2, "sm", 
    12);
    __builder.AddComponentParameter(3, "md", 
    4);
    __builder.AddAttribute(4, "ChildContent", 
    (RenderFragment)((__builder2) => {
        __builder2.OpenComponent<MudCard>(5);
        __builder2.AddAttribute(6, "ChildContent", 
        (RenderFragment)((__builder3) => {
            __builder3.OpenComponent<MudCardHeader>(7);
            __builder3.AddAttribute(8, "CardHeaderAvatar", 
            (RenderFragment)((__builder4) => {
                // The avatar takes the icon URL from the card view model, but the name and color
                // from the integration itself.
                __builder4.OpenComponent<Avatar>(9);
                __builder4.AddComponentParameter(10, "IconUrl", 
                this.ViewModel.IconUrl);
                __builder4.AddComponentParameter(11, "Name", 
                this.ViewModel.Integration.Name);
                __builder4.AddComponentParameter(12, "Color", 
                this.ViewModel.Integration.Color);
                __builder4.CloseComponent();
            }
            )
            );
            __builder3.AddAttribute(13, "CardHeaderContent", 
            (RenderFragment)((__builder4) => {
                __builder4.OpenComponent<MudText>(14);
                __builder4.AddComponentParameter(15, "Typo", 
                global::MudBlazor.Typo.h5);
                __builder4.AddAttribute(16, "ChildContent", 
                (RenderFragment)((__builder5) => {
                    __builder5.AddContent(17, this.ViewModel.Integration.Name);
                }
                )
                );
                __builder4.CloseComponent();
            }
            )
            );
            __builder3.AddAttribute(18, "CardHeaderActions", 
            (RenderFragment)((__builder4) => {
                // The status chip's color, icon and text are all read from the view model, which
                // decides them; the card only places the chip in the header actions slot.
                __builder4.OpenComponent<MudChip<string>>(19);
                __builder4.AddComponentParameter(20, "Color", 
                this.ViewModel.StatusColor);
                __builder4.AddComponentParameter(21, "Icon", 
                this.ViewModel.StatusIcon);
                __builder4.AddAttribute(22, "ChildContent", 
                (RenderFragment)((__builder5) => {
                    __builder5.AddContent(23, this.ViewModel.StatusName);
                }
                )
                );
                __builder4.CloseComponent();
            }
            )
            );
            __builder3.CloseComponent();
            // These markup strings hold only whitespace between the header, content and actions
            // sections.
            __builder3.AddMarkupContent(24, "\r\n        ");
            __builder3.OpenComponent<MudCardContent>(25);
            __builder3.AddAttribute(26, "ChildContent", 
            (RenderFragment)((__builder4) => {
                __builder4.OpenComponent<MudText>(27);
                // The integration-card-text class lets a stylesheet target the description, and
                // body1 sets its typography.
                __builder4.AddComponentParameter(28, "Class", 
                "integration-card-text");
                __builder4.AddComponentParameter(29, "Typo", 
                global::MudBlazor.Typo.body1);
                __builder4.AddAttribute(30, "ChildContent", 
                (RenderFragment)((__builder5) => {
                    __builder5.AddContent(31, this.ViewModel.Integration.Description);
                }
                )
                );
                __builder4.CloseComponent();
            }
            )
            );
            __builder3.CloseComponent();
            __builder3.AddMarkupContent(32, "\r\n        ");
            __builder3.OpenComponent<MudCardActions>(33);
            __builder3.AddAttribute(34, "ChildContent", 
            (RenderFragment)((__builder4) => {
                __builder4.OpenComponent<MudButton>(35);
                // The button's inline style and its label both come from the view model, so they
                // can differ per integration without changes here.
                __builder4.AddComponentParameter(36, "Size", 
                global::MudBlazor.Size.Large);
                __builder4.AddComponentParameter(37, "Style", 
                this.ViewModel.ButtonStyle);
                // The click passes the integration as the command parameter, so the command
                // receives the entity directly rather than reading it back from the view.
                __builder4.AddComponentParameter(38, "OnClick", 
                EventCallback.Factory.Create<MouseEventArgs>(this, () => this.ViewModel.ClickCommand.HandleExecute(this.ViewModel.Integration)));
                __builder4.AddAttribute(40, "ChildContent", 
                (RenderFragment)((__builder5) => {
                    __builder5.AddContent(41, this.ViewModel.ButtonText);
                }
                )
                );
                __builder4.CloseComponent();
            }
            )
            );
            __builder3.CloseComponent();
        }
        )
        );
        __builder2.CloseComponent();
    }
    )
    );
    __builder.CloseComponent();
    }
}
