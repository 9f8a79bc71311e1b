/*
 * Writes notes to an XML file as a Notes root holding one Note element per note, each with Name
 * and Content children, replacing the file on each save. This is the layout NotesDataReader
 * parses.
 */
using System;
using System.Collections.Generic;
using QUAREFEN.DevHelper.Notes.ViewModels;
using System.Xml.Linq;

namespace QUAREFEN.DevHelper.Notes.DataAccess
{
	internal class NotesDataWriter
	{
		private readonly string fileName;

		public NotesDataWriter(string fileName)
		{
			if (fileName == null)
			{
				throw new ArgumentNullException("fileName");
			}

			this.fileName = fileName;
		}

		public void Write(IEnumerable<NoteViewModel> notes)
		{
			var notesElement = new XElement("Notes");
			foreach (NoteViewModel note in notes)
			{
				WriteNote(note, notesElement);
			}

			notesElement.Save(fileName);
		}

		private void WriteNote(NoteViewModel note, XElement notesElement)
		{
			var noteElement = new XElement("Note");
			var nameElement = new XElement("Name");
			nameElement.Value = note.Name;
			noteElement.Add(nameElement);

			// Content is always written and left empty when null, so reloading gives empty text
			// rather than null.
			var contentElement = new XElement("Content");
			if (note.Content != null)
			{
				contentElement.Value = note.Content;
			}
			noteElement.Add(contentElement);

			notesElement.Add(noteElement);
		}
	}
}
