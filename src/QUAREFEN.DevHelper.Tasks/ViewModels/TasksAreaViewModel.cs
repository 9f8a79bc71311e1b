/*
 * Keeps a free-text task list, loading it from Tasks.xml in the working directory when the area
 * XML is parsed and writing it back on save or hide. An optional MaxHeight element overrides the
 * default of 200.
 */
using System;
using System.IO;
using System.Windows.Input;
using System.Xml.Linq;
using QUAREFEN.Core.Client;
using QUAREFEN.Core.Client.Area;

namespace QUAREFEN.DevHelper.Tasks.ViewModels
{
    class TasksAreaViewModel : AreaViewModel
    {
        const string ConfigFileName = "Tasks.xml";

        String tasks;
        public String Tasks
        {
            get { return this.tasks; }
            set { this.tasks = value; this.RaisePropertyChanged("Tasks"); }
        }

        public ICommand SaveCommand { get; private set; }

        public int MaxHeight { get; private set; }

        public TasksAreaViewModel()
        {
            this.SaveCommand = new ActionCommand(this.Save, null);
            this.MaxHeight = 200;
        }

        void Save()
        {
            File.WriteAllText(ConfigFileName, this.Tasks);
        }

        public override Uri GetResources()
        {
            return PackUri.Create(this, "/Views/MainView.xaml");
        }

        public override void Parse(XElement areaElement)
        {
            base.Parse(areaElement);
            var maxHeightElement = areaElement.Element("MaxHeight");
            if (maxHeightElement != null)
                this.MaxHeight = Int32.Parse(maxHeightElement.Value);

            // When the file is absent, Tasks stays null.
            if (File.Exists(ConfigFileName))
                this.Tasks = File.ReadAllText(ConfigFileName);
        }

        public override void OnHide()
        {
            base.OnHide();
            // Hiding persists edits even if the Save command never ran.
            this.Save();
        }
    }
}
