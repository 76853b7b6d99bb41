/*
 * Decides at startup whether this process is the first one for a name and user, and forwards later
 * launches' command lines to that first process. InitializeAsFirstInstance creates the mutex and
 * then either starts a background pipe listener or sends this process's arguments and returns
 * false. The listener hands each received argument list to the application's
 * SignalExternalCommandLineArgs on the UI dispatcher. The mutex and pipe name are shared static
 * state; Cleanup closes the mutex and clears the field that keeps the listener looping.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using System.Windows;


namespace Microsoft.Shell
{
    /// <summary>
    /// Keeps one running instance per user: the first instance holds a named mutex and listens on
    /// a named pipe; a later instance sends its command line there and ends.
    /// </summary>
    public static class SingleInstance<TApplication>
        where TApplication : System.Windows.Application, ISingleInstanceApp
    {
        private static Mutex _singleInstanceMutex;
        private static string _pipeName;

        public static bool InitializeAsFirstInstance(string uniqueName)
        {
            // Appending the user name keeps instances of different users apart, e.g. name "App"
            // for user "u1" gives "Appu1" for both the mutex and the pipe.
            string applicationIdentifier = uniqueName + Environment.UserName;
            _pipeName = applicationIdentifier;

            bool firstInstance;
            // firstInstance is true only when this call created the mutex, and in that case this
            // thread also owns it.
            _singleInstanceMutex = new Mutex(true, applicationIdentifier, out firstInstance);
            if (firstInstance)
            {
                var listener = new Thread(ListenForArguments) { IsBackground = true, Name = "SingleInstance" };
                listener.Start();
            }
            else
            {
                SignalFirstInstance(Environment.GetCommandLineArgs());
            }

            return firstInstance;
        }

        public static void Cleanup()
        {
            if (_singleInstanceMutex != null)
            {
                _singleInstanceMutex.Close();
                _singleInstanceMutex = null;
            }
        }

        private static void SignalFirstInstance(IList<string> args)
        {
            try
            {
                using (var client = new NamedPipeClientStream(".", _pipeName, PipeDirection.Out))
                {
                    // Waits up to 1000 ms for the first instance's pipe. A timeout throws, and the
                    // catch below swallows it.
                    client.Connect(1000);
                    using (var writer = new StreamWriter(client))
                    {
                        foreach (var arg in args)
                        {
                            writer.WriteLine(arg);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // The first instance did not answer; this instance ends anyway.
            }
        }

        private static void ListenForArguments()
        {
            // Each pass serves one connection with a new server stream. Once Cleanup clears the
            // field, the loop ends after the current wait is served, and any pipe error ends the
            // thread.
            while (_singleInstanceMutex != null)
            {
                try
                {
                    using (var server = new NamedPipeServerStream(_pipeName, PipeDirection.In))
                    {
                        server.WaitForConnection();
                        var args = new List<string>();
                        using (var reader = new StreamReader(server))
                        {
                            string line;
                            // Reads one argument per line until the client closes its end.
                            while ((line = reader.ReadLine()) != null)
                            {
                                args.Add(line);
                            }
                        }

                        var application = System.Windows.Application.Current;
                        if (application != null)
                        {
                            // The list is handed to the UI thread asynchronously. The cast assumes
                            // the running Application is a TApplication.
                            application.Dispatcher.BeginInvoke(new Action(() => ((TApplication)application).SignalExternalCommandLineArgs(args)));
                        }
                    }
                }
                catch (Exception)
                {
                    return;
                }
            }
        }
    }
}
