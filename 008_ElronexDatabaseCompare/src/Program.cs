namespace Elronex.DatabaseCompare
{
    /// <summary>
    /// Class Program.
    /// </summary>
    internal class Program
    {
        /// <summary>
        /// Entry point of the application.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>System.Int32.</returns>
        private static int Main(string[] args)
        {
            // The process exit code is Execute's result: 0 on success or on leaving the menu,
            // otherwise 1.
            var parser = new ParserAndExecute();
            return parser.Execute(args);
        }
    }
}
