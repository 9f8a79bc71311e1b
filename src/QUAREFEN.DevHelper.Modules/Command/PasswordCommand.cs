/*
 * Asks for a password through the injected message system and returns what was typed. Each Execute
 * call builds a new dialog view model with a fixed default username. It reads the password only
 * after Show returns.
 */
using QUAREFEN.Core.Client;
using QUAREFEN.DevHelper.Modules.ViewModels;
using QUAREFEN.DevHelper.Modules.Properties;

namespace QUAREFEN.DevHelper.Modules.Command {
    /// <summary>
    /// Asks the user for a password.
    /// Returns null if canceled.
    /// </summary>
    class PasswordCommand : IParseableCommand {
        private readonly IMessageSystem messageSystem;


        public string Name => "PASSWORD";


        public PasswordCommand(IMessageSystem messageSystem) {
            this.messageSystem = messageSystem;
        }


        public string Execute() {
            PasswordCommandViewModel viewModel = new PasswordCommandViewModel(@"EXAMPLE\user.name");
            MessageResult mr = messageSystem.Show(viewModel, Resources.EnterPassword);

            // Any result other than OK yields null, so callers must treat null as cancellation;
            // the username the user may have edited is never returned.
            return (mr == MessageResult.OK) ? viewModel.Password : null;
        }
    }
}
