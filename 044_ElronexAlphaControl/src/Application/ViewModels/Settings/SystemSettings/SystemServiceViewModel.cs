/*
 * Shows the state of the Windows service named A2SERVICE and lets an administrator restart it. The
 * status is queried on a worker task and assigned back on the UI thread. RestartService marks the
 * status Restarting, launches this program elevated to do the restart, then queries the status
 * again. The static Restart method actually stops and starts the service, within one shared
 * timeout.
 */
using Caliburn.Micro;

using Elronex.AlphaControl.Domain;
using Elronex.Library;

using System;
using System.ComponentModel.Composition;
using System.ServiceProcess;
using System.Threading.Tasks;

namespace Elronex.AlphaControl.Application.ViewModels.Settings.SystemSettings
{
   [PartCreationPolicy(CreationPolicy.NonShared)]
   [Export(typeof(SystemServiceViewModel))]
   public class SystemServiceViewModel : ViewModelBase
   {
      private static readonly string ServiceName = "A2SERVICE";
      /// <summary>
      /// This is the total budget for stopping and starting together, not a limit for each step.
      /// </summary>
      private static readonly int RestartTimeoutMilliseconds = 10000;

      /// <summary>
      /// Holds the enum's default value until the first status query completes.
      /// </summary>
      private ServiceStatus _status;

      public SystemServiceViewModel()
      {
         RefreshServiceStatus();
      }

      public ServiceStatus Status
      {
         get
         {
            return _status;
         }
         set
         {
            // Only a real change raises notifications, and CanRestartService is re-raised with it
            // because it depends on Status.
            if (!_status.Equals(value))
            {
               _status = value;
               NotifyOfPropertyChange(() => Status);
               NotifyOfPropertyChange(() => CanRestartService);
            }
         }
      }

      public bool CanRestartService
      {
         get
         {
            // Restart is blocked while the service is missing, while a restart is in progress, and
            // for non-administrators.
            return Status != ServiceStatus.NotInstalled &&
                   Status != ServiceStatus.Restarting &&
                   IoC.Get<IAppPrincipal>().IsAdministrator;
         }
      }

      public void RefreshServiceStatus()
      {
         Task<ServiceStatus> statusTask = new Task<ServiceStatus>(() =>
                                                         {
                                                            try
                                                            {
                                                               using (ServiceController controller = new ServiceController(ServiceName))
                                                               {
                                                                  // Only Running maps to Running; every other
                                                                  // controller state, pending ones included, is shown
                                                                  // as Stopped.
                                                                  return controller.Status == ServiceControllerStatus.Running
                                                                     ? ServiceStatus.Running
                                                                     : ServiceStatus.Stopped;
                                                               }
                                                            }
                                                            catch (InvalidOperationException)
                                                            {
                                                               // ServiceController reports a service that does not
                                                               // exist with InvalidOperationException, which is
                                                               // shown as NotInstalled.
                                                               return ServiceStatus.NotInstalled;
                                                            }
                                                            catch (Exception)
                                                            {
                                                               return ServiceStatus.Stopped;
                                                            }
                                                         });

         // Status is assigned through the UI thread because its setter raises change notifications
         // for bound controls.
         statusTask.ContinueWith(t =>
                        {
                           Execute.OnUIThread(() =>
                                              {
                                                 Status = t.Result;
                                              });
                        });

         statusTask.Start();
      }

      public static bool Restart()
      {
         try
         {
            using (ServiceController controller = new ServiceController(ServiceName))
            {
               int begin = Environment.TickCount;
               TimeSpan timeout = TimeSpan.FromMilliseconds(RestartTimeoutMilliseconds);
               // A service that is not running skips the stop step and is only started.
               if (controller.Status == ServiceControllerStatus.Running)
               {
                  controller.Stop();
                  controller.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
               }
               int ended = Environment.TickCount;
               // The start wait gets what is left of the budget: if stopping took 3000 ms,
               // starting may wait 7000 ms.
               timeout = TimeSpan.FromMilliseconds(RestartTimeoutMilliseconds - (ended - begin));
               controller.Start();
               controller.WaitForStatus(ServiceControllerStatus.Running, timeout);
            }
            // Any failure, a wait timing out included, returns false instead of throwing.
            return true;
         }
         catch
         {
            return false;
         }
      }

      public void RestartService()
      {
         if (!CanRestartService)
            return;

         // Setting Restarting first disables the command until the refresh after the restart task
         // replaces the status.
         Status = ServiceStatus.Restarting;
         NotifyOfPropertyChange(() => CanRestartService);

         Task restartTask = new Task(() =>
                            {
                               try
                               {
                                  // The restart is done by this program started elevated with the
                                  // restart switch, which AppMain runs through the static Restart method.
                                  Computer.RunAppWithArgs(Computer.ProcessStartInfoArgs.InstallRestart, null);
                               }
                               catch (Exception e)
                               {
                                  Logger.Fatal("RestartService: Exception {0}", e.Message);
                               }
                            });

         restartTask.ContinueWith(t =>
                         {
                            // The refresh runs whether the launch succeeded or threw, because the
                            // exception is caught inside the task.
                            RefreshServiceStatus();
                         });
         restartTask.Start();
      }
   }
}
