/*
 * View model for an area that checks whether a newer version of the entry assembly exists and
 * shows the result. Parse reads the area's XML options. OnShow runs Check when AutoCheck is on,
 * and RetryUpdateCommand runs Check again. Check clears the status flags, sets one of
 * UpdateAvailable, UpdateNotAvailable or UpdateFailed, and clears UpdateChecking at the end, so
 * the view can bind to each flag. OpenDownloadPageCommand opens the stored update URI only when it
 * is an absolute http or https address.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Xml.Linq;
using JetBrains.Annotations;
using QUAREFEN.Core.Client.Area;
using QUAREFEN.Core.Client.Versions.Properties;
using QUAREFEN.Core.DataAccess;
using QUAREFEN.Core.Versions;

namespace QUAREFEN.Core.Client.Versions
{
	public class UpdateAreaViewModel : AreaViewModel
	{
		private bool autoClose;
		/// <summary>
		/// When true, Check also writes each stage of the check into Title, from checking to its
		/// outcome.
		/// </summary>
		private bool showStatusInTitle;

		/// <summary>
		/// Automatik prüfen. 
		/// </summary>
		public bool AutoCheck { get; set; }

		private object _NOTUSE_UpdateError;

		public object UpdateError
		{
			[DebuggerStepThrough] get { return _NOTUSE_UpdateError; }
			private set
			{
				// Setters return early on an unchanged value, so PropertyChanged is raised only
				// when the value really changes; the other backing properties follow the same
				// pattern.
				if (Equals(_NOTUSE_UpdateError, value)) return;
				_NOTUSE_UpdateError = value;
				RaisePropertyChanged();
			}
		}

		private bool _NOTUSE_UpdateChecking;

		/// <summary>
		/// Gibt an dass nach Updates gesucht wird.
		/// </summary>
		public bool UpdateChecking
		{
			[DebuggerStepThrough] get { return _NOTUSE_UpdateChecking; }
			private set
			{
				if (Equals(_NOTUSE_UpdateChecking, value)) return;
				_NOTUSE_UpdateChecking = value;
				RaisePropertyChanged();
			}
		}

		private bool _NOTUSE_UpdateFailed;

		public bool UpdateFailed
		{
			[DebuggerStepThrough] get { return _NOTUSE_UpdateFailed; }
			private set
			{
				if (Equals(_NOTUSE_UpdateFailed, value)) return;
				_NOTUSE_UpdateFailed = value;
				RaisePropertyChanged();
			}
		}

		private bool _NOTUSE_UpdateAvailable;

		public bool UpdateAvailable
		{
			[DebuggerStepThrough] get { return _NOTUSE_UpdateAvailable; }
			private set
			{
				if (Equals(_NOTUSE_UpdateAvailable, value)) return;
				_NOTUSE_UpdateAvailable = value;
				RaisePropertyChanged();
			}
		}

		private bool _NOTUSE_UpdateNotAvailable;

		public bool UpdateNotAvailable
		{
			[DebuggerStepThrough] get { return _NOTUSE_UpdateNotAvailable; }
			private set
			{
				if (Equals(_NOTUSE_UpdateNotAvailable, value)) return;
				_NOTUSE_UpdateNotAvailable = value;
				RaisePropertyChanged();
			}
		}

		private string _NOTUSE_VersionHeader;

		public string VersionHeader
		{
			[DebuggerStepThrough] get { return _NOTUSE_VersionHeader; }
			private set
			{
				if (_NOTUSE_VersionHeader == value) return;
				_NOTUSE_VersionHeader = value;
				RaisePropertyChanged();
			}
		}

		private string _NOTUSE_VersionDescription;

		public string VersionDescription
		{
			[DebuggerStepThrough] get { return _NOTUSE_VersionDescription; }
			private set
			{
				if (_NOTUSE_VersionDescription == value) return;
				_NOTUSE_VersionDescription = value;
				RaisePropertyChanged();
			}
		}

		private Uri _NOTUSE_VersionUpdateUri;

		/// <summary>
		/// Gets the version update URI.
		/// </summary>
		/// <value>
		/// Die Versions Update Uri.
		/// </value>
		public Uri VersionUpdateUri
		{
			[DebuggerStepThrough] get { return _NOTUSE_VersionUpdateUri; }
			private set
			{
				// Uri's == operator compares the addresses, so assigning an equal Uri instance
				// raises no change.
				if (_NOTUSE_VersionUpdateUri == value) return;
				_NOTUSE_VersionUpdateUri = value;
				RaisePropertyChanged();
			}
		}

		/// <summary>
		/// Gibt einen Befehl zurück, der ein Update erneut versucht.
		/// </summary>
		public TaskCommand RetryUpdateCommand { get; }

		/// <summary>
		/// Gibt einen Befehl zurück, der die Seite zum Download im zugeordneten Browser aufruft.
		/// </summary>
		/// <value>
		/// Ein Befehl.
		/// </value>
		public ICommand OpenDownloadPageCommand { get; }

		public bool ShowHeader { get; set; }

		/// <summary>
		/// Initialisiert eine Instanz der <see cref="UpdateAreaViewModel"/> Klasse.
		/// </summary>
		public UpdateAreaViewModel()
		{
			ShowHeader = true;
			Title = Resources.Update;

			// Retrying reuses Check, which clears the previous flags before it looks again.
			RetryUpdateCommand = new TaskCommand(Check);
			OpenDownloadPageCommand = new AsyncCommand(OpenDownloadPage);
		}

		public override void Parse(XElement areaElement)
		{
			base.Parse(areaElement);

			// Parse must run before the area is shown: OnShow reads AutoCheck, and Check reads the
			// title option.
			AutoCheck = areaElement.TryGetBool("AutoCheck", true);
			autoClose = areaElement.TryGetBool("AutoClose");
			showStatusInTitle = areaElement.TryGetBool("ShowStatusInTitle");
		}

		public override Uri GetResources()
		{
			return PackUri.Create(this, "/UpdateArea/UpdateAreaView.xaml");
		}

		/// <summary>
		/// The await hands control back to the caller at once, so showing the area does not wait
		/// for the check to finish.
		/// </summary>
		public override async void OnShow()
		{
			base.OnShow();
			if (AutoCheck)
				await Check();
		}


		public async Task Check()
		{
			if (showStatusInTitle)
				Title = Resources.UpdateChecking;

			// The flags are cleared first, so while a retry runs the view shows no result from the
			// previous check.
			UpdateChecking = true;

			UpdateFailed = false;
			UpdateAvailable = false;
			UpdateNotAvailable = false;
			try
			{
				// Any failure from here on is caught below and reported through UpdateFailed,
				// including a null entry assembly, which throws on GetName.
				AssemblyName name = Assembly.GetEntryAssembly().GetName();

				VersionInfo info = await VersionChecker.CheckAsync(name.Name.Trim("QUAREFEN."), name.Version);

				// IsNewer is compared with true, so a null value falls into the not-available
				// branch, as false does.
				if (info.IsNewer == true)
				{
					if (showStatusInTitle)
						Title = Resources.UpdateAvailable;

					VersionHeader = string.Format(Resources.NewVersionAvailableHeader, info.Version, info.Date);
					// Only this branch sets VersionUpdateUri; the other two branches leave it
					// unchanged.
					VersionUpdateUri = info.UpdateUri;
					UpdateAvailable = true;
				}
				else
				{
					if (showStatusInTitle)
						Title = Resources.UpdateNotAvailable;

					VersionHeader = string.Format(Resources.UpdateNotAvailableHeader, info.Version);
					UpdateNotAvailable = true;
				}

				// The description is shown in both the newer and not-newer cases.
				VersionDescription = info.Description;
			}
			catch (Exception e)
			{
				if (showStatusInTitle)
					Title = Resources.UpdateCheckFailed;

				// Only the exception's message is kept for the view; UpdateFailed tells the view
				// to show it.
				UpdateError = e.Message;
				UpdateFailed = true;
			}

			// Runs after success or after a caught failure, so the checking indicator is cleared
			// in both cases.
			UpdateChecking = false;
		}

		private void OpenDownloadPage()
		{
			Uri uri = VersionUpdateUri;
			// Only absolute http or https addresses are passed on, because Process.Start opens
			// whatever the shell associates with the string, such as a local file or another
			// protocol.
			if (uri == null || !uri.IsAbsoluteUri ||
				(uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
				return;

			Process.Start(uri.AbsoluteUri);
		}
	}
}
