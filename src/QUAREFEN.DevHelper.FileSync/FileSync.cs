/*
 * Mirrors files from a source folder tree into a target folder as they change. StartWatch makes a
 * watcher whose change and rename events each go to a pool task. That task drops paths under the
 * target folder or matching no filter, raises Changed, then copies the file with retries. Each
 * failure is logged and reported through Error.
 */
namespace QUAREFEN.DevHelper.FileSync
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using System.Threading;
  using System.Threading.Tasks;
  using QUAREFEN.Core;

  public class FileSync
  {
    private FileSystemWatcher watcher;

    /// <summary>
    /// Raised with the full source path before copying starts, so it fires even when every copy
    /// attempt fails.
    /// </summary>
    public EventHandler<EventArgs<string>> Changed;

    public EventHandler<EventArgs<string>> Created;

    public EventHandler<EventArgs<string>> Error;

    public string From
    {
      get;
    }

    public string To
    {
      get;
    }

    /// <summary>
    /// Filename endings with any "*" removed before matching, so "*.dll" matches any path ending in
    /// ".dll"; an empty list lets no file through.
    /// </summary>
    public List<string> Filter
    {
      get;
    }

    public FileSync(string from, string to)
    {
      this.From = from;
      this.To = to;
      this.Filter = new List<string>();
    }

    public void StartWatch()
    {
      this.watcher = new FileSystemWatcher(this.From);
      this.watcher.IncludeSubdirectories = true;
      this.watcher.Changed += this.OnChanged;
      this.watcher.Renamed += this.OnChanged;
      this.watcher.EnableRaisingEvents = true;
    }

    private void OnChanged(object sender, FileSystemEventArgs args)
    {
      Task.Factory.StartNew(() => this.OnChangedAsync(sender, args));
    }

    private void OnChangedAsync(object sender, FileSystemEventArgs args)
    {
      try
      {
        // Skips files inside the target folder, which would otherwise be copied again when the
        // target sits under the source.
        if (args.FullPath.StartsWith(this.To + @"\"))
        {
          return;
        }

        if (this.Filter.All(x => !args.FullPath.EndsWith(x.Replace("*", string.Empty))))
        {
          return;
        }

        this.Changed?.Invoke(this, new EventArgs<string>(args.FullPath));

        this.CopyFrom(args.Name, args.FullPath, 5);
      }
      catch (Exception ex)
      {
        Logger.Error(ex, null, LogTarget.File);
        this.Error?.Invoke(this, new EventArgs<string>(ex.Message));
      }
    }

    private void CopyFrom(string relativePath, string fullPath, int retries)
    {
      int sleepTime = 1000;

      // Makes retries attempts; with 5, failures wait 1, 2, 4, 8 and 16 seconds.
      for (int i = retries - 1; i >= 0; i--)
      {
        try
        {
          this.CopyFrom(relativePath, fullPath);
          break;
        }
        catch (Exception ex)
        {
          Logger.Error(ex, null, LogTarget.File);
          this.Error?.Invoke(this, new EventArgs<string>(ex.Message));
        }

        Thread.Sleep(sleepTime);
        sleepTime *= 2;
      }
    }

    private void CopyFrom(string relativePath, string fullPath)
    {
      // The first folder of the relative path is dropped: "bin\Debug\a.dll" becomes
      // "\Debug\a.dll", while a file directly in the source folder keeps its name.
      relativePath = relativePath.TrimStart('\\');

      int toRemove = relativePath.IndexOf(@"\", StringComparison.Ordinal);

      if (toRemove > 0)
      {
        relativePath = relativePath.Substring(toRemove, relativePath.Length - toRemove);
      }

      string target = PathNavigator.Combine(this.To, relativePath);

      // A sub-folder that is new under the source folder is made under the target folder.
      Directory.CreateDirectory(Path.GetDirectoryName(target));

      // Opening without sharing fails while another process holds the file, which the retries wait
      // out.
      using (FileStream source = new FileStream(fullPath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
      {
        using (FileStream targetStream = new FileStream(target, FileMode.Create))
        {
          source.CopyTo(targetStream);
        }
      }
    }
  }
}
