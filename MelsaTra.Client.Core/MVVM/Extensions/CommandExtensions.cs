using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;

namespace MelsaTra.Client.Core.MVVM.Extensions;

public static class CommandExtensions
{
    /// <summary>
    /// Runs the command when it can execute, awaiting an async one; a null command does nothing.
    /// </summary>
    public static async Task HandleExecute(this ICommand? command, object? parameter)
    {
        if (command is null || !command.CanExecute(parameter)) return;
        if (command is IAsyncRelayCommand asyncCommand)
        {
            await asyncCommand.ExecuteAsync(parameter);
            return;
        }
        command.Execute(parameter);
    }
}
