/*
 * Defines the contract for a wizard step: it raises move requests and accepts a parameter when
 * activated.
 */
using System;

namespace QUAREFEN.Core.Client.Area
{
    interface IWizardStepAreaViewModel
    {
        event EventHandler<EventArgs<WizardParameter>> ShowNext;

        event EventHandler<EventArgs<WizardParameter>> ShowPrevious;

        void OnActivate(WizardParameter parameter);
    }
}
