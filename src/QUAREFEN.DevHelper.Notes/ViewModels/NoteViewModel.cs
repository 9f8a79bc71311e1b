/*
 * Holds a note's name and text for binding, plus commands that toggle an edit-mode flag:
 * DoubleClickCommand turns it on and SaveCommand turns it off. Name and IsInEditMode raise change
 * notifications, but Content does not.
 */
using System;
using QUAREFEN.Core.Client;

namespace QUAREFEN.DevHelper.Notes.ViewModels
{
	internal class NoteViewModel : ViewModel
	{
		private bool _NOTUSE_IsInEditMode;

		private string _NOTUSE_Name;
		public string Name
		{
			get
			{
				return _NOTUSE_Name;
			}
			set
			{
				_NOTUSE_Name = value;
				RaisePropertyChanged();
			}
		}

		public string Content { get; set; }

		public ActionCommand DoubleClickCommand { get; private set; }

		public ActionCommand SaveCommand { get; private set; }

		public bool IsInEditMode
		{
			get
			{
				return _NOTUSE_IsInEditMode;
			}
			set
			{
				_NOTUSE_IsInEditMode = value;
				RaisePropertyChanged();
			}
		}

		public NoteViewModel(string name, string content = null)
		{
			if (name == null)
			{
				throw new ArgumentNullException("name");
			}

			Name = name;
			Content = content;
			DoubleClickCommand = new ActionCommand(Edit);
			SaveCommand = new ActionCommand(Save);
		}

		private void Edit()
		{
			IsInEditMode = true;
		}

		private void Save()
		{
			// Only leaves edit mode; the note is written to disk when NotesAreaViewModel saves the
			// whole list.
			IsInEditMode = false;
		}
	}
}
