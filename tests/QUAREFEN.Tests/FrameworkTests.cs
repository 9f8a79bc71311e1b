/*
 * Tests framework parts: DefaultSettings writing a settings file next to the program, the order in
 * which the window view model shows and hides its area, the areas factory's lookup by type name,
 * and a console area that hides itself when its process exits. Recording test doubles collect
 * calls or signal events, so each test can assert an order or wait for a call made on another
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using System.Xml.Linq;
using QUAREFEN.Core.Client;
using QUAREFEN.Core.Client.Area;
using QUAREFEN.Core.Dependency;
using Xunit;

namespace QUAREFEN.Tests
{
    public class FrameworkTests
    {
        /// <summary>
        /// CheckVersion compares the Version attribute: a file at version 2 is kept, and one at
        /// version 1 is replaced.
        /// </summary>
        private const string Embedded = "<Settings Version=\"2\"><Areas><Default/></Areas></Settings>";

        /// <summary>
        /// DefaultSettings writes next to the program (where SettingsService reads), so each test
        /// uses its own file name there and deletes it.
        /// </summary>
        private static void WithSettingsFile(Action<string, string> test)
        {
            // DefaultSettings takes the bare file name, while the test reads and deletes the file
            // by its full path.
            var file = "FrameworkTests-" + Guid.NewGuid().ToString("N") + ".xml";
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
            try
            {
                test(file, path);
            }
            finally
            {
                // Runs even when an assertion fails; deleting a file that was never written does
                // not throw.
                File.Delete(path);
            }
        }

        [Fact]
        public void CheckVersionWritesAMissingFileAndReplacesOnlyALowerVersion()
        {
            WithSettingsFile((file, path) =>
            {
                DefaultSettings.CheckVersion(file, Embedded);
                Assert.Equal(Embedded, File.ReadAllText(path));

                var current = "<Settings Version=\"2\"><Areas><Mine/></Areas></Settings>";
                File.WriteAllText(path, current);
                // Same version but different content, and the file is kept, so only the version
                // decides.
                DefaultSettings.CheckVersion(file, Embedded);
                Assert.Equal(current, File.ReadAllText(path));

                File.WriteAllText(path, "<Settings Version=\"1\"><Areas><Mine/></Areas></Settings>");
                // Version 1 is below the embedded 2, so the file is overwritten with the embedded
                // text.
                DefaultSettings.CheckVersion(file, Embedded);
                Assert.Equal(Embedded, File.ReadAllText(path));
            });
        }

        [Fact]
        public void SetDefaultWritesOnlyAMissingFile()
        {
            WithSettingsFile((file, path) =>
            {
                DefaultSettings.SetDefault(file, "default");
                Assert.Equal("default", File.ReadAllText(path));

                File.WriteAllText(path, "edited");
                // SetDefault does no version check; any existing content stays.
                DefaultSettings.SetDefault(file, "default");
                Assert.Equal("edited", File.ReadAllText(path));
            });
        }

        [Fact]
        public void WindowShowsItsAreaAfterLoadedAndHidesItAfterClosed()
        {
            var calls = new List<string>();
            var window = new AreaWindowViewModel(true) { Area = new RecordingArea(calls) };
            window.Loaded += (sender, args) => calls.Add("Loaded");
            window.Closed += (sender, args) => calls.Add("Closed");

            window.OnLoaded();
            window.OnClosed();

            // Each event is raised before the area is notified: Loaded before OnShow, and Closed
            // before OnHide.
            Assert.Equal(new[] { "Loaded", "OnShow", "Closed", "OnHide" }, calls);
        }

        [Fact]
        public void AreasFactoryCreatesAreasByNameAndRejectsASecondTypeOfTheSameName()
        {
            var resolver = new DependencyResolver();
            // The resource action does nothing, so areas can be created without a real window.
            resolver.Bind<IWindow>().ToConstant(new AreaWindowViewModel(true) { AddResourceAction = uri => { } });
            var factory = new AreasFactory(resolver);

            // The area is found both by its simple name and by its type.
            Assert.IsType<FooAreaArea>(factory.Create("FooAreaArea"));
            Assert.IsType<FooAreaArea>(factory.Create<FooAreaArea>());

            var module = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("FrameworkTests.Duplicate"),
                AssemblyBuilderAccess.Run).DefineDynamicModule("FrameworkTests.Duplicate");
            // The dynamic type has the same simple name as the nested FooAreaArea but a different
            // full name, so LoadFrom throwing shows that areas are keyed by simple name.
            module.DefineType("FooAreaArea", TypeAttributes.Public, typeof(AreaViewModel)).CreateType();
            Assert.Throws<InvalidOperationException>(() => factory.LoadFrom(module.Assembly));
        }

        /// <summary>
        /// BuildAll closes the console of a successful build, which hides it and clears
        /// AttachedProcess, before the process's Exited event is handled.
        /// </summary>
        [Fact]
        public void ConsoleHiddenBeforeItsProcessExitsStillClosesItself()
        {
            var areaService = new RecordingAreaService();
            // A zero CloseTimeout keeps the test from waiting before the console closes.
            var console = new ConsoleAreaViewModel(areaService) { CloseTimeout = 0 };
            // The shell waits for one line on standard input, so the test decides when the process
            // exits.
            var process = new Process
            {
                StartInfo =
                {
                    FileName = "/bin/sh",
                    Arguments = "-c \"read line\"",
                    RedirectStandardOutput = true,
                    RedirectStandardInput = true,
                    UseShellExecute = false
                }
            };
            process.Start();
            console.Listen(process);

            // Hiding first and only then letting the process exit reproduces the order described
            // above.
            console.OnHide();
            process.StandardInput.WriteLine();

            // Hidden is set when the console calls Hide from its exit handling on another thread;
            // the wait gives up after 10 seconds.
            Assert.True(areaService.Hidden.Wait(10000));
            Assert.Contains("Process exited", console.Output);
        }

        /// <summary>
        /// Appends the name of each lifecycle call to the shared list, so the window test can check
        /// their order.
        /// </summary>
        private class RecordingArea : IAreaViewModel
        {
            private readonly List<string> calls;

            public RecordingArea(List<string> calls)
            {
                this.calls = calls;
            }

            public string Title { get; set; }

            public string Name => null;

            public void OnHide() => calls.Add("OnHide");

            public void OnShow() => calls.Add("OnShow");

            public void OnActivate() => calls.Add("OnActivate");

            public void OnDeactivate() => calls.Add("OnDeactivate");

            public void Parse(XElement areaElement)
            {
            }

            public Uri GetResources() => null;
        }

        /// <summary>
        /// An empty area type used to test lookup by name.
        /// </summary>
        public class FooAreaArea : AreaViewModel
        {
        }

        private class RecordingAreaService : IAreaService
        {
            /// <summary>
            /// The test thread blocks on this until the console's exit handling calls Hide.
            /// </summary>
            public ManualResetEventSlim Hidden { get; } = new ManualResetEventSlim();

            public ObservableCollection<IAreaViewModel> Areas { get; } = new ObservableCollection<IAreaViewModel>();

            public void Hide(IAreaViewModel area) => Hidden.Set();

            /// <summary>
            /// Every member the console should not use throws, so an unexpected call fails the
            /// test.
            /// </summary>
            public T Show<T>(params object[] arguments) where T : IAreaViewModel => throw new NotSupportedException();

            public T ShowTarget<T>(Guid target, params object[] arguments) where T : IAreaViewModel => throw new NotSupportedException();

            public T ShowInBackground<T>() where T : IAreaViewModel => throw new NotSupportedException();

            public void BringToFront(IAreaViewModel area) => throw new NotSupportedException();

            public void HideTarget(Guid target) => throw new NotSupportedException();

            public T Create<T>(params object[] arguments) where T : IAreaViewModel => throw new NotSupportedException();
        }
    }
}
