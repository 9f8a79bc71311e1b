/*
 * Screen model showing a log of file mirroring activity. StartWatching starts each FileSync in
 * Paths once and subscribes to its events, each handler adding a timestamped line to LogEntries;
 * changed paths are shown relative to their source folder.
 */
namespace QUAREFEN.DevHelper.FileSync
{
  using System;
  using System.Collections.ObjectModel;
  using QUAREFEN.Core;
  using QUAREFEN.Core.Client;
  using QUAREFEN.Core.Client.Area;
  using Properties;

  public class FileSyncAreaViewModel : AreaViewModel
  {
    /// <summary>
    /// Set by the first StartWatching call, so later calls neither restart watchers nor attach
    /// handlers twice; FileSync objects added to Paths afterwards are never started.
    /// </summary>
    private bool isRunning;

    public ObservableCollection<FileSync> Paths
    {
      get;
    }

    public ObservableCollection<string> LogEntries
    {
      get;
    }

    public FileSyncAreaViewModel()
    {
      this.Title = Resources.Title;
      this.Paths = new ObservableCollection<FileSync>();
      this.LogEntries = ObservableCollectionExtension.Create<string>();
    }

    public override Uri GetResources()
    {
      return PackUri.Create(this, @"/FileSyncView.xaml");
    }

    public void StartWatching()
    {
      if (this.isRunning)
      {
        return;
      }

      this.isRunning = true;

      this.Paths.ForEach(this.StartWatching);
    }

    private void StartWatching(FileSync path)
    {
      path.StartWatch();
      path.Changed += this.Changed;
      path.Created += this.Created;
      path.Error += this.Error;
    }

    private void Changed(object sender, EventArgs<string> args)
    {
      FileSync path = (FileSync)sender;

      // Removing the source folder text leaves the part below it, e.g. "C:\src\bin\a.dll" with
      // From "C:\src" gives "\bin\a.dll".
      string relative = args.Value.Replace(path.From, string.Empty);

      string entry = string.Format(Resources.ChangedFormatter, DateTime.Now, relative);

      this.LogEntries.Add(entry);
    }

    private void Created(object sender, EventArgs<string> args)
    {
      FileSync path = (FileSync)sender;

      string relative = args.Value.Replace(path.From, string.Empty);

      string entry = string.Format(Resources.CreatedFormatter, DateTime.Now, relative);

      this.LogEntries.Add(entry);
    }

    private void Error(object sender, EventArgs<string> args)
    {
      string entry = string.Format(Resources.ErrorFormatter, DateTime.Now, args.Value);

      this.LogEntries.Add(entry);
    }
  }
}
