/*
 * Shows, hides and orders the window's areas and exposes the observable list of shown ones;
 * ShowTarget and HideTarget tie one area to a Guid key.
 */
using System;
using System.Collections.ObjectModel;

namespace QUAREFEN.Core.Client.Area
{
    public interface IAreaService
    {
        ObservableCollection<IAreaViewModel> Areas { get; }

        T Show<T>(params object[] arguments) where T : IAreaViewModel;

        T ShowTarget<T>(Guid target, params object[] arguments) where T : IAreaViewModel;

        void Hide(IAreaViewModel area);

        T ShowInBackground<T>() where T : IAreaViewModel;

        void BringToFront(IAreaViewModel area);

        void HideTarget(Guid target);

        T Create<T>(params object[] arguments) where T : IAreaViewModel;
    }
}
