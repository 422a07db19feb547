namespace UnknownProcessor
{
    public partial class Peak
    {
        /// <summary>
        /// Drops one hit; the peak keeps its name when the hit was the accepted one.
        /// </summary>
        public void RemoveHit(Hit hit)
        {
            lock (_hits)
            {
                _hits.Remove(hit);
            }
            Chromatogram?.Sample?.Batch?.HitList.RemoveItem(hit);
            if (AcceptedHit == hit)
                AcceptedHit = null;
        }
    }
}
