/*
 * An instruction that shows the desktop measure area and then opens a transparent window over all
 * screens, hosting the measure area. Parse ignores the XML element and returns this same instance.
 * The window reuses the injected resolver, so it shares the caller's dependencies.
 */
using QUAREFEN.Core.Client;
using QUAREFEN.Core.Client.Area;
using QUAREFEN.Core.Dependency;
using QUAREFEN.Core.Language;
using System.Xml.Linq;

namespace QUAREFEN.DesktopMeasure
{
    public class MeasureInstruction : IInstruction
    {
        private readonly IAreaService areaService;
        private readonly IDependencyResolver resolver;

        public MeasureInstruction(IAreaService areaService, IDependencyResolver resolver)
        {
            this.areaService = areaService;
            this.resolver = resolver;
        }

        public IInstruction Parse(XElement instructionElement) { return this; }

        public void Execute()
        {
            // Make sure area is shown in the background
            areaService.Show<DesktopMeasureAreaViewModel>();

            // Show custom window above
            System.Windows.Application.Current.Dispatcher.InvokeIfRequired(() =>
            {
                // The window is built inside the dispatcher callback because WPF windows must be
                // created on the UI thread; fullscreen is disabled and exceptions terminate the
                // window.
                var window = WindowManager.Create<TransparentAllScreenWindow>()
                    .WithExistingDependencyInjection(resolver)
                    .WithArea<MeasureAreaViewModel>()
                    .DisableFullscreen()
                    .TerminateOnException()
                    .GetInstance();

                window.Show();
            });
        }
    }
}
