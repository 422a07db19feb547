namespace UnknownProcessor
{
    public partial class Peak
    {
        /// <summary>
        /// Restores the accepted hit as read from a batch file, leaving the peak's own name and
        /// values as they were saved (AcceptHit would take the hit's).
        /// </summary>
        internal void SetAcceptedHit(Hit hit)
        {
            AcceptedHit = hit;
        }
    }
}
