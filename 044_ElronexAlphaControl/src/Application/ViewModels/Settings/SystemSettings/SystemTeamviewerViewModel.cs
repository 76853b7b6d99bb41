/*
 * Offers two support actions: opening a vendor website in the default browser, and starting an
 * executable shipped beside the program, with an error message shown through a coroutine when that
 * file is missing.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Domain;

namespace Elronex.AlphaControl.Application.ViewModels.Settings.SystemSettings
{
   [PartCreationPolicy(CreationPolicy.NonShared)]
   [Export(typeof(SystemTeamviewerViewModel))]
   public class SystemTeamviewerViewModel : ViewModelBase
   {
      public void OpenTeamviewerWebsite()
      {
         Process.Start("http://www.teamviewer.com");
      }

      public void StartTeamviewer()
      {
         // The first command-line argument is the program's path, so the executable is looked up
         // in the program's own directory.
         var exeName = Path.GetDirectoryName(Environment.GetCommandLineArgs()[0]) + "\\TeamViewerQS.exe";
         if (File.Exists(exeName))
         {
            Process.Start(exeName);
         }
         else
         {
            var routine = new MessengerErrorRoutine("Error: Could not find executeable: " + exeName + ". Please make sure the application is correctly installed.");
            Caliburn.Micro.Coroutine.BeginExecute(routine.GetEnumerator());
         }
      }
   }
}
