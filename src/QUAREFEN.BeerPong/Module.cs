/*
 * Registers TournamentService and RoundViewModelFactory with the dependency resolver as singletons
 * when the module is constructed.
 */
using QUAREFEN.Core.Client.Module;
using QUAREFEN.Core.Dependency;
using QUAREFEN.BeerPong.Services;
using QUAREFEN.BeerPong.Helpers;

namespace QUAREFEN.BeerPong
{
	public class Module : ModuleBase
	{
		public Module(IDependencyResolver dependencyResolver)
			: base(dependencyResolver)
		{
			dependencyResolver.Bind<TournamentService>().ToSingleton<TournamentService>();
			dependencyResolver.Bind<RoundViewModelFactory>().ToSingleton();
		}
	}
}
