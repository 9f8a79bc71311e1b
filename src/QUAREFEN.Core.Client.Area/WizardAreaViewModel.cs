/*
 * Runs child areas as wizard steps in list order. A step that raises ShowNext or ShowPrevious
 * moves the wizard to its neighboring child. The sender is deactivated, the neighbor is activated
 * with the parameter the step sent, and Current is set to it.
 */
using System;
using System.Collections.Specialized;
using System.Linq;

namespace QUAREFEN.Core.Client.Area
{
    public class WizardAreaViewModel : ListBaseAreaViewModel
    {
        public WizardAreaViewModel(IAreaReader areaReader) : base(areaReader)
        {
        }

        protected override void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            // Handlers are attached to added steps and detached from removed ones before the base
            // handling runs, so a removed step stops driving the wizard.
            args.NewItems
                ?.OfType<IWizardStepAreaViewModel>()
                .ForEach(RegisterArea);
            args.OldItems
                ?.OfType<IWizardStepAreaViewModel>()
                .ForEach(UnregisterArea);
            base.OnCollectionChanged(sender, args);
        }

        private void RegisterArea(IWizardStepAreaViewModel area)
        {
            area.ShowPrevious += OnShowPrevious;
            area.ShowNext += OnShowNext;
        }

        private void UnregisterArea(IWizardStepAreaViewModel area)
        {
            area.ShowPrevious -= OnShowPrevious;
            area.ShowNext -= OnShowNext;
        }

        private void OnShowPrevious(object sender, EventArgs<WizardParameter> eventArgs)
        {
            var area = (IAreaViewModel) sender;
            var index = Areas.IndexOf(area);
            // The first step has no previous step, so the request is ignored.
            if (index <= 0)
            {
                return;
            }
            var previousArea = Areas[index - 1];
            area.OnDeactivate();
            // A child that is not a wizard step is activated without the parameter.
            if (previousArea is IWizardStepAreaViewModel)
            {
                previousArea.CastTo<IWizardStepAreaViewModel>().OnActivate(eventArgs.Value);
            }
            else
            {
                previousArea.OnActivate();
            }
            // This class does not override OnCurrentChanged, so the assignment only stores the
            // value and notifies.
            Current = previousArea;
        }

        private void OnShowNext(object sender, EventArgs<WizardParameter> eventArgs)
        {
            var area = (IAreaViewModel) sender;
            var index = Areas.IndexOf(area);
            // On the last step the request is ignored: with three children, only senders at index
            // 0 and 1 move on.
            if (index >= Areas.Count - 1)
            {
                return;
            }
            var nextArea = Areas[index + 1];
            area.OnDeactivate();
            if (nextArea is IWizardStepAreaViewModel)
            {
                nextArea.CastTo<IWizardStepAreaViewModel>().OnActivate(eventArgs.Value);
            }
            else
            {
                nextArea.OnActivate();
            }
            Current = nextArea;
        }

        public override Uri GetResources()
        {
            return PackUri.Create(this, "/WizardArea/WizardAreaView.xaml");
        }
    }
}
