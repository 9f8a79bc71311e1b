/*
 * Sets up logging from the command-line arguments, then initializes, configures and runs the
 * generator, setting exit code 1 when Run returns false.
 */
using System;

namespace QUAREFEN.Generator
{
    internal class Program
    {
        #region Methods 

        private static void Main(string[] args)
        {
            Generator.InitializeLogger(args);
            if (!Generator.Initialize().SetParameters(args).Run())
            {
                Environment.ExitCode = 1;
            }
        }

        #endregion
    }
}
