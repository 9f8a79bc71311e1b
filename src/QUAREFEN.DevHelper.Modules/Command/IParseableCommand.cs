/*
 * Contract for a named command whose Execute call returns a string result.
 */
namespace QUAREFEN.DevHelper.Modules.Command {
    interface IParseableCommand {
        string Name { get; }

        string Execute();
    }
}
