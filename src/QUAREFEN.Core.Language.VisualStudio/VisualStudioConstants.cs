/*
 * Names of the variables that the Visual Studio instructions read through IVariableProvider.Get.
 */
namespace QUAREFEN.Core.Language.VisualStudio
{
	public static class VisualStudioConstants
	{
		public const string MsBuildKey = "MsBuild";
		public const string SolutionFileKey = "SolutionFile";
		public const string SolutionPathKey = "Solution";
		public const string WorkspacePathKey = "Workspace";
		public const string TfsKey = "Tfs";
	}
}
