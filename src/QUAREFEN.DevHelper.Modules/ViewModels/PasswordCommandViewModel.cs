/*
 * Holds the username and password entered in the password prompt; the username can start from a
 * default.
 */
namespace QUAREFEN.DevHelper.Modules.ViewModels {
    class PasswordCommandViewModel {
        public string Username { get; set; }

        public string Password { get; set; }


        public PasswordCommandViewModel(string defaultUserName = null) {
            Username = defaultUserName;
        }
    }
}
