namespace QUAREFEN.Core.Client
{
    public interface ICatchExceptionsSyntax
    {
        /// <summary>
        /// Shows unhandled exceptions instead of ending the application.
        /// </summary>
        ICreateOrShowSyntax CatchAllExceptions();

        ICreateOrShowSyntax TerminateOnException();
    }
}
