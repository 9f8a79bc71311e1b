using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Input;
using JetBrains.Annotations;
using QUAREFEN.Core.Client.Area;
using QUAREFEN.Core.Client.Versions.Properties;
using QUAREFEN.Core.Versions;

namespace QUAREFEN.Core.Client.Versions.ViewModels
{
	/// <summary>
	/// Panel shown by UpdateService when a newer version is found.
	/// </summary>
	public class UpdateAvailableAreaViewModel : AreaViewModel
	{
		private VersionInfo _NOTUSE_Version;

		/// <summary>
		/// Die Version.
		/// </summary>
		[NotNull]
		public VersionInfo Version
		{
			[DebuggerStepThrough] get { return _NOTUSE_Version; }
			// The setter dereferences the value, so assigning null throws. The header, description
			// and URI are copied here and announced, as the panel is already shown when it is set.
			set
			{
				_NOTUSE_Version = value;

				VersionHeader = string.Format(Resources.NewVersionAvailableHeader, Version.Version, Version.Date);
				VersionDescription = Version.Description;
				VersionUpdateUri = Version.UpdateUri;
				RaisePropertyChanged(nameof(VersionHeader));
				RaisePropertyChanged(nameof(VersionDescription));
				RaisePropertyChanged(nameof(VersionUpdateUri));
			}
		}

		public string VersionHeader { get; private set; }
		public string VersionDescription { get; private set; }
		public Uri VersionUpdateUri { get; private set; }

		public ICommand OpenDownloadPageCommand { get; }

		/// <summary>
		/// Initialisiert eine Instanz der <see cref="UpdateAvailableAreaViewModel"/> Klasse.
		/// </summary>
		public UpdateAvailableAreaViewModel()
		{
			Title = Resources.NewVersionAvailableTitle;

			OpenDownloadPageCommand = new AsyncCommand(OpenDownloadPage);
		}

		public override Uri GetResources()
		{
			return PackUri.Create(this, "/Views/UpdateAvailableAreaView.xaml");
		}

		private void OpenDownloadPage()
		{
			// Reads the URI from Version, so this throws if Version was never set.
			Uri uri = Version.UpdateUri;
			if (uri == null || !uri.IsAbsoluteUri ||
				(uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
				return;

			Process.Start(uri.AbsoluteUri);
		}
	}
}
