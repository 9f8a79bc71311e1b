/*
 * Serves as the base for a single wizard step. The step calls GoToNextStep or GoToPreviousStep,
 * which raise events for the enclosing wizard; the parameterless forms send an empty
 * WizardParameter.
 */
using System;

namespace QUAREFEN.Core.Client.Area
{
    public abstract class WizardStepAreaViewModel : AreaViewModel, IWizardStepAreaViewModel
    {
        protected void GoToNextStep()
        {
            GoToNextStep(new WizardParameter());
        }

        protected void GoToNextStep(WizardParameter parameter)
        {
            // With no handler attached, as for a step outside a wizard, nothing happens.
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
        /// The parameter is ignored unless a subclass overrides this.
        /// </summary>
        public virtual void OnActivate(WizardParameter parameter)
        {
            OnActivate();
        }

        public event EventHandler<EventArgs<WizardParameter>> ShowNext;

        public event EventHandler<EventArgs<WizardParameter>> ShowPrevious;
    }
}
