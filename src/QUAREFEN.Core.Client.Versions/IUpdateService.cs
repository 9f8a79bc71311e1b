/*
 * Contract for checking whether a newer application version exists, synchronously, asynchronously
 * or automatically.
 */
using System.Threading.Tasks;

namespace QUAREFEN.Core.Client.Versions
{
	public interface IUpdateService
	{
		bool OpenNewArea { get; set; }

		void Check();

		Task CheckAsync();

		Task AutoCheckUpdates();
	}
}
