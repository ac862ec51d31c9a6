/*
 * Renders a dialog for uploading an icon for one integration: a file-upload area bound to the view
 * model's FileUploader, plus Cancel and Upload buttons wired to the view model's commands. The
 * integration id arrives as a parameter and the MudBlazor dialog instance as a cascading value,
 * and both are copied onto the view model before each render. While the view model reports
 * IsProcessing, the Upload button is disabled and shows a spinner beside its label.
 */
using System;
using MelsaTra.Client.Core.MVVM.Abstraction;
using MelsaTra.Client.Core.MVVM.Extensions;
using MelsaTra.Client.Integrations.ViewModels.Dialogs;
using Microsoft.AspNetCore.Components;
using MudBlazor;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MelsaTra.Client.Components.Shared.Views;

namespace MelsaTra.Client.Integrations.Views.Dialogs;

public class UploadIcon : ViewBase<UploadIconDialogViewModel>
{
    /// <summary>
    /// Set by whoever opens the dialog; it reaches the view model only through OnParametersSet.
    /// </summary>
    [Parameter] public Guid IntegrationId { get; set; }
    
    /// <summary>
    /// Supplied by the enclosing MudBlazor dialog as a cascading value rather than passed
    /// explicitly, and it stays null if the component is rendered outside a dialog.
    /// </summary>
    [CascadingParameter] public MudDialogInstance DialogInstance { get; set; }
    
    /// <summary>
    /// Runs after parameters are assigned and before rendering, and again whenever parameters are
    /// set anew. This keeps the view model holding the latest id and dialog instance rather than
    /// only the first ones.
    /// </summary>
    protected override void OnParametersSet()
    {
        ViewModel.IntegrationId = IntegrationId;
        ViewModel.DialogInstance = DialogInstance;
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
    __builder.OpenComponent<MudDialog>(0);
    // Focus moves to the first focusable element inside the dialog when it opens.
    __builder.AddComponentParameter(1, "DefaultFocus", 
    global::MudBlazor.DefaultFocus.FirstChild);
    __builder.AddAttribute(2, "DialogContent", 
    (RenderFragment)((__builder2) => {
        __builder2.OpenComponent<MudGrid>(3);
        __builder2.AddComponentParameter(4, "Class", 
        "flex-grow-1");
        __builder2.AddAttribute(5, "ChildContent", 
        (RenderFragment)((__builder3) => {
            __builder3.OpenComponent<MudItem>(6);
            __builder3.AddComponentParameter(7, "xs", 
            12);
            __builder3.AddAttribute(8, "ChildContent", 
            (RenderFragment)((__builder4) => {
                // The uploader is its own view, bound to the FileUploader view model that this
                // dialog's view model exposes.
                __builder4.OpenComponent<FileUploader>(9);
                __builder4.AddComponentParameter(10, "ViewModel", 
                this.ViewModel.FileUploader);
                __builder4.CloseComponent();
            }
            )
            );
            __builder3.CloseComponent();
            __builder3.AddMarkupContent(11, "\r\n            ");
            __builder3.OpenComponent<MudItem>(12);
            __builder3.AddComponentParameter(13, "xs", 
            12);
            // justify-end pushes the two buttons to the right edge of their row.
            __builder3.AddComponentParameter(14, "Class", 
            "d-flex justify-end");
            __builder3.AddAttribute(15, "ChildContent", 
            (RenderFragment)((__builder4) => {
                __builder4.OpenComponent<MudButton>(16);
                // Cancel is never disabled, so it stays clickable during an upload; what happens
                // then is up to the view model's command.
                __builder4.AddComponentParameter(17, "OnClick", 
                EventCallback.Factory.Create<MouseEventArgs>(this, () => this.ViewModel.CancelCommand.HandleExecute(null)));
                __builder4.AddAttribute(18, "ChildContent", 
                (RenderFragment)((__builder5) => {
                    __builder5.AddContent(19, this.ViewModel.Localizer[
                    "Cancel"
                    ]);
                }
                )
                );
                __builder4.CloseComponent();
                __builder4.AddMarkupContent(20, "\r\n                ");
                __builder4.OpenComponent<MudButton>(21);
                __builder4.AddComponentParameter(22, "Class", 
                "ml-2");
                // Disabling on IsProcessing keeps a second click from starting another upload
                // while one is under way.
                __builder4.AddComponentParameter(23, "Disabled", 
                this.ViewModel.IsProcessing);
                __builder4.AddComponentParameter(24, "OnClick", 
                EventCallback.Factory.Create<MouseEventArgs>(this, () => this.ViewModel.UploadFileCommand.HandleExecute(null)));
                __builder4.AddComponentParameter(25, "Variant", 
                global::MudBlazor.Variant.Filled);
                __builder4.AddComponentParameter(26, "Color", 
                global::MudBlazor.Color.Primary);
                __builder4.AddComponentParameter(27, "Size", 
                global::MudBlazor.Size.Large);
                __builder4.AddAttribute(28, "ChildContent", 
                (RenderFragment)((__builder5) => {
                    // Both branches show the same localized label; the processing branch only adds
                    // a small indeterminate spinner before it, so only the spinner appears and
                    // disappears.
                    if (this.ViewModel.IsProcessing)
                    {
                        __builder5.OpenComponent<MudProgressCircular>(29);
                        __builder5.AddComponentParameter(30, "Class", 
                        "ms-n1");
                        __builder5.AddComponentParameter(31, "Size", 
                        global::MudBlazor.Size.Small);
                        __builder5.AddComponentParameter(32, "Indeterminate", 
                        true);
                        __builder5.CloseComponent();
                        __builder5.AddMarkupContent(33, "\r\n                        ");
                        __builder5.OpenComponent<MudText>(34);
                        __builder5.AddComponentParameter(35, "Class", 
                        "ms-2");
                        __builder5.AddAttribute(36, "ChildContent", 
                        (RenderFragment)((__builder6) => {
                            __builder6.AddContent(37, this.ViewModel.Localizer[
                            "Upload"
                            ]);
                        }
                        )
                        );
                        __builder5.CloseComponent();
                    }
                    else
                    {
                        __builder5.OpenComponent<MudText>(38);
                        __builder5.AddAttribute(39, "ChildContent", 
                        (RenderFragment)((__builder6) => {
                            __builder6.AddContent(40, this.ViewModel.Localizer[
                            "Upload"
                            ]);
                        }
                        )
                        );
                        __builder5.CloseComponent();
                    }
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
