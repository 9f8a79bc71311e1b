/*
 * Backs the notes area. Parse loads the notes from Notes.xml and reads an optional MaxHeight
 * setting, the commands add or delete notes, and the whole list is written back to the same file
 * on the save command or when the area hides. Notes is assigned only in Parse, so the commands and
 * OnHide expect Parse to have run first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using QUAREFEN.Core.Client;
using QUAREFEN.Core.Client.Area;
using System.Xml.Linq;
using QUAREFEN.DevHelper.Notes.DataAccess;
using System.IO;
using System.Windows.Data;
using System.Windows;

namespace QUAREFEN.DevHelper.Notes.ViewModels
{
	internal class NotesAreaViewModel : AreaViewModel
	{
		private const string ConfigFileName = "Notes.xml";
		private ObservableCollection<NoteViewModel> _NOTUSE_Notes;
		public ObservableCollection<NoteViewModel> Notes
		{
			get { return _NOTUSE_Notes; }
			private set
			{
				_NOTUSE_Notes = value;
				RaisePropertyChanged();
			}
		}

		public ICommand SaveCommand { get; private set; }

		public ActionCommand AddCommand { get; private set; }


		public ActionCommand DeleteCommand { get; private set; }

		public int MaxHeight { get; private set; }

		public NotesAreaViewModel()
		{
			SaveCommand = new ActionCommand(Save);
			AddCommand = new ActionCommand(Add);
			DeleteCommand = new ActionCommand(Delete);
			MaxHeight = 200;
		}

		private void Save()
		{
			var notesWriter = new NotesDataWriter(ConfigFileName);
			notesWriter.Write(Notes);
		}

		private void Add()
		{
			Notes.Add(new NoteViewModel(Properties.Resources.DefaultNoteName));
		}

		private void Delete()
		{
			// Deletes the note that is current in the collection's default view. Nothing happens
			// when no note is current or when the user answers No.
			NoteViewModel noteToDelete = (NoteViewModel)CollectionViewSource.GetDefaultView(Notes).CurrentItem;
			if (noteToDelete == null)
			{
				return;
			}

			if (MessageBox.Show(string.Format(Properties.Resources.ConfirmNoteDelete, noteToDelete.Name), Properties.Resources.ConfirmNoteDeleteTitle, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
			{
				Notes.Remove(noteToDelete);
			}
		}

		public override System.Uri GetResources()
		{
			return PackUri.Create(this, "/Views/MainView.xaml");
		}

		public override void Parse(XElement areaElement)
		{
			base.Parse(areaElement);

			var notesReader = new NotesDataReader(ConfigFileName);
			List<NoteViewModel> notes = notesReader.Read();

			Notes = new ObservableCollection<NoteViewModel>(notes);

			// An empty or missing file still loads one default note, so the area never opens
			// blank.
			if (Notes.Count == 0)
			{
				Notes.Add(new NoteViewModel(Properties.Resources.DefaultNoteName));
			}

			XElement maxHeightElement = areaElement.Element("MaxHeight");
			if (maxHeightElement != null)
			{
				// Replaces the default of 200 set in the constructor; a value that is not an
				// integer makes int.Parse throw.
				MaxHeight = int.Parse(maxHeightElement.Value);
			}
		}

		public override void OnHide()
		{
			base.OnHide();

			Save();
		}
	}
}
