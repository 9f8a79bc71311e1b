/*
 * Builds mirroring pairs from an instruction XML element and, when executed, shows the file
 * mirroring screen, hands it the pairs and starts watching. Parse must run before Execute, or no
 * folders are watched.
 */
namespace QUAREFEN.DevHelper.FileSync
{
  using System.Collections.Generic;
  using System.Xml.Linq;
  using Core;
  using Core.Client.Area;
  using Core.DataAccess;
  using Core.Language;

  public class FileSyncInstruction : IInstruction
  {
    private readonly IAreaService areaService;

    private readonly List<FileSync> paths;

    public FileSyncInstruction(IAreaService areaService)
    {
      this.areaService = areaService;

      this.paths = new List<FileSync>();
    }

    public IInstruction Parse(XElement instructionElement)
    {
      foreach (XElement element in instructionElement.Elements("Path"))
      {
        string from = element.GetString("From");
        string to = element.GetString("To");

        FileSync path = new FileSync(from, to);

        // Each Filter child's text becomes one filename ending; a Path with no Filter children
        // copies nothing.
        element.Elements("Filter").ForEach(x => path.Filter.Add(x.Value));

        this.paths.Add(path);
      }

      return this;
    }

    public void Execute()
    {
      FileSyncAreaViewModel viewModel = this.areaService.Show<FileSyncAreaViewModel>();
      // Pairs are added before StartWatching, since only pairs already in Paths get started.
      this.paths.ForEach(viewModel.Paths.Add);

      viewModel.StartWatching();
    }
  }
}
