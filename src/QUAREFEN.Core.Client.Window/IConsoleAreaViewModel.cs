using System.Diagnostics;
using QUAREFEN.Core.Client.Area;

namespace QUAREFEN.Core.Client
{
    /// <summary>
    /// An area showing the output of a process.
    /// </summary>
    public interface IConsoleAreaViewModel : IAreaViewModel
    {
        Process AttachedProcess { get; }

        void Close();
    }
}
