/*
 * Finds every solution file under each given root folder, searching recursively. Solutions that
 * lie under a folder whose devhelper.config holds an Ignore element are marked as ignored. Missing
 * roots are reported in a message box and skipped, and the search goes on with the next root.
 */
using QUAREFEN.Core.DataAccess;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Linq;

namespace QUAREFEN.DevHelper.Modules
{
    internal class SolutionSearcher : ISolutionSearcher
    {
        public IEnumerable<BuildAllSolutionViewModel> Search(IEnumerable<string> paths)
        {
            List<BuildAllSolutionViewModel> solutions = new List<BuildAllSolutionViewModel>();

            foreach (string path in paths)
            {
                if (!Directory.Exists(path))
                {
                    MessageBox.Show(string.Format(Properties.Resources.ErrorDirectoryNotFound, path), Properties.Resources.ErrorDirectoryNotFoundTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                    continue;
                }

                List<string> ignoreFolders = new List<string>();
                foreach (string configFile in Directory.GetFiles(path, "devhelper.config", SearchOption.AllDirectories))
                {
                    if (XmlHelper.Exists(XElement.Load(configFile), "Ignore"))
                    {
                        // The trailing backslash makes the prefix test match whole folder names,
                        // so an ignored Lib folder does not also cover Library.
                        ignoreFolders.Add(Path.GetDirectoryName(configFile)+"\\");
                    }
                }

                foreach (string foundSolution in Directory.GetFiles(path, "*.sln", SearchOption.AllDirectories))
                {
                    // Because matching is by path prefix, ignoring covers every solution in the
                    // config's folder and in all its subfolders.
                    bool ignored = ignoreFolders.Any(x => foundSolution.StartsWith(x));
                    solutions.Add(new BuildAllSolutionViewModel(foundSolution, ignored));
                }
            }

            return solutions;
        }
    }
}
