/*
 * Prepares the local working area by creating the application data folder when it does not yet
 * exist. The folder path is built from a special system folder and a configured subfolder name.
 */
using System;
using System.IO;

namespace MIVANOR.Domain
{
    public class WorkingEnvironment
    {
        private readonly ConfigurationVariables _environmentVars;
        
        public WorkingEnvironment(ConfigurationVariables environmentVars)
        {
            _environmentVars = environmentVars;
        }
        
        public void CreateEnvironment()
        {
            CreateDbDirectory();
        }

        private void CreateDbDirectory()
        {
            var folder = Path.Combine(Environment.GetFolderPath(_environmentVars.APP_DATA_PATH), _environmentVars.APP_DATA_FOLDER);
            if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
        }

    }
}
