/*
 * Tests the language module's wiring through the dependency resolver: reading instructions by
 * element name, nested lists, strict versus lenient reading, variable storage and module discovery
 * order. The constructor lets Core.Language.Module register its services and binds Journal as a
 * singleton. The reader can then build CoreRecordInstruction objects that share one journal with
 * the test. The module discovery test runs a ModuleFinder in a separate application domain whose
 * base folder holds copies of three assemblies.
 */
namespace QUAREFEN.Tests
{
    using QUAREFEN.Core;
    using QUAREFEN.Core.Client.Module;
    using QUAREFEN.Core.Dependency;
    using QUAREFEN.Core.Language;
    using QUAREFEN.Core.Module;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using Xunit;

    public class LanguageTests
    {
        private readonly DependencyResolver resolver = new DependencyResolver();
        private readonly IInstructionReader reader;
        private readonly Journal journal;

        public LanguageTests()
        {
            // The module is created only so that it registers its services with the resolver; the
            // instance is not kept.
            new Core.Language.Module(this.resolver);
            // As a singleton, every CoreRecordInstruction and the test receive the same Journal.
            this.resolver.Bind<Journal>().ToSingleton();
            this.reader = this.resolver.Get<IInstructionReader>();
            this.journal = this.resolver.Get<Journal>();
        }

        [Fact]
        public void ListRunsItsInstructionsInOrder()
        {
            var root = XElement.Parse("<Instructions><List><CoreRecord><Text>a</Text></CoreRecord>" +
                "<CoreRecord><Text>b</Text></CoreRecord></List><CoreRecord><Text>c</Text></CoreRecord></Instructions>");

            this.reader.Read(root).ForEach(x => x.Execute());

            // The nested List runs a and b before the following c.
            Assert.Equal(new[] { "a", "b", "c" }, this.journal.Entries);
        }

        [Fact]
        public void UnknownInstructionThrowsInReadAndIsSkippedByTryRead()
        {
            var root = XElement.Parse("<Instructions><CoreRecord><Text>a</Text></CoreRecord><Unknown /></Instructions>");

            // Read must throw on the unknown element. TryRead skips it, so only a is recorded.
            Assert.Throws<NotSupportedException>(() => this.reader.Read(root).ToList());
            this.reader.TryRead(root).ForEach(x => x.Execute());

            Assert.Equal(new[] { "a" }, this.journal.Entries);
        }

        [Fact]
        public void VariablesAreFixedOrComputedOnEveryRead()
        {
            var setter = this.resolver.Get<IVariableSetter>();
            var provider = this.resolver.Get<IVariableProvider>();
            int reads = 0;

            setter.Set("Fixed", "value");
            // The function runs on every Get, so the counter gives "1" and then "2".
            setter.Set("Computed", () => (++reads).ToString());

            // A single object serves as both setter and provider.
            Assert.Same(setter, provider);
            Assert.Equal("value", provider.Get("Fixed"));
            Assert.Equal("1", provider.Get("Computed"));
            Assert.Equal("2", provider.Get("Computed"));
            // Unknown names and a null name yield null rather than throwing.
            Assert.Null(provider.Get("Missing"));
            Assert.Null(provider.Get(null));
        }

        [Fact]
        public void ModulesOfAProgramFolderAreCreatedInReferenceOrder()
        {
            // Only three assemblies are copied. The finder should see exactly two modules: the
            // language module first, then ProbeModule, whose constructor resolves
            // IInstructionsFactory.
            var folder = Path.Combine(Path.GetTempPath(), "QUAREFEN.Tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            foreach (var name in new[] { "QUAREFEN.Core.dll", "QUAREFEN.Core.Language.dll", "QUAREFEN.Tests.dll" })
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name), Path.Combine(folder, name));
            }

            // ApplicationBase makes BaseDirectory inside the new domain point at the copied
            // folder.
            var domain = AppDomain.CreateDomain("Program", null, new AppDomainSetup { ApplicationBase = folder });
            try
            {
                // ProgramFolder derives from MarshalByRefObject, so Run executes in the new domain
                // and only the string array crosses back.
                var program = (ProgramFolder)domain.CreateInstanceAndUnwrap(typeof(ProgramFolder).Assembly.FullName, typeof(ProgramFolder).FullName);

                Assert.Equal(new[] { typeof(Core.Language.Module).FullName, typeof(ProbeModule).FullName }, program.Run());
            }
            finally
            {
                // The domain is unloaded before the folder is deleted, and this happens even when
                // the assertion fails.
                AppDomain.Unload(domain);
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Runs a ModuleFinder over its own program folder (the application base of its domain).
        /// </summary>
        public class ProgramFolder : MarshalByRefObject
        {
            public string[] Run()
            {
                var resolver = new DependencyResolver();
                var finder = new ModuleFinder(resolver);
                finder.LoadFrom(AppDomain.CurrentDomain.BaseDirectory);
                finder.LoadFromAssemblies();

                return finder.Modules.Select(x => x.GetType().FullName).ToArray();
            }
        }

        /// <summary>
        /// Asks for a language service while it is created, as DevHelper.Modules' module does.
        /// </summary>
        public class ProbeModule : ModuleBase
        {
            public ProbeModule(IDependencyResolver dependencyResolver) : base(dependencyResolver)
            {
                dependencyResolver.Get<IInstructionsFactory>();
            }
        }

        public class Journal
        {
            public List<string> Entries { get; } = new List<string>();
        }

        public class CoreRecordInstruction : IInstruction
        {
            private readonly Journal journal;
            private string text;

            public CoreRecordInstruction(Journal journal)
            {
                this.journal = journal;
            }

            public IInstruction Parse(XElement instructionElement)
            {
                // If the Text element is missing, Element returns null and reading Value throws
                // NullReferenceException.
                this.text = instructionElement.Element("Text").Value;
                // The same instance is filled and returned, so each reader call needs a new
                // instance from the resolver.
                return this;
            }

            public void Execute() => this.journal.Entries.Add(this.text);
        }
    }
}
