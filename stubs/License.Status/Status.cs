// Stand-in for the licence-protector runtime that the protector injects into protected programs
// (namespace License, class Status). The real runtime keeps the evaluation counter of a protected
// build; here no build is protected, so the program counts as not licensed and without evaluation
// time, and the trial paths that read it stay closed.
namespace License
{
    public static class Status
    {
        /// <summary>
        /// True when the protector holds a licence or evaluation for this program.
        /// </summary>
        public static bool Licensed
        {
            get { return false; }
        }

        /// <summary>
        /// Days of evaluation the protector grants.
        /// </summary>
        public static int Evaluation_Time
        {
            get { return 0; }
        }

        /// <summary>
        /// Days of evaluation already used.
        /// </summary>
        public static int Evaluation_Time_Current
        {
            get { return 0; }
        }
    }
}
