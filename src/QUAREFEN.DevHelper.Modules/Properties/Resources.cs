/*
 * Exposes this assembly's localized strings as static properties. Every property goes through one
 * lazily created ResourceManager and passes the shared Culture value, so a single static setting
 * controls the language of all lookups. Each getter looks up its key again on every read; only the
 * manager itself is cached. In the code here, PasswordCommand uses EnterPassword for its prompt
 * and ActionViewModel uses ErrorOnActionExecute as an error caption.
 */
namespace QUAREFEN.DevHelper.Modules.Properties {
    /// <summary>
    /// The StronglyTypedResourceBuilder tool writes this class and rewrites all of it when it runs,
    /// so edits made by hand here do not last.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resources {
        
        /// <summary>
        /// Stays null until ResourceManager is first read; after that, every property shares this
        /// one instance.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Null by default; a null culture makes GetString use the calling thread's
        /// CurrentUICulture, so lookups follow the UI language unless Culture is set.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// Every member is static, so no instance is needed; the internal constructor keeps code
        /// outside the assembly from creating one.
        /// </summary>
        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The manager is created on first use rather than in a static constructor, so the
                // class costs nothing until a string is actually requested.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the embedded resource name in this assembly; if it
                    // does not, GetString throws MissingManifestResourceException instead of
                    // returning text.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QUAREFEN.DevHelper.Modules.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AddWorkspace {
            get {
                // Each string property follows this pattern: the key equals the property name, and
                // a renamed key without a matching property rename makes GetString return null.
                return ResourceManager.GetString("AddWorkspace", resourceCulture);
            }
        }
        
        public static string Browse {
            get {
                return ResourceManager.GetString("Browse", resourceCulture);
            }
        }
        
        public static string Build {
            get {
                return ResourceManager.GetString("Build", resourceCulture);
            }
        }
        
        public static string BuildActionConsoleTitle {
            get {
                return ResourceManager.GetString("BuildActionConsoleTitle", resourceCulture);
            }
        }
        
        public static string BuildAll {
            get {
                return ResourceManager.GetString("BuildAll", resourceCulture);
            }
        }
        
        public static string BuildContinue {
            get {
                return ResourceManager.GetString("BuildContinue", resourceCulture);
            }
        }
        
        public static string BuildSolution {
            get {
                return ResourceManager.GetString("BuildSolution", resourceCulture);
            }
        }
        
        public static string CheckForUpdates {
            get {
                return ResourceManager.GetString("CheckForUpdates", resourceCulture);
            }
        }
        
        public static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        public static string CommonSettings {
            get {
                return ResourceManager.GetString("CommonSettings", resourceCulture);
            }
        }
        
        public static string ConsoleTitle {
            get {
                return ResourceManager.GetString("ConsoleTitle", resourceCulture);
            }
        }
        
        public static string CopyToClipboardCommand {
            get {
                return ResourceManager.GetString("CopyToClipboardCommand", resourceCulture);
            }
        }
        
        public static string DeleteWorkspace {
            get {
                return ResourceManager.GetString("DeleteWorkspace", resourceCulture);
            }
        }
        
        /// <summary>
        /// PasswordCommand passes this string, along with its view model, to IMessageSystem.Show
        /// when it asks for a password.
        /// </summary>
        public static string EnterPassword {
            get {
                return ResourceManager.GetString("EnterPassword", resourceCulture);
            }
        }
        
        public static string ErrorCommandNotFound {
            get {
                return ResourceManager.GetString("ErrorCommandNotFound", resourceCulture);
            }
        }
        
        public static string ErrorCommandNotFoundTitle {
            get {
                return ResourceManager.GetString("ErrorCommandNotFoundTitle", resourceCulture);
            }
        }
        
        public static string ErrorDirectoryNotFound {
            get {
                return ResourceManager.GetString("ErrorDirectoryNotFound", resourceCulture);
            }
        }
        
        public static string ErrorDirectoryNotFoundTitle {
            get {
                return ResourceManager.GetString("ErrorDirectoryNotFoundTitle", resourceCulture);
            }
        }
        
        public static string ErrorMsBuildNotFound {
            get {
                return ResourceManager.GetString("ErrorMsBuildNotFound", resourceCulture);
            }
        }
        
        public static string ErrorMsBuildNotFoundTitle {
            get {
                return ResourceManager.GetString("ErrorMsBuildNotFoundTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// ActionViewModel uses this as the MessageBox caption when an instruction throws; the
        /// message text is the exception's own.
        /// </summary>
        public static string ErrorOnActionExecute {
            get {
                return ResourceManager.GetString("ErrorOnActionExecute", resourceCulture);
            }
        }
        
        public static string ErrorSolutionNotFound {
            get {
                return ResourceManager.GetString("ErrorSolutionNotFound", resourceCulture);
            }
        }
        
        public static string ErrorSolutionNotFoundTitle {
            get {
                return ResourceManager.GetString("ErrorSolutionNotFoundTitle", resourceCulture);
            }
        }
        
        public static string HelpToolTip {
            get {
                return ResourceManager.GetString("HelpToolTip", resourceCulture);
            }
        }
        
        public static string IgnoreBuildErrors {
            get {
                return ResourceManager.GetString("IgnoreBuildErrors", resourceCulture);
            }
        }
        
        public static string LauncherTitle {
            get {
                return ResourceManager.GetString("LauncherTitle", resourceCulture);
            }
        }
        
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        public static string NewWorkspace {
            get {
                return ResourceManager.GetString("NewWorkspace", resourceCulture);
            }
        }
        
        public static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }
        
        public static string Path {
            get {
                return ResourceManager.GetString("Path", resourceCulture);
            }
        }
        
        public static string SearchingSolutions {
            get {
                return ResourceManager.GetString("SearchingSolutions", resourceCulture);
            }
        }
        
        public static string SelectAll {
            get {
                return ResourceManager.GetString("SelectAll", resourceCulture);
            }
        }
        
        public static string SelectNone {
            get {
                return ResourceManager.GetString("SelectNone", resourceCulture);
            }
        }

        public static string Settings {
            get {
                return ResourceManager.GetString("Settings", resourceCulture);
            }
        }
        
        public static string SettingsToolTip {
            get {
                return ResourceManager.GetString("SettingsToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is spelled exactly as the property name, so correcting the spelling in only one
        /// of the two places breaks the lookup.
        /// </summary>
        public static string SolutionBuilded {
            get {
                return ResourceManager.GetString("SolutionBuilded", resourceCulture);
            }
        }
        
        public static string SolutionsFailed {
            get {
                return ResourceManager.GetString("SolutionsFailed", resourceCulture);
            }
        }
        
        public static string SolutionsFound {
            get {
                return ResourceManager.GetString("SolutionsFound", resourceCulture);
            }
        }
        
        public static string Username {
            get {
                return ResourceManager.GetString("Username", resourceCulture);
            }
        }
        
        public static string Workspaces {
            get {
                return ResourceManager.GetString("Workspaces", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like every getter above, this reads through resourceCulture at call time, so a UI that
        /// caches the string will not follow a later Culture change.
        /// </summary>
        public static string WorkspacesTitle {
            get {
                return ResourceManager.GetString("WorkspacesTitle", resourceCulture);
            }
        }
    }
}
