/*
 * Contract for finding solutions under a set of paths, one view model per result.
 */
using System.Collections.Generic;

namespace QUAREFEN.DevHelper.Modules {
    interface ISolutionSearcher {
        IEnumerable<BuildAllSolutionViewModel> Search(IEnumerable<string> paths);
    }
}
