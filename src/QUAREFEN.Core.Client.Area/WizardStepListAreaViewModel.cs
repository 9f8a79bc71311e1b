/*
 * Defines a wizard step that is itself a list of areas. When one of its child steps asks to move,
 * the request is passed on as this list's own ShowNext or ShowPrevious with the same parameter. An
 * enclosing wizard therefore moves past the whole list rather than between its children.
 */
using System;
using System.Collections.Specialized;
using System.Linq;

namespace QUAREFEN.Core.Client.Area
{
    public abstract class WizardStepListAreaViewModel : ListBaseAreaViewModel, IWizardStepAreaViewModel
    {
        public event EventHandler<EventArgs<WizardParameter>> ShowNext;
        public event EventHandler<EventArgs<WizardParameter>> ShowPrevious;

        protected WizardStepListAreaViewModel(IAreaReader areaReader) : base(areaReader)
        {
            // This handler is subscribed after the base constructor's handler, so the base
            // collection handling runs first.
            Areas.CollectionChanged += OnAreasCollectionChanged;
        }

        private void OnAreasCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            // Old items are detached before new ones are attached, so a child that is replaced by
            // itself ends up wired exactly once.
            args.OldItems?.OfType<IWizardStepAreaViewModel>().ForEach(Unregister);
            args.NewItems?.OfType<IWizardStepAreaViewModel>().ForEach(Register);
        }

        private void Register(IWizardStepAreaViewModel area)
        {
            area.ShowNext += OnShowNext;
            area.ShowPrevious += OnShowPrevious;
        }

        private void Unregister(IWizardStepAreaViewModel area)
        {
            area.ShowNext -= OnShowNext;
            area.ShowPrevious -= OnShowPrevious;
        }

        private void OnShowPrevious(object sender, EventArgs<WizardParameter> eventArgs)
        {
            // This list becomes the sender, and the child's position within the list plays no
            // part.
            GoToPreviousStep(eventArgs.Value);
        }

        private void OnShowNext(object sender, EventArgs<WizardParameter> eventArgs)
        {
            GoToNextStep(eventArgs.Value);
        }

        protected void GoToNextStep()
        {
            GoToNextStep(new WizardParameter());
        }

        protected void GoToNextStep(WizardParameter parameter)
        {
            ShowNext?.Invoke(this, new EventArgs<WizardParameter>(parameter));
        }

        protected void GoToPreviousStep()
        {
            GoToPreviousStep(new WizardParameter());
        }

        protected void GoToPreviousStep(WizardParameter parameter)
        {
            ShowPrevious?.Invoke(this, new EventArgs<WizardParameter>(parameter));
        }

        /// <summary>
        /// The parameter is ignored by default, as in the single-step base.
        /// </summary>
        public virtual void OnActivate(WizardParameter parameter)
        {
            OnActivate();
        }
    }
}
