/*
 * Checks whether a newer version of the entry assembly exists and, if OpenNewArea is true, shows
 * an UpdateAvailableAreaViewModel holding the returned VersionInfo. The CheckUpdates setting is
 * read once in the constructor and decides whether AutoCheckUpdates runs. CheckAsync runs Check in
 * a task started by Task.Factory.StartNew.
 */
using System;
using System.Reflection;
using System.Threading.Tasks;
using System.Xml;
using QUAREFEN.Core.Client.Area;
using QUAREFEN.Core.Client.Versions.ViewModels;
using QUAREFEN.Core.Versions;

namespace QUAREFEN.Core.Client.Versions
{
	internal class UpdateService : IUpdateService
	{
		private readonly IAreaService areaService;
		private readonly bool autoCheckUpdates;

		public bool OpenNewArea { get; set; }

		public UpdateService(IAreaService areaService, ISettingsService settingsService)
		{
			OpenNewArea = true;
			this.areaService = areaService;
			var checkUpdates = settingsService.GetSection("CheckUpdates");
			// A missing section turns checking on; otherwise it is on only when the value equals
			// "True", ignoring case.
			autoCheckUpdates = checkUpdates == null || bool.TrueString.Equals(checkUpdates.Value, StringComparison.OrdinalIgnoreCase);
		}

		public void Check()
		{
			// Network and XML errors are swallowed, so a failed check shows nothing; other
			// exceptions propagate to the caller.
			try
			{
				AssemblyName name = Assembly.GetEntryAssembly().GetName();

				VersionInfo version = VersionChecker.Check(name.Name.Trim("QUAREFEN."), name.Version);

				if (version.IsNewer == true)
				{
					// ReSharper disable once PossibleInvalidOperationException
					if (OpenNewArea && version.IsNewer.Value)
						areaService.Show<UpdateAvailableAreaViewModel>().Version = version;
				}
			}
			catch (System.Net.WebException)
			{
			}
			catch (XmlException)
			{
			}
		}

		public Task CheckAsync()
		{
			return Task.Factory.StartNew(Check);
		}

		public async Task AutoCheckUpdates()
		{
			if (autoCheckUpdates)
				await CheckAsync();
		}
	}
}
