using System;



using System.Diagnostics;

using System.Threading;



namespace ixlera

{
    // Exception class

    public class CmdRunnerException : Exception

    {

        public CmdRunnerException(String message) : base(message) { }

    }



    public class CmdRunner

    {

        // Private Members



        private Process _processObject;

        private String _outputString;

        private String _errorString;

        public System.Threading.Thread outputThread;

        public String OutputString

        {

            get { return _outputString; }

        }



        public String ErrorString

        {

            get { return _errorString; }

        }

        // define the Timeout variable to hold the maximum time limit for the exe to run

        private int _ProcessTimeOutMilliseconds = Int32.MaxValue;

        // to store the return value from the CMD

        private int _exitcode = 0;



        // Constructor



        public CmdRunner()

        {

            // do nothing

        }



        public int exitcode // to store exit code

        {

            get { return _exitcode; }

        }



        public int ProcessTimeOutMilliseconds

        {

            get { return _ProcessTimeOutMilliseconds; }

            set { _ProcessTimeOutMilliseconds = value; }

        }

        /// <summary>
        /// Runs cmd with args, feeding inputText on stdin, and fills OutputString, ErrorString and
        /// exitcode. A timeout of 0 means use ProcessTimeOutMilliseconds, which starts at
        /// Int32.MaxValue. outputText is set only when the exit code is 0.
        /// </summary>
        public void executeCommand(String cmd, String args, String workingDirectory, String inputText, out String outputText, int timeoutMilliseconds = 0, bool isRealTime = false)

        {

            outputText = ""; //preset outputText

            if (timeoutMilliseconds == 0)

            {

                timeoutMilliseconds = ProcessTimeOutMilliseconds;

            }



            // Create the Process Ojbect

            _processObject = new Process();

            // cmd is the filename (exe to be launched)

            _processObject.StartInfo.FileName = cmd;

            // args holds the arguments

            _processObject.StartInfo.Arguments = args;

            // Set the working directory

            _processObject.StartInfo.WorkingDirectory = workingDirectory;

            // Run the command in the Background

            _processObject.StartInfo.CreateNoWindow = true;

            _processObject.StartInfo.UseShellExecute = false;

            // Stdin must be redirected so inputText can be written and the stream closed; an
            // interactive child would otherwise wait on input forever.
            _processObject.StartInfo.RedirectStandardInput = true;

            _processObject.StartInfo.RedirectStandardOutput = true;

            _processObject.StartInfo.RedirectStandardError = true;

            if (isRealTime)

            {

                // For any realtime output that some exes may display

                _processObject.OutputDataReceived += new DataReceivedEventHandler(OutputDataReceived);

                // BeginOutputReadLine must come after Start, and the realtime handler then owns
                // stdout; the ReadToEnd in StandardOutputReader will throw on the same stream and
                // is swallowed there.
                _processObject.Start();

                _processObject.BeginOutputReadLine();

            }

            else

            {

                _processObject.Start();

            }



            // Write the input text to the process read stream

            // this will let us to Avoid the need for interractive

            // inputs to the batch file. Every time the batch asks for input

            // the string in the intputText will be passsed to the bacth

            if (inputText != null && inputText != "")

            {

                _processObject.StandardInput.WriteLine(inputText);

                _processObject.StandardInput.Flush();

            }

            // Closing stdin even when no input was sent gives the child end-of-file, so a tool
            // that reads stdin does not block.
            _processObject.StandardInput.Close();



            _outputString = "";

            _errorString = "";



            // Start a thread to read the standard output of the exe

            ThreadStart StandardOutputReaderThreadStart = new ThreadStart(StandardOutputReader);

            // stdout and stderr are drained on separate threads so neither pipe fills and stalls
            // the child while WaitForExit is waiting.
            outputThread = new Thread(StandardOutputReaderThreadStart);

            outputThread.Start();



            // Create a thread to read Standard Error

            ThreadStart StandardErrorReaderThreadStart = new ThreadStart(StandardErrorReader);

            Thread errorThread = new Thread(StandardErrorReaderThreadStart);

            errorThread.Start();

            // Any args containing "-T" return at once without waiting, so exitcode and the output
            // strings are not settled; killCommand is the way to end such a run.
            if (args.Contains("-T")) //standard command to output log without terminating, e.g. gpsbabel -T file.gpx 3 way.gmx

            { // do not wait for exit

            }

            else

            {

                // Did the Process exit from the Wait or was it timedout

                if (_processObject.WaitForExit(timeoutMilliseconds))

                {

                    // Join the threads

                    if (!outputThread.Join(timeoutMilliseconds / 2))

                    {

                        // Each join gets half the timeout; with the Int32.MaxValue default that is
                        // about 12 days, so a hung reader in practice blocks here.
                        outputThread.Abort();

                    }

                    if (!errorThread.Join(timeoutMilliseconds / 2))

                    {

                        errorThread.Abort();

                    }



                }

                else

                {

                    // Timed out

                    // Thread Abort is necessary to stop ReadToEnd of the Output which is blocking otherwise

                    _outputString = "";

                    _processObject.Kill();

                    // Kill returns before the process has exited, and ExitCode below needs it gone.
                    _processObject.WaitForExit();

                    if (outputThread.IsAlive) outputThread.Abort();

                    if (errorThread.IsAlive) errorThread.Abort();

                    // The error reader has ended before this message replaces whatever stderr had,
                    // so it cannot overwrite it; the later exit code check sees a non-empty string.
                    errorThread.Join();

                    _errorString = "Timed out after " + timeoutMilliseconds.ToString() + " milliseconds";

                }



                // Exit code

                _exitcode = _processObject.ExitCode;



                // If Exit code is not equal to zero there is an error

                // return the OutputString from the exe

                // the ErrorString be accessed from the caller function

                if (_exitcode == 0)

                {

                    outputText = _outputString;

                }

                else

                {

                    if (_errorString == "")

                    {

                        // Only used when the child wrote nothing to stderr, so a real stderr
                        // message is never overwritten.
                        _errorString = "CmdRunner: exit code " + _processObject.ExitCode.ToString() + ": Unknown error";

                    }


                }

            }

        }

        /// <summary>
        /// Ends a process left running, for example one started with "-T", and records its exit
        /// code. Any error, including no process having been started, is swallowed.
        /// </summary>
        public void killCommand()

        {

            try

            {

                if (!_processObject.HasExited)

                {

                    _processObject.Kill();

                    // Kill returns before the process has exited, and ExitCode below needs it gone.
                    _processObject.WaitForExit();

                }
                // Exit code

                _exitcode = _processObject.ExitCode;



                // If Exit code is not equal to zero there is an error

                // the ErrorString be accessed from the caller function

                if (_exitcode != 0)

                {

                    if (_errorString == "")

                    {

                        _errorString = "CmdRunner: exit code " + _processObject.ExitCode.ToString() + ": Unknown error";

                    }


                }
            }
            catch
            {
                // do nothing
            }

        }

        /// <summary>
        /// Each realtime stdout line is passed to the current GPS location as an NMEA sentence; a
        /// null Data marks the end of the stream.
        /// </summary>
        private static void OutputDataReceived(object sendingProcess, DataReceivedEventArgs outLine)

        {

            if (outLine.Data != null)

            {

                Project.currentGPS.CurrentLocation.NMEA_Read(outLine.Data);

            }

        }

        public void StandardOutputReader()

        {

            try

            {

                String localString = _processObject.StandardOutput.ReadToEnd();

                // The reader threads and the caller share the string fields, so writes are done
                // under the instance lock.
                lock (this)

                {

                    _outputString = localString;

                }
            }

            catch

            {

            }

        }

        public void StandardErrorReader()

        {

            // whatever we receive in the stderr will be copied into the _errorString

            String localString = _processObject.StandardError.ReadToEnd();

            lock (this)

            {

                _errorString = localString;

            }
        }

    }

}
