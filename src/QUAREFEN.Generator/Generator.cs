using System;
using System.IO;
using System.Xml.Linq;
using QUAREFEN.Core;
using QUAREFEN.Core.Dependency;
using QUAREFEN.Core.Language;
using QUAREFEN.Core.Module;

namespace QUAREFEN.Generator
{
    /// <summary>
    /// Runs an instructions file from the command line:
    /// QUAREFEN.Generator &lt;instructions.xml&gt; [Name=Value ...], each Name=Value being a variable.
    /// </summary>
    internal class Generator
    {
        private readonly IDependencyResolver dependencyResolver;
        private string instructionsFile;

        private Generator(IDependencyResolver dependencyResolver)
        {
            this.dependencyResolver = dependencyResolver;
        }

        #region Methods

        /// <summary>
        /// Logs to QUAREFEN.Generator.log next to the program and to the console.
        /// </summary>
        public static void InitializeLogger(string[] args)
        {
            Logger.FilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "QUAREFEN.Generator.log");
            Logger.Info("QUAREFEN.Generator started with: " + string.Join(" ", args));
        }

        /// <summary>
        /// Loads the modules of the program folder, so the language services are bound and the
        /// instructions of every assembly there are found.
        /// </summary>
        public static Generator Initialize()
        {
            var dependencyResolver = new DependencyResolver();
            new ModuleFinder(dependencyResolver).LoadFrom(AppDomain.CurrentDomain.BaseDirectory);
            return new Generator(dependencyResolver);
        }

        /// <summary>
        /// A Name=Value argument sets a variable; any other argument is the instructions file.
        /// </summary>
        public Generator SetParameters(string[] args)
        {
            var variableSetter = dependencyResolver.Get<IVariableSetter>();
            foreach (var arg in args)
            {
                var index = arg.IndexOf('=');
                if (index > 0)
                {
                    variableSetter.Set(arg.Substring(0, index), arg.Substring(index + 1));
                }
                else
                {
                    instructionsFile = arg;
                }
            }

            return this;
        }

        /// <summary>
        /// Executes the child instructions of the file's root in order; the first error is logged
        /// and stops the run.
        /// </summary>
        public bool Run()
        {
            try
            {
                if (instructionsFile == null)
                {
                    throw new ArgumentException("No instructions file given. Usage: QUAREFEN.Generator <instructions.xml> [Name=Value ...]");
                }

                var root = XDocument.Load(instructionsFile).Root;
                foreach (var instruction in dependencyResolver.Get<IInstructionReader>().Read(root))
                {
                    Logger.Info("Executing " + instruction.GetType().Name);
                    instruction.Execute();
                }
            }
            catch (Exception exception)
            {
                Logger.Error(exception, "Generation failed.");
                return false;
            }

            Logger.Info("Generation finished.");
            return true;
        }

        #endregion
    }
}
