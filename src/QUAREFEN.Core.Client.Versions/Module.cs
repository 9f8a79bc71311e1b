/*
 * Registers UpdateService as the single shared IUpdateService, then on initialization starts its
 * automatic check without awaiting the returned task.
 */
using QUAREFEN.Core.Dependency;

namespace QUAREFEN.Core.Client.Versions
{
	public class Module : Client.Module.ModuleBase
	{
		public Module(IDependencyResolver dependencyResolver) :
			base(dependencyResolver)
		{
			DependencyResolver.Bind<IUpdateService>().ToSingleton<UpdateService>();
		}

		public override void Initialize()
		{
			DependencyResolver.Get<IUpdateService>().AutoCheckUpdates();
		}
	}
}
