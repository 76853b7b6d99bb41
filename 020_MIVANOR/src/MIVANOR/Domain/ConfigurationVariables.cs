/*
 * Holds public, mutable settings naming a settings database file, an application data folder and
 * the special folder that folder sits under.
 */
using System;

namespace MIVANOR.Domain
{
    public class ConfigurationVariables
    {
        public string DB_NAME = "G1Setttings.db";
        public string APP_DATA_FOLDER = "ELRONEX G1 Configurator";
        public Environment.SpecialFolder APP_DATA_PATH = Environment.SpecialFolder.ApplicationData;

        public ConfigurationVariables()
        {
        }
    }
}
