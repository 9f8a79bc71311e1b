/*
 * Loads notes from an XML file into a list of NoteViewModel objects, one for each Note child of
 * the root element. Each note's Name is required and its Content is optional. A missing file gives
 * an empty list rather than an error.
 */
using System;
using System.Collections.Generic;
using QUAREFEN.DevHelper.Notes.ViewModels;
using System.Xml.Linq;
using System.Xml;
using System.IO;

namespace QUAREFEN.DevHelper.Notes.DataAccess
{
	internal class NotesDataReader
	{
		private readonly string fileName;

		public NotesDataReader(string fileName)
		{
			if (fileName == null)
			{
				throw new ArgumentNullException("fileName");
			}

			this.fileName = fileName;
		}

		public List<NoteViewModel> Read()
		{
			var notes = new List<NoteViewModel>();
			if (File.Exists(fileName))
			{
				XElement notesElement = XElement.Load(fileName);
				ReadNotes(notesElement, notes);
			}

			return notes;
		}

		private void ReadNotes(XElement notesElement, List<NoteViewModel> notes)
		{
			foreach (XElement noteElement in notesElement.Elements("Note"))
			{
				NoteViewModel note = ReadNote(noteElement);
				notes.Add(note);
			}
		}

		private NoteViewModel ReadNote(XElement noteElement)
		{
			XElement nameElement = noteElement.Element("Name");
			if (nameElement == null)
			{
				// One Note without a Name aborts the whole read, so Read returns no notes at all
				// instead of a partial list.
				throw new XmlException("Note without Name found");
			}

			string content = null;
			XElement contentElement = noteElement.Element("Content");
			if (contentElement != null)
			{
				content = contentElement.Value;
			}

			return new NoteViewModel(nameElement.Value, content);
		}
	}
}
