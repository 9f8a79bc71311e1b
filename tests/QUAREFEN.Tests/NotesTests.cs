/*
 * Tests the Notes storage round trip and the Notes and Tasks area view models, which read and
 * write their files in the current directory. Fresh folders come from DevHelperTests.NewFolder.
 * The area tests change Environment.CurrentDirectory, a process-wide setting, so they join the
 * "Process state" collection and restore the previous folder in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using QUAREFEN.DevHelper.Notes.DataAccess;
using QUAREFEN.DevHelper.Notes.ViewModels;
using QUAREFEN.DevHelper.Tasks.ViewModels;
using Xunit;

namespace QUAREFEN.Tests
{
    public class NotesDataTests
    {
        [Fact]
        public void WrittenNotesReadBackInOrderAndNullContentBecomesEmpty()
        {
            string file = Path.Combine(DevHelperTests.NewFolder(), "Notes.xml");

            // The second note is created with a name only; its content must read back as an empty
            // string, and the embedded newline must survive.
            new NotesDataWriter(file).Write(new[] { new NoteViewModel("First", "one\ntwo"), new NoteViewModel("Second") });
            List<NoteViewModel> notes = new NotesDataReader(file).Read();

            Assert.Equal(new[] { "First", "Second" }, notes.Select(x => x.Name));
            Assert.Equal(new[] { "one\ntwo", "" }, notes.Select(x => x.Content));
        }

        [Fact]
        public void NoteWithoutNameFailsTheWholeRead()
        {
            string file = Path.Combine(DevHelperTests.NewFolder(), "Notes.xml");
            // The second note lacks a Name, so the read is expected to throw rather than return
            // the first note alone.
            File.WriteAllText(file, "<Notes><Note><Name>A</Name></Note><Note><Content>x</Content></Note></Notes>");

            Assert.Throws<XmlException>(() => new NotesDataReader(file).Read());
        }
    }

    /// <summary>
    /// The Notes and Tasks areas read and write their files in the current folder.
    /// </summary>
    [Collection("Process state")]
    public class NotesAndTasksAreaTests : IDisposable
    {
        /// <summary>
        /// Captured when the instance is created, before the constructor changes the current
        /// directory.
        /// </summary>
        private readonly string previousFolder = Environment.CurrentDirectory;

        public NotesAndTasksAreaTests()
        {
            Environment.CurrentDirectory = DevHelperTests.NewFolder();
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = previousFolder;
        }

        [Fact]
        public void NotesAreaLoadsNotesXmlAndSavesItWhenHidden()
        {
            // The relative file name resolves against the fresh folder set in the constructor.
            File.WriteAllText("Notes.xml", "<Notes><Note><Name>Kept</Name><Content>text</Content></Note></Notes>");
            NotesAreaViewModel area = new NotesAreaViewModel();

            area.Parse(XElement.Parse("<Notes><MaxHeight>300</MaxHeight></Notes>"));
            area.Notes.Add(new NoteViewModel("Added", "more"));
            // Hiding the area writes Notes.xml, keeping the loaded note and appending the added
            // one.
            area.OnHide();

            Assert.Equal(300, area.MaxHeight);
            Assert.Equal(new[] { "Kept", "Added" }, new NotesDataReader("Notes.xml").Read().Select(x => x.Name));
        }

        [Fact]
        public void NotesAreaWithoutFileStartsWithOneDefaultNote()
        {
            NotesAreaViewModel area = new NotesAreaViewModel();

            // A fresh folder has no Notes.xml, so the area falls back to MaxHeight 200 and one
            // note with a non-empty name.
            area.Parse(XElement.Parse("<Notes />"));

            Assert.Equal(200, area.MaxHeight);
            Assert.Single(area.Notes);
            Assert.False(string.IsNullOrEmpty(area.Notes[0].Name));
        }

        [Fact]
        public void TasksAreaLoadsTasksXmlAndSavesItWhenHidden()
        {
            // Tasks.xml holds plain text, not XML, and is expected to load unchanged.
            File.WriteAllText("Tasks.xml", "first task");
            TasksAreaViewModel area = new TasksAreaViewModel();

            area.Parse(XElement.Parse("<Tasks><MaxHeight>120</MaxHeight></Tasks>"));
            Assert.Equal("first task", area.Tasks);
            area.Tasks = "first task\nsecond task";
            area.OnHide();

            Assert.Equal(120, area.MaxHeight);
            // The saved file must equal the assigned string exactly.
            Assert.Equal("first task\nsecond task", File.ReadAllText("Tasks.xml"));
        }
    }
}
