using System.Linq;

namespace UnknownProcessor
{
    public partial class Peak
    {
        /// <summary>
        /// A group set on a peak is proposed to the peaks of its lineup that have none, so the
        /// peak table can offer it there (a double-click on "Proposed group" accepts it). A peak
        /// that takes its proposal keeps no proposal.
        /// </summary>
        private void ProposeGroupInLineup()
        {
            if (_group == ProposedGroup) ProposedGroup = null;
            if (string.IsNullOrWhiteSpace(_group) || Lineup == null) return;

            foreach (var peak in Lineup.Peaks.Where(p => p != this && string.IsNullOrWhiteSpace(p.Group)))
            {
                peak.ProposedGroup = _group;
            }
        }
    }
}
