/*
 * Runs a typed command line as an external process, replacing $(FileName) with the project path.
 * The run button checks and splits the text, then starts the process with its standard output
 * redirected to App.DebugOutput line by line. Every path hides the dialog, with DialogResult false
 * on failure or cancel and true once the process starts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;


namespace GameConfig.View.Windows
{
	/// <summary>
	/// Interaction logic for RunExternalWindow.xaml
	/// </summary>
	public partial class RunExternalWindow : Window
	{
		public RunExternalWindow()
		{
			this.InitializeComponent();
		}

		private void RunButton_Click(object sender, RoutedEventArgs e)
		{
			if (CommandTextBox.Text == string.Empty)
			{
				FailClose();
				App.DebugOutput.Append("Command is empty.");
				return;
			}
			
			// The path is quoted, so a path with spaces reaches the tool as one argument.
			string com = CommandTextBox.Text.Replace("$(FileName)", "\"" + App.ProjectManager.ProjectPath + "\"");
            string[] split = com.Split(' ');
            // A command with no space, such as a bare executable name, is rejected.
            if (split.Count() < 2)
            {
                FailClose();
                App.DebugOutput.Append("Command format not supported.");
                return;
            }
            // The first space-separated token is the executable and everything after that space is
            // the argument string, e.g. "tool.exe -v x" gives file "tool.exe" and args "-v x".
            string file = split.FirstOrDefault();
            string args = com.Remove(0, file.Length + 1);

            try
            {
                Process process = new Process();
                process.StartInfo.FileName = file;
                process.StartInfo.Arguments = args;
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.RedirectStandardOutput = true;
                process.EnableRaisingEvents = true;
                process.OutputDataReceived += new DataReceivedEventHandler(Process_OutputDataReceived);
                process.Start();
                process.BeginOutputReadLine();    
            }
            catch (Exception)
            {
                FailClose();
                App.DebugOutput.Append("Process Failed.");
                return;
            }
			
            // Success only means the process started; its exit is not awaited, so output can keep
            // arriving after the dialog hides.
            SuccessClose();
            App.DebugOutput.Append("Command Executed.");
		}

        void Process_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            App.DebugOutput.Append(e.Data);
        }

		private void CancelButton_Click(object sender, RoutedEventArgs e)
		{
			FailClose();
		}
		
		private void FailClose()
		{
			this.DialogResult = false;
			this.Hide();
		}
		
		private void SuccessClose()
		{
			this.DialogResult = true;
			this.Hide();
		}
	}
}
