/*
 * Wraps a fixed list of instructions as a bindable action with an icon and a tooltip.
 * ExecuteCommand calls Execute, which starts ExecuteSafe as a task and returns immediately. The
 * instructions then run in order, and any failure is reported in a message box.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using QUAREFEN.Core;
using QUAREFEN.Core.Client;
using QUAREFEN.Core.Language;
using QUAREFEN.DevHelper.Modules.Properties;
using System;
using System.Threading.Tasks;

namespace QUAREFEN.DevHelper.Modules.ViewModels {

    public class ActionViewModel : QUAREFEN.Core.Client.ViewModel{
        #region Field(s)
        private readonly IList<IInstruction> instructions;
        #endregion

        #region Properti(es)
        public Uri Icon { get; private set; }

        public string ToolTip { get; private set; }

        public ActionCommand ExecuteCommand { get; private set; }
        #endregion

        #region Constructor(s)
        /// <exception cref="System.ArgumentNullException">Is thrown when instructions is null</exception>
        public ActionViewModel(IEnumerable<IInstruction> instructions, string icon, string toolTip) {
            if (instructions == null) { throw new ArgumentNullException(nameof(instructions)); }

            // ToList enumerates the source once, so a lazy sequence is evaluated here and later
            // changes to it do not affect the action.
            this.instructions = instructions.ToList();
            // The icon path is joined to the application base directory; the Uri constructor
            // throws if the combined string is not an absolute URI.
            Icon = new Uri(PathNavigator.Combine(AppDomain.CurrentDomain.BaseDirectory, icon), UriKind.Absolute);
            ToolTip = toolTip;

            ExecuteCommand = new ActionCommand(Execute);
        }
        #endregion

        #region Method(s)
        private void Execute() {
            System.Threading.Tasks.Task.Factory.StartNew(ExecuteSafe);
        }

        private void ExecuteSafe() {
            try {
                // The first exception stops the remaining instructions, and only that exception's
                // message is shown.
                this.instructions.ForEach(x => {
                    x.Execute();
                });
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, Resources.ErrorOnActionExecute);
            }
        }
        #endregion
    }
}
