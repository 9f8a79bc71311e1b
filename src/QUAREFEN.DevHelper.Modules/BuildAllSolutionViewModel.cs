/*
 * One row of the build list: a solution file with a Build check box, a display name and a Status
 * string that the build screen updates while it works.
 */
using QUAREFEN.Core.Client;
using System.IO;

namespace QUAREFEN.DevHelper.Modules
{
    internal class BuildAllSolutionViewModel : ViewModel
    {
        private bool _Build;
        public bool Build
        {
            get
            {
                return _Build;
            }
            set
            {
                if (object.Equals(_Build, value))
                {
                    return;
                }
                _Build = value;
                RaisePropertyChanged("Build");
            }
        }
        public string Name { get; private set; }
        public string Path { get; private set; }
        public bool Ignored { get; }

        private string _Status;
        public string Status
        {
            get
            {
                return _Status;
            }
            set
            {
                if (object.Equals(_Status, value))
                {
                    return;
                }
                _Status = value;
                RaisePropertyChanged("Status");
            }
        }


        /// <summary>
        /// Uses the last path segment as the name, so src\App\App.sln gives App.sln.
        /// </summary>
        public BuildAllSolutionViewModel(string path, bool ignored = false) : this(new DirectoryInfo(path).Name, path, ignored)
        {
        }

        public BuildAllSolutionViewModel(string name, string path, bool ignored = false)
        {
            // Ignored solutions start unchecked with status Ignored, so a plain build skips them
            // unless the user checks them, and the continue command skips them while their Status
            // stays Ignored.
            Build = !ignored;
            Name = name;
            Path = path;
            Ignored = ignored;
            if (Ignored)
            {
                Status = "Ignored";
            }
        }
    }
}
