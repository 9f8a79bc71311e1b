/*
 * Turns each Action child of a module element into an ActionViewModel. Icon and tooltip strings
 * are read straight from the element, and the instruction list comes from the injected instruction
 * reader. The optional dependency resolver is passed through to that reader unchanged.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using QUAREFEN.Core.DataAccess;
using QUAREFEN.DevHelper.Modules.ViewModels;
using QUAREFEN.Core.Language;
using QUAREFEN.Core.Dependency;

namespace QUAREFEN.DevHelper.Modules.DataAccess {
    class ActionViewModelReader : IActionViewModelReader {
        private readonly IInstructionReader instructionReader;


        public ActionViewModelReader(IInstructionReader instructionReader) {
            this.instructionReader = instructionReader;
        }

        /// <summary>
        /// This is an iterator, so no element is read until the result is enumerated, and each new
        /// enumeration builds fresh view models.
        /// </summary>
        public IEnumerable<ActionViewModel> ReadViewModels(XElement modulElement, IDependencyResolver resolver = null) {
            IEnumerable<XElement> elements = modulElement.Elements("Action");
            foreach (XElement element in elements) {
                string icon = element.TryGetString("Icon");
                string toolTip = element.TryGetString("ToolTip");

                IEnumerable<IInstruction> instructions = this.instructionReader.TryRead(element, resolver);
                // ActionViewModel throws if TryRead returned null; because execution is deferred,
                // that error surfaces while enumerating, not at the ReadViewModels call.
                yield return new ActionViewModel(instructions, icon, toolTip);
            }
        }
    }
}
