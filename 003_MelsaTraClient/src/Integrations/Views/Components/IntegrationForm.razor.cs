using MelsaTra.Client.Core.MVVM.Abstraction;
using MelsaTra.Client.Integrations.Interfaces;

namespace MelsaTra.Client.Integrations.Views.Components;

public partial class IntegrationForm
    : ChildViewBase<IIntegrationFormViewModel>
{
}
