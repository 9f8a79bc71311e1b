using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using QUAREFEN.Core;
using QUAREFEN.Core.Client.Area;
using QUAREFEN.Core.Client.Properties;

namespace QUAREFEN.Core.Client
{
    /// <summary>
    /// Displays outputs of processes in a full sized window.
    /// </summary>
    public class ConsoleAreaViewModel : AreaViewModel, IConsoleAreaViewModel
    {
        /// <summary>
        /// Hide(this) in Close goes through this service.
        /// </summary>
        private readonly IAreaService areaService;

        private string _NOTUSE_Output;

        /// <summary>
        /// The reader task and the Exited handler append to Output from different threads.
        /// </summary>
        private readonly object outputLock = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="ConsoleAreaViewModel"/> class.
        /// </summary>
        public ConsoleAreaViewModel(IAreaService areaService)
        {
            // Close needs the service, so a missing one fails here rather than on the first close.
            if(areaService == null)
            {
                throw new ArgumentNullException("areaService");
            }

            // Default wait of 10000 ms (10 seconds) before the console closes itself after a
            // process exits with code 0.
            CloseTimeout = 10000;

            this.areaService = areaService;

            CopyToClipboardCommand = new ActionCommand(CopyToClipboard);
            CloseCommand = new ActionCommand(Close);

            Title = Resources.ConsoleTitle;
        }

        /// <summary>
        /// Gets the attached process.
        /// </summary>
        /// <value>
        /// The attached process.
        /// </value>
        public Process AttachedProcess { get; private set; }

        /// <summary>
        /// Gets or sets the close timeout in millisecond.
        /// </summary>
        /// <value>
        /// The close timeout.
        /// </value>
        public int CloseTimeout { get; set; }

        /// <summary>
        /// Gets or sets the output.
        /// </summary>
        public string Output
        {
            get => _NOTUSE_Output;
            set
            {
                // An unchanged text raises no change notification.
                if(Equals(_NOTUSE_Output, value))
                {
                    return;
                }

                _NOTUSE_Output = value;

                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Gets the copy to clipboard command.
        /// </summary>
        public ActionCommand CopyToClipboardCommand { get; }

        /// <summary>
        /// Gets the close command.
        /// </summary>
        public ActionCommand CloseCommand { get; }

        /// <summary>
        /// Closes this instance.
        /// </summary>
        public void Close()
        {
            areaService.Hide(this);
        }

        private void CopyToClipboard()
        {
            // Output is null before the first line and right after Listen.
            Clipboard.SetText(Output ?? string.Empty);
        }

        /// <summary>
        /// Writes an noew line to <see cref="Output"/>.
        /// </summary>
        public void WriteLine()
        {
            WriteLine(string.Empty);
        }

        /// <summary>
        /// Writes an formatted, new line to <see cref="Output"/>.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="values">The values.</param>
        public void WriteLine(string format, params object[] values)
        {
            // string.Format throws a FormatException when the placeholders in format do not fit
            // values.
            var line = string.Format(format, values);

            WriteLine(line);
        }

        /// <summary>
        /// Writes an new line to <see cref="Output"/>.
        /// </summary>
        /// <param name="line">The line.</param>
        public void WriteLine(string line)
        {
            // The whole text is rebuilt and assigned back, so every line raises one change for
            // Output. Writing "a" then "b" gives "a" + NewLine + "b" + NewLine.
            lock(outputLock)
            {
                Output += string.Concat(line, Environment.NewLine);
            }
        }

        /// <summary>
        /// Writes an formatted line to <see cref="Output"/>.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="values">The values.</param>
        public void Write(string format, params object[] values)
        {
            var message = string.Format(format, values);

            // Unlike WriteLine, no line break is appended.
            lock(outputLock)
            {
                Output += message;
            }
        }

        /// <summary>
        /// Listens the specified process.
        /// </summary>
        /// <param name="process">The process.</param>
        public void Listen(Process process)
        {
            AttachedProcess = process;
            // Exited only fires while EnableRaisingEvents is true.
            AttachedProcess.EnableRaisingEvents = true;
            AttachedProcess.Exited += OnAttachedProcessExited;
            // Clears text from an earlier process; appending to null works because string
            // concatenation treats null as empty.
            Output = null;

            // ReadLine blocks, so StandardOutput is read on a worker task. The loop ends when the
            // process closes its output and ReadLine returns null.
            Task.Factory.StartNew(() =>
            {
                string line;

                while((line = process.StandardOutput.ReadLine()) != null)
                {
                    WriteLine(line);
                }
            });
        }

        private void OnAttachedProcessExited(object sender, EventArgs eventArgs)
        {
            // The sender, as AttachedProcess is null once the area is hidden. Unhooked so the
            // handler runs once per attached process.
            var process = (Process)sender;
            process.Exited -= OnAttachedProcessExited;

            WriteLine();
            WriteLine("               x---------------------------x");
            WriteLine("               |      Process exited       |");
            WriteLine("               x---------------------------x");

            // A non-zero exit code keeps the console open and shows the code. Only exit code 0
            // closes it after CloseTimeout milliseconds.
            if(process.ExitCode != 0)
            {
                WriteLine("               |         Status {0}          |", process.ExitCode);
                WriteLine("               x---------------------------x");
            }
            else
            {
                Task.Factory.StartNew(() =>
                {
                    // The wait blocks a worker thread, not the thread that raised Exited.
                    System.Threading.Thread.Sleep(CloseTimeout);

                    Close();
                });
            }
        }

        /// <summary>
        /// Called on hide.
        /// </summary>
        public override void OnHide()
        {
            // Execute needs a process attached by Listen, and none remains once the area is
            // hidden.
            AttachedProcess = null;

            base.OnHide();
        }

        /// <summary>
        /// Execute a command on the attached process
        /// </summary>
        /// <param name="command"></param>
        public void Execute(string command)
        {
            // Needs redirected standard input. Flush sends the command at once instead of leaving
            // it buffered.
            AttachedProcess.StandardInput.WriteLine(command);
            AttachedProcess.StandardInput.Flush();
        }
    }
}
