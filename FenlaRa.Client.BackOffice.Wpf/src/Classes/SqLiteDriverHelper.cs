/*
 * Installs the SQLite ODBC driver when it is not yet registered, by running the installer from a
 * SqLite folder beside the executing assembly, and reports progress through StatusHandler. Install
 * only starts the installer and returns; later results arrive through the process events. The
 * Exited handler checks the driver again to report success or a warning.
 */
using CODE.Framework.Wpf.Mvvm;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using FenlaRa.Client.BackOffice.Wpf.Classes.Args;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public class SqLiteDriverHelper
    {
        /// <summary>
        /// Install SqLite
        /// </summary>
        public void Install()
        {
            // Does nothing if the driver is already present. A missing SqLite folder raises an
            // error status, while a missing installer file inside that folder returns without any
            // status.
            if (!DriversHelper.DoesDriverExist("SQLite3 ODBC Driver"))
            {
                var executingDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                if (executingDir != null)
                {
                    var sqLiteDir = Path.Combine(executingDir, "SqLite");
                    if (Directory.Exists(sqLiteDir))
                    {
                        var sqLiteExe = Path.Combine(sqLiteDir, "sqliteodbc.exe");
                        if (File.Exists(sqLiteExe))
                        {
                            var psi = new ProcessStartInfo
                            {
                                FileName = sqLiteExe,
                            };
                            // Process.Start can return null, so the event hooks are attached only
                            // when a process object comes back.
                            var process = Process.Start(psi);
                            if (process != null)
                            {
                                // EnableRaisingEvents must be true for Exited to be raised. With
                                // no SynchronizingObject set, Exited runs on a thread-pool thread,
                                // so StatusHandler subscribers may be called off the UI thread.
                                process.EnableRaisingEvents = true;
                                process.ErrorDataReceived += process_ErrorDataReceived;
                                process.Exited += process_Exited;
                                process.OutputDataReceived += process_OutputDataReceived;
                            }
                        }
                    }
                    else
                    {
                        OnStatusChanged(new StatusArgs
                        {
                            ApplicationStatus = ApplicationStatus.Error,
                            Status = "Unable to locate SqLite installation."
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Process Output Data Received
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event</param>
        private void process_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            // Installer output lines are passed on as Ready status.
            OnStatusChanged(new StatusArgs
            {
                ApplicationStatus = ApplicationStatus.Ready,
                Status = e.Data
            });
        }

        /// <summary>
        /// Process Exited
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event</param>
        private void process_Exited(object sender, EventArgs e)
        {
            // Success is judged by whether the driver is now registered, not by the installer's
            // exit code.
            if (DriversHelper.DoesDriverExist("SQLite3 ODBC Driver"))
            {
                OnStatusChanged(new StatusArgs
                {
                    ApplicationStatus = ApplicationStatus.Ready,
                    Status = "Installation of SqLite Completed Successfully!"
                });
            }
            else
            {
                OnStatusChanged(new StatusArgs
                {
                    ApplicationStatus = ApplicationStatus.Warning,
                    Status = "Failed to recognize SqLite Drivers. Reports Engine will not work properly."
                });
            }
        }

        /// <summary>
        /// Process Output Data Error Received
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event</param>
        private void process_ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            // Installer error output is reported as a Warning rather than an Error status.
            OnStatusChanged(new StatusArgs
            {
                ApplicationStatus = ApplicationStatus.Warning,
                Status = e.Data
            });
        }

        /// <summary>
        /// Public delegate field; when it has no subscriber, OnStatusChanged drops the status.
        /// </summary>
        public EventHandler<StatusArgs> StatusHandler;
        private void OnStatusChanged(StatusArgs args)
        {
            if (StatusHandler != null)
                StatusHandler(this, args);
        }
    }
}
