namespace QUAREFEN.Core.Client
{
    public interface ICreateActionSyntax : IActionExecuteSyntax
    {
        /// <summary>
        /// Sets the absolute URI of a resource dictionary that shows the action's content.
        /// </summary>
        IActionExecuteSyntax Show(string resource);
    }
}
