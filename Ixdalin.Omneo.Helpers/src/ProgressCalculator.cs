using System;

namespace Ixdalin.Omneo.Helpers
{
    /// <summary>
    /// Maps the progress of one upload phase into its part of the overall 0 - 100 progress.
    /// </summary>
    public static class ProgressCalculator
    {
        /// <summary>
        /// Share of the part reached when the whole allotted time has elapsed.
        /// </summary>
        private const double ASYMPTOTIC_STEEPNESS = 3.0;

        /// <summary>
        /// Linear progress: start + part * done / total (start 0, part 80, 1024 of 2048 gives 40).
        /// </summary>
        public static double CalculateProgress(double start, double part, double done, double total)
        {
            return start + part * done / total;
        }

        /// <summary>
        /// Progress for a phase of unknown length: rises from start towards start + part as the
        /// elapsed time goes on and never reaches it (about 95% of the part at the allotted time).
        /// </summary>
        public static double CalculateAsymptoticProgress(double start, double part, double elapsed, double allotted)
        {
            return start + part * (1.0 - Math.Exp(-ASYMPTOTIC_STEEPNESS * elapsed / allotted));
        }
    }
}
