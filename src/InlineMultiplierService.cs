using System;
using System.Collections.Generic;

namespace UnknownProcessor
{
    public static class InlineMultiplierService
    {
        private const string NotYet = "Lineups: peaks lined up across samples, the lineup table and its parameters";

        public static void CalculateMultiplier(Peak reference, List<Peak> peaks) => throw new NotImplementedException(NotYet);

        public static void ResetMultiplier(List<Peak> peaks) => throw new NotImplementedException(NotYet);
    }
}
