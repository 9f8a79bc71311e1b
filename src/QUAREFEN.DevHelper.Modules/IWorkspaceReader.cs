/*
 * Contract for reading the list of workspaces out of a settings XML element.
 */
using QUAREFEN.DevHelper.Modules.Models;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QUAREFEN.DevHelper.Modules {
    public interface IWorkspaceReader {
        List<Workspace> Read(XElement settingsElement);
    }
}
