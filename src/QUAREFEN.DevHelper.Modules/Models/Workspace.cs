/*
 * Model pairing a workspace name with a path; both stay writable after construction.
 */
namespace QUAREFEN.DevHelper.Modules.Models {
    public class Workspace {

        public string Name { get; set; }

        public string Path { get; set; }


        public Workspace(string name, string path) {
            Path = path;
            Name = name;
        }
    }
}
