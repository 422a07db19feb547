using System;

namespace UnknownProcessor
{
    /// <summary>
    /// Hands a peak's spectrum to the NIST MS Search program.
    /// </summary>
    public class NistSearch
    {
        private const string NotYet = "Library search, hits and the hit review window";

        public bool IsValid => throw new NotImplementedException(NotYet);

        public void Search(Peak peak) => throw new NotImplementedException(NotYet);
    }
}
