/*
 * Chooses whether ExceptionHandler.CatchExceptions is called before the window is created; both
 * choices pass the same CreateContext on to CreateOrShowSyntax, and TerminateOnException registers
 * nothing.
 */
namespace QUAREFEN.Core.Client
{
    internal class CatchExceptionsSyntax : ICatchExceptionsSyntax
    {
        private readonly CreateContext createContext;

        public CatchExceptionsSyntax(CreateContext createContext)
        {
            this.createContext = createContext;
        }

        public ICreateOrShowSyntax CatchAllExceptions()
        {
            ExceptionHandler.CatchExceptions();

            return new CreateOrShowSyntax(createContext);
        }

        public ICreateOrShowSyntax TerminateOnException()
        {
            return new CreateOrShowSyntax(createContext);
        }
    }
}
