/*
 * Keeps one shared list of calibration bottles built from two sources: the string properties of
 * CalBottleInitializer and the lines of a custom config file in the common application data
 * folder. GetCalibrationBottles builds the list on first use and again after AddToCfgFile,
 * ClearConfigFile or RemoveFromCfgFile clears the initialized flag. The file starts with a #
 * header line, every other line is a CalBottle.ToCfgFormat string, and lines starting with # are
 * skipped on each read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Elronex.Link.Elronex.Link.Access.Bottle;
using System.Reflection;

namespace Elronex.Link.Access.Bottle
{
    #region GasMediator



    public class GasMediator
    {

        #region static

        /// <summary>
        /// One fixed path for every read and write; the file itself is created on the first
        /// AddToCfgFile call.
        /// </summary>
        static readonly string CustomName = Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\clBtl.cfg";

        static readonly GasMediator Instance = new GasMediator();
        private GasMediator()
        {
        }
        public static GasMediator Singleton
        {
            get
            {
                return Instance;
            }
        }

        #endregion

        /// <summary>
        /// The only trigger for a rebuild, so changes made to the file by other code are not seen
        /// until one of this class's file methods resets it.
        /// </summary>
        bool initialized = false;

        List<CalBottle> bottles = new List<CalBottle>();

        /// <summary>
        /// Refills the same List object rather than replacing it, so a list a caller got earlier is
        /// cleared and refilled too; built-in bottles come first, then custom ones.
        /// </summary>
        private void InitCalGasBottles()
        {
            if (bottles == null)
            {
                bottles = new List<CalBottle>();
            }
            if (bottles.Count != 0)
            {
                bottles.Clear();
            }
            // collect the calibration bottle definitions from the embedded resources
            string[] initializers = GetInitializersFromResx();

            foreach (string b in initializers)
            {
                bottles.Add(new CalBottle(b));
            }

            // collect the custom calibration bottle defns
            string[] customInitializers = GetCustomInitializers();
            foreach (string b in customInitializers)
            {
                bottles.Add(new CalBottle(b));
            }
            initialized = true;
        }

        private static string[] GetInitializersFromResx()
        {
            List<string> initializers = new List<string>();
            CalBottleInitializer resources = new CalBottleInitializer();
            // GetProperties returns public instance and static properties in no guaranteed order;
            // the type check drops the ResourceManager and Culture properties.
            PropertyInfo[] pInfo = resources.GetType().GetProperties();
            foreach (PropertyInfo pin in pInfo)
            {
                if (pin.PropertyType == typeof(string))
                {
                    // The instance argument is ignored for static properties, so the throwaway
                    // instance only serves the GetType call.
                    initializers.Add((string)pin.GetValue(resources, null));
                }
            }
            string[] result = initializers.ToArray();
            return result;
        }

        public List<CalBottle> GetCalibrationBottles()
        {
            if (!initialized)
            {
                InitCalGasBottles();
            }
            // Returns the live cached list, not a copy.
            return bottles;
        }
        private static string[] GetCustomInitializers()
        {
            if (!File.Exists(CustomName))
            {
                return new string[] { };
            }

            List<string> customInitializers = new List<string>();
            using (StreamReader customStreamReader = new StreamReader(new FileStream(CustomName, FileMode.Open, FileAccess.Read)))
            {
                string customInitializer;
                do
                {
                    customInitializer = customStreamReader.ReadLine();
                    // Skips the header written by CreateConfigFile and any other comment lines.
                    if (!customInitializer.StartsWith("#"))
                    {
                        customInitializers.Add(customInitializer);
                    }
                }
                while (customStreamReader.Peek() != -1);
            }
            string[] result = customInitializers.ToArray();
            return result;
        }

        /// <summary>
        /// Appends a custom calibration bottle to the config file unless it has no gasses or is already stored.
        /// </summary>
        /// <param name="bottle"></param>
        public void AddToCfgFile(CalBottle bottle)
        {
            // The file is created before the checks, so even a rejected bottle leaves a
            // header-only file behind.
            if (!File.Exists(CustomName))
            {
                CreateConfigFile();
            }
            if (bottle.GetGasCount() == 0)
            {
                return;
            }
            // Duplicates are judged by CalBottle.Equals, that is identical ToCfgFormat text, which
            // re-reads and parses the whole file each call.
            if (ExistsInCfg(bottle))
            {
                return;
            }
            // Cleared so the next GetCalibrationBottles rebuilds and picks up the new line.
            this.initialized = false;
            using (StreamWriter sw = File.AppendText(CustomName))
            {
                sw.WriteLine(bottle.ToCfgFormat());
            }
        }
        private static bool ExistsInCfg(CalBottle findMe)
        {

            List<CalBottle> customBottles = new List<CalBottle>();
            customBottles.AddRange(GetCustomCalBottles());
            CalBottle bottle = customBottles.Find(delegate(CalBottle btl) { return btl.Equals(findMe); });
            bool foundIt = bottle != null;
            return foundIt;
        }


        private static void CreateConfigFile()
        {
            using (FileStream fileStream = File.Create(CustomName))
            {
                using (StreamWriter writer = new StreamWriter(fileStream))
                {
                    writer.WriteLine("# Custom Calibration Bottle and Cal Gasses");
                }
            }
        }


        /// <summary>
        /// Remove the config file if it exists
        /// </summary>
        public void ClearConfigFile()
        {
            if (File.Exists(CustomName))
            {
                try
                {
                    File.Delete(CustomName);
                }
                catch (UnauthorizedAccessException)
                {
                    // Only UnauthorizedAccessException is caught; other I/O errors propagate, and
                    // the finally block resets initialized either way.
                    global::Elronex.Trace.Logger.WriteLine("could not delete config file " + CustomName);
                }
                finally
                {
                    this.initialized = false;
                }
            }
        }

        public void RemoveFromCfgFile(CalBottle calBottle)
        {
            CalBottle[] customCalBottles = GetCustomCalBottles();
            if (customCalBottles.Length == 0)
            {
                return;
            }
            List<CalBottle> targerCalBottleList = new List<CalBottle>();
            targerCalBottleList.AddRange(customCalBottles);
                       
            if (!ExistsInCfg(calBottle))
            {
                return;
            }
            // Only the first equal bottle is removed; ExistsInCfg has already confirmed there is
            // one.
            CalBottle doomedCfg = targerCalBottleList.Find(bottle=>bottle.Equals(calBottle));
            targerCalBottleList.Remove(doomedCfg);

            this.initialized = false;
            // The file is rebuilt from scratch: AddToCfgFile recreates the header and appends each
            // remaining bottle. If the delete fails, every remaining bottle is already in the
            // file, so each append is skipped and the file stays unchanged.
            ClearConfigFile();
            foreach (CalBottle calGas in targerCalBottleList)
            {
                AddToCfgFile(calGas);
            }
        }
        /// <summary>
        /// Reads the custom cal bottles from the config file
        /// </summary>
        /// <returns></returns>
        private static CalBottle[] GetCustomCalBottles()
        {
            if (!System.IO.File.Exists(CustomName))
            {
                return new CalBottle[] { };
            }

            List<CalBottle> calBottles = new List<CalBottle>();
            using (StreamReader customStreamReader = new StreamReader(new FileStream(CustomName, FileMode.Open, FileAccess.Read)))
            {
                string customBottle;
                do
                {
                    customBottle = customStreamReader.ReadLine();
                    if (!customBottle.StartsWith("#"))
                    {
                        calBottles.Add(new CalBottle(customBottle));
                    }
                }
                while (customStreamReader.Peek() != -1);
            }
            return calBottles.ToArray();
        }
    }
    #endregion
}
