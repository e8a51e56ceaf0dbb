/*
 * Runs an external analysis executable on one audio source and turns its console output into an
 * AucdTestResult. The static constructor puts the executable at a path shared by all instances.
 * RunTest then starts it with the detect mode and either a file argument or piped input. Three
 * background threads do the work while it runs: one feeds stdin from SrcStream, one parses stdout
 * into Result and ErrorInfo, and one turns stderr lines into progress events. The outcome is
 * decided only after the process exits.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using LoselessAudioValidator.Properties;
using ResourceStrings;

namespace LoselessAudioValidator.Lib
{
	public class AucdTester : WorkerBase
	{
		/// <summary>
		/// Shared by every instance and set once, by the static constructor.
		/// </summary>
		static string exetemp;

		int detectMode;
		Thread stdinInput;
		Thread stdoutReader;
		Thread stderrReader;
		ProgressEventArgs progressArgs;
		string srcFile;
		Stream srcStream;
		AucdTestResult result;
		
		static AucdTester()
		{
			exetemp = Environment.ExpandEnvironmentVariables(Text2.StringTable.NhLMyhZo4(6270));
			// The executable is extracted only when no file exists at the expanded path, so a file
			// already there is run as it stands.
			if (!File.Exists(exetemp))
			{
				WorkerBase.ExtractFile(Resources.naXiDpLiq(), exetemp);
			}
		}


		public string SrcFile
		{
			get { return srcFile; }
			set { srcFile = value; }
		}
		public Stream SrcStream
		{
			get { return srcStream; }
			set { srcStream = value; }
		}
		public int DetectMode
		{
			get { return detectMode; }
			set
			{
				// Accepts 0 through 40 inclusive; -1 or 41 throws.
				if (value < 0 || value > 40)
					throw new ArgumentOutOfRangeException();
				detectMode = value;
			}
		}

		public AucdTestResult Result
		{
			get { return result; }
			private set { result = value; }
		}

		Regex patFrequency = new Regex(Text2.StringTable.NhLMyhZo4(6314));
		Regex patResult = new Regex(Text2.StringTable.NhLMyhZo4(6352));
		Regex patProgress = new Regex(Text2.StringTable.NhLMyhZo4(6442));

		public AucdTester()
		{
			// Set through the property so the default of 8 passes the same range check.
			DetectMode = 8;
		}

		public void RunTest()
		{
			ErrorInfo = null;
			Success = false;

			StringBuilder sb = new StringBuilder();
			sb.Append(Text2.StringTable.NhLMyhZo4(6466));
			sb.AppendFormat(Text2.StringTable.NhLMyhZo4(6474), DetectMode.ToString());
			// A stream takes precedence over SrcFile; with neither set, the method throws before
			// any process is started.
			if (SrcStream != null)
				sb.Append(Text2.StringTable.NhLMyhZo4(6490));
			else if (!String.IsNullOrEmpty(SrcFile))
				sb.AppendFormat(Text2.StringTable.NhLMyhZo4(6500), SrcFile);
			else
				throw new InvalidOperationException(Text2.StringTable.NhLMyhZo4(6516));

			ProcessStartInfo procinfo = new ProcessStartInfo(exetemp, sb.ToString());
			procinfo.RedirectStandardError = true;
			procinfo.RedirectStandardInput = SrcStream != null;
			procinfo.RedirectStandardOutput = true;
			procinfo.CreateNoWindow = true;
			procinfo.WindowStyle = ProcessWindowStyle.Hidden;
			// Redirecting the standard streams requires UseShellExecute to be false.
			procinfo.UseShellExecute = false;

			// Result and progressArgs are created before the process starts because the reader
			// threads write into them as soon as they run.
			Result = new AucdTestResult();
			progressArgs = new ProgressEventArgs() { ActionMessage = StringResources.LocalizedText48() };
			OnProgressChanged(progressArgs);
			Process proc = Process.Start(procinfo);
			stdoutReader = new Thread(new ParameterizedThreadStart(ReadStandardOutput));
			stdoutReader.IsBackground = true;
			stdoutReader.Start(proc.StandardOutput);
			stderrReader = new Thread(new ParameterizedThreadStart(ReadStandardError));
			stderrReader.IsBackground = true;
			stderrReader.Start(proc.StandardError);
			if (SrcStream != null)
			{
				stdinInput = new Thread(new ParameterizedThreadStart(WriteStandardInput));
				stdinInput.IsBackground = true;
				stdinInput.Start(proc.StandardInput);
			}

			// Waits with no timeout, so a child that never exits blocks RunTest.
			proc.WaitForExit();

			KillThread(stdinInput);
			KillThread(stdoutReader);
			KillThread(stderrReader);
			proc.Dispose();

			// Only ErrorInfo decides success here; the Success flag the output reader sets on a
			// result line is overwritten.
			Success = String.IsNullOrEmpty(ErrorInfo);
			if (Success)
				OnRunCompleted();
			else
			{
				// A failed run leaves Result null rather than partly filled.
				Result = null;
				OnRunError();
			}
		}
		
		void ReadStandardOutput(object arg)
		{
			StreamReader reader = arg as StreamReader;
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				Match m = patFrequency.Match(line);
				if (m.Success)
				{
					// Parsed with the invariant culture ('.' as the decimal point), so the locale
					// the program runs under does not change how the numbers read.
					float frequency = float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
					// Markers are tried in order and the first one found wins. The first seven
					// checks need the marker after position 0, while the two smoothness checks
					// also accept it at the start of the line.
					if (line.IndexOf(Text2.StringTable.NhLMyhZo4(6548)) > 0)				// High boundary frequency
						Result.HiBoundaryFrequency = frequency;
					else if (line.IndexOf(Text2.StringTable.NhLMyhZo4(6574)) > 0)			// Low boundary frequency
						Result.LoBoundaryFrequency = frequency;
					else if (line.IndexOf(Text2.StringTable.NhLMyhZo4(6600)) > 0)			// High-cut frequency
						Result.HiCutFrequency = frequency;
					else if (line.IndexOf(Text2.StringTable.NhLMyhZo4(6616)) > 0)			// Low boundary frequency
						Result.LoBoundaryFrequency = frequency;
					else if (line.IndexOf(Text2.StringTable.NhLMyhZo4(6642)) > 0)			// Low-cut frequency
						Result.LowCutFrequency = frequency;
					else if (line.IndexOf(Text2.StringTable.NhLMyhZo4(6658)) > 0)			// Possibility boundary frequency
						Result.PossibilityBoundaryFrequency = frequency;
					else if (line.IndexOf(Text2.StringTable.NhLMyhZo4(6698)) > 0)			// Coefficient Nonlinearity A-Phase
						Result.CoefficientNonlinearityAPhase = frequency;
					else if (line.IndexOf(Text2.StringTable.NhLMyhZo4(6748)) != -1)		// 1st order smoothness
						Result.FirstOrderSmothness = frequency;
					else if (line.IndexOf(Text2.StringTable.NhLMyhZo4(6774)) != -1)		// 2nd order smoothness
						Result.SecondOrderSmothness = frequency;
				}
				// Every line is also checked against the result and error patterns, whatever the
				// frequency match gave, so one line can set several fields.
				m = patResult.Match(line);
				if (m.Success)
				{
					string kind = m.Groups[1].Value;
					if (kind == Text2.StringTable.NhLMyhZo4(6802))
						Result.Result = AucdTestResultType.MPEG;
					else if (kind == Text2.StringTable.NhLMyhZo4(6814))
						Result.Result = AucdTestResultType.CDDA;
					else
						Result.Result = AucdTestResultType.Unknown;
					// Parsed with the current culture, unlike the frequencies; a value that is not
					// an integer throws on this reader thread.
					Result.Possibility = int.Parse(m.Groups[2].Value);
					Success = true;
				}
				// The whole line is kept, and a later error line replaces an earlier one.
				if (line.IndexOf(Text2.StringTable.NhLMyhZo4(6826)) != -1)
					ErrorInfo = line;
			}
		}

		void ReadStandardError(object arg)
		{
			StreamReader reader = arg as StreamReader;
			while (true)
			{
				string line = reader.ReadLine();
				if (line == null)
					break;
				Match m = patProgress.Match(line);
				if (m.Success)
				{
					// The same ProgressEventArgs object is reused for every update, and handlers
					// run on this background thread.
					progressArgs.CurrentCount = int.Parse(m.Groups[1].Value);
					OnProgressChanged(progressArgs);
				}
			}
		}

		void WriteStandardInput(object arg)
		{
			StreamWriter writer = arg as StreamWriter;
			// Bytes go straight to the underlying stream, so the StreamWriter's encoding is never
			// applied.
			FileStream fs = writer.BaseStream as FileStream;
			byte[] buf = new byte[16384];
			int read;
			while ((read = SrcStream.Read(buf, 0, buf.Length)) > 0)
			{
				fs.Write(buf, 0, read);
			}
			// Closing the writer gives the child end of input; SrcStream is closed as well, so the
			// caller cannot reuse it.
			writer.Close();
			SrcStream.Close();
		}
	}
}
