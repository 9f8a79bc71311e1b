/*
 * Tests the DevHelper module and its readers with small test doubles for the settings service, the
 * window and an instruction. They check that module setup turns each child of the Variables
 * section into a variable, and that workspaces are read, validated and published as the Workspace
 * variable. They also check that button variables resolve solution paths against that workspace,
 * and that the configuration reader builds buttons whose actions get the button as their variable
 * provider. A separate collection checks that the workspaces area keeps its selection through the
 * saved user settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using QUAREFEN.Core.Client;
using QUAREFEN.Core.Client.Area;
using QUAREFEN.Core.Dependency;
using QUAREFEN.Core.Language;
using QUAREFEN.DevHelper.Modules;
using QUAREFEN.DevHelper.Modules.DataAccess;
using QUAREFEN.DevHelper.Modules.Models;
using QUAREFEN.DevHelper.VisualStudio.Configuration;
using QUAREFEN.DevHelper.VisualStudio.ViewModels;
using Xunit;

namespace QUAREFEN.Tests
{
    /// <summary>
    /// Settings.xml sections handed out as SettingsService does, from the test's XML.
    /// </summary>
    internal class XmlSettingsService : ISettingsService
    {
        private readonly XElement root;

        public XmlSettingsService(string settingsXml)
        {
            // The XML is parsed once; GetSection then returns the named child of the root, or null
            // when there is none.
            root = XElement.Parse(settingsXml);
        }

        public XElement GetSection(string sectionName)
        {
            return root.Element(sectionName);
        }
    }

    /// <summary>
    /// Records the view resources that a module adds to the window.
    /// </summary>
    internal class RecordingWindow : IWindow
    {
        /// <summary>
        /// Every resource the module adds is kept, so the test can look for the view it registered.
        /// </summary>
        public List<Uri> Resources { get; } = new List<Uri>();
        public string Title { get; set; }
        public IAreaViewModel Area => null;
        /// <summary>
        /// Handlers are accepted and dropped, so these events never fire.
        /// </summary>
        public event EventHandler Loaded { add { } remove { } }
        public event EventHandler Closed { add { } remove { } }
        public void AddResource(Uri resource) { Resources.Add(resource); }
        public void ToFullscreen() { }
    }

    /// <summary>
    /// An instruction that keeps the variable provider the last one was created with.
    /// </summary>
    public class DevHelperProbeInstruction : IInstruction
    {
        /// <summary>
        /// Static, so it holds whichever instance was constructed last across all tests; the
        /// assertion reads it right after the reader builds the one probe action.
        /// </summary>
        public static IVariableProvider LastVariableProvider;
        /// <summary>
        /// Keeps the provider the instruction factory injects, so a test can see which object that
        /// was.
        /// </summary>
        public DevHelperProbeInstruction(IVariableProvider variableProvider) { LastVariableProvider = variableProvider; }
        public IInstruction Parse(XElement instructionElement) { return this; }
        public void Execute() { }
    }

    public class DevHelperTests
    {
        /// <summary>
        /// Two variables and two workspaces; the order matters, since the first workspace becomes
        /// the Workspace variable.
        /// </summary>
        private const string Settings = @"<Settings>
  <Variables><MsBuild>msbuild.exe</MsBuild><Tfs>tf.exe</Tfs></Variables>
  <Workspaces>
    <Workspace><Name>Main</Name><Path>main-path</Path></Workspace>
    <Workspace><Name>Other</Name><Path>other-path</Path></Workspace>
  </Workspaces>
</Settings>";

        internal static string NewFolder()
        {
            // A GUID in the name keeps concurrent runs from sharing a folder.
            string folder = Path.Combine(Path.GetTempPath(), "quarefen-devhelper-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void ModuleSetsEveryChildOfTheVariablesSection()
        {
            DependencyResolver resolver = new DependencyResolver();
            RecordingWindow window = new RecordingWindow();
            // The window and the settings are bound before the modules are constructed, so the
            // modules can find them through the resolver.
            resolver.Bind<IWindow>().To(window);
            resolver.Bind<ISettingsService>().To(new XmlSettingsService(Settings));

            new Core.Language.Module(resolver);
            new DevHelper.Modules.Module(resolver);

            IVariableProvider variables = resolver.Get<IVariableProvider>();
            Assert.Equal("msbuild.exe", variables.Get("MsBuild"));
            Assert.Equal("tf.exe", variables.Get("Tfs"));
            // Only the end of the URI is compared, so the test does not fix the scheme or assembly
            // part of the resource address.
            Assert.Contains(window.Resources, x => x.ToString().EndsWith("/Views/ActionView.xaml"));
        }

        [Fact]
        public void WorkspaceReaderRejectsMissingSectionNameAndPath()
        {
            WorkspaceReader reader = new WorkspaceReader();

            Assert.Throws<XmlException>(() => reader.Read(null));
            // The children are named W, so any child element name is accepted; only a missing Name
            // or Path fails.
            Assert.Throws<XmlException>(() => reader.Read(XElement.Parse("<Workspaces><W><Path>p</Path></W></Workspaces>")));
            Assert.Throws<XmlException>(() => reader.Read(XElement.Parse("<Workspaces><W><Name>n</Name></W></Workspaces>")));
            // An empty section gives no workspaces, whereas a null section throws.
            Assert.Empty(reader.Read(XElement.Parse("<Workspaces />")));
        }

        [Fact]
        public void WorkspaceServiceMakesTheFirstWorkspaceTheWorkspaceVariable()
        {
            VariableProvider variables = new VariableProvider();
            WorkspaceService service = new WorkspaceService(new WorkspaceReader(), variables, new XmlSettingsService(Settings));

            service.Initialize();
            // Initialize is called twice, and the list below still has two entries, so a repeat
            // does not add duplicates.
            service.Initialize();

            Assert.Equal(new[] { "Main", "Other" }, service.Workspaces.Select(x => x.Name));
            Assert.Equal("main-path", variables.Get("Workspace"));
            service.CurrentWorkspace = service.Workspaces[1];
            // Changing CurrentWorkspace rewrites the Workspace variable at once.
            Assert.Equal("other-path", variables.Get("Workspace"));
        }

        [Fact]
        public void ButtonVariablesResolveTheSolutionInTheWorkspace()
        {
            VariableProvider variables = new VariableProvider();
            variables.Set("Workspace", Path.Combine("root", "ws"));
            variables.Set("MsBuild", "msbuild.exe");
            ButtonViewModel button = new ButtonViewModel("Sample", "14", Path.Combine("Sample", "Sample.sln"), null, variables);

            // SolutionFile joins the Workspace variable with SolutionPath: root/ws plus
            // Sample/Sample.sln gives root/ws/Sample/Sample.sln, and Solution is that file's
            // folder, root/ws/Sample.
            Assert.Equal(Path.Combine("root", "ws", "Sample", "Sample.sln"), button.Get("SolutionFile"));
            Assert.Equal(Path.Combine("root", "ws", "Sample"), button.Get("Solution"));
            // MsBuild is not a button variable, so the lookup falls through to the provider passed
            // in.
            Assert.Equal("msbuild.exe", button.Get("MsBuild"));
        }

        private static ConfigurationReader NewConfigurationReader()
        {
            DependencyResolver resolver = new DependencyResolver();
            InstructionReader instructionReader = new InstructionReader(new InstructionsFactory(resolver));
            // One resolver serves both the instruction factory and the configuration reader, which
            // lets the probe instruction be created with the button as its provider.
            return new ConfigurationReader(new ActionViewModelReader(instructionReader), new ButtonViewModelFactory(null, new VariableProvider()), resolver);
        }

        [Fact]
        public void ConfigurationReaderReadsButtonsWithActionsThatSeeTheButtonsVariables()
        {
            XElement area = XElement.Parse(@"<VisualStudio><Columns>3</Columns>
  <Button><DisplayText>One</DisplayText><VisualStudioVersion>14</VisualStudioVersion><SolutionPath>One.sln</SolutionPath>
    <Action><Icon>build.png</Icon><ToolTip>Build it</ToolTip><DevHelperProbe /></Action>
  </Button>
  <Button><DisplayText>Two</DisplayText><VisualStudioVersion>15</VisualStudioVersion><SolutionPath>Two.sln</SolutionPath></Button>
</VisualStudio>");
            ConfigurationReader reader = NewConfigurationReader();

            // ToList forces the enumeration, so every button and action is built before the
            // assertions.
            List<ButtonViewModel> buttons = reader.Read(area).ToList();

            Assert.Equal(3, reader.ReadColumns(area));
            Assert.Equal(new[] { "One", "Two" }, buttons.Select(x => x.Content));
            Assert.Equal("Build it", buttons[0].Actions.Single().ToolTip);
            // The DevHelperProbe element created a DevHelperProbeInstruction whose provider is the
            // first button itself.
            Assert.Same(buttons[0], DevHelperProbeInstruction.LastVariableProvider);
            Assert.Empty(buttons[1].Actions);
        }

        [Fact]
        public void ConfigurationReaderRejectsAButtonWithoutDisplayText()
        {
            XElement area = XElement.Parse("<VisualStudio><Button><VisualStudioVersion>14</VisualStudioVersion><SolutionPath>One.sln</SolutionPath></Button></VisualStudio>");

            // The ToList inside the lambda makes any parse error surface within Assert.Throws,
            // even if Read yields its buttons lazily.
            Assert.Throws<XmlException>(() => NewConfigurationReader().Read(area).ToList());
        }
    }

    /// <summary>
    /// Tests in one xUnit collection run one after another; this one saves and reloads user
    /// settings that the whole process shares.
    /// </summary>
    [Collection("Process state")]
    public class WorkspacesAreaTests
    {
        private class ListWorkspaceService : IWorkspaceService
        {
            public Workspace CurrentWorkspace { get; set; }
            /// <summary>
            /// A fixed list, and Initialize does nothing, so the area sees the same two workspaces
            /// on every show.
            /// </summary>
            public List<Workspace> Workspaces { get; } = new List<Workspace> { new Workspace("Main", "main-path"), new Workspace("Other", "other-path") };
            public void Initialize() { }
        }

        [Fact]
        public void WorkspacesAreaListsEachWorkspaceOnceAndKeepsTheSelection()
        {
            DevHelper.Modules.Properties.Settings settings = DevHelper.Modules.Properties.Settings.Default;
            settings.SelectedWorkspace = "main-path";
            // The saved selection starts at main-path, so the later other-path can only come from
            // what OnHide stored.
            settings.Save();
            ListWorkspaceService service = new ListWorkspaceService();
            WorkspacesAreaViewModel area = new WorkspacesAreaViewModel(service);
            area.OnShow();
            area.SelectedWorkspace = area.Workspaces[1];
            // Hiding the area is what stores the selection in the settings.
            area.OnHide();

            // Reload drops the in-memory values and reads the saved ones, so the second show sees
            // only what was persisted.
            settings.Reload();
            area.OnShow();

            // After two OnShow calls each workspace still appears once.
            Assert.Equal(new[] { "Main", "Other" }, area.Workspaces.Select(x => x.Name));
            Assert.Equal("other-path", area.SelectedWorkspace.Path);
            // Restoring the selection also pushes it to the service's CurrentWorkspace.
            Assert.Equal("other-path", service.CurrentWorkspace.Path);
        }
    }
}
