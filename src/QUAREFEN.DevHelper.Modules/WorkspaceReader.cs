/*
 * Turns the Workspaces settings element into Workspace models, one per child element, and requires
 * Name and Path children in each.
 */
using QUAREFEN.Core;
using QUAREFEN.DevHelper.Modules.Models;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;

namespace QUAREFEN.DevHelper.Modules
{
    internal class WorkspaceReader : IWorkspaceReader
    {
        public List<Workspace> Read(XElement workspacesElement)
        {
            // A missing section is an error rather than an empty list, so a config without a
            // Workspaces section makes callers get an XmlException.
            if (workspacesElement == null)
            {
                throw new XmlException("No workspace found");
            }
            List<Workspace> workspaces = new List<Workspace>();
            // Child element names are not checked, so any child counts as a workspace, and the
            // first child lacking Name or Path aborts the whole read.
            foreach (XElement workspaceElement in workspacesElement.Elements())
            {
                XElement nameElement = workspaceElement.Element("Name");
                if (nameElement == null)
                {
                    throw new XmlException("Workspace Name not found");
                }
                XElement pathElement = workspaceElement.Element("Path");
                if (pathElement == null)
                {
                    throw new XmlException("Workspace Path not found");
                }
                workspaces.Add(new Workspace(nameElement.Value, pathElement.Value));
            }
            return workspaces;
        }
    }
}
