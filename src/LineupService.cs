using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace UnknownProcessor
{
    /// <summary>
    /// Manual lineup jobs on the selected peaks. The peaks of a correlate always move together.
    /// A manual lineup keeps its peaks when the Liner runs; its cells show a red dot.
    /// </summary>
    public static class LineupService
    {
        /// <summary>
        /// Joins the selected peaks into one manual lineup: the lineup, among theirs, with the most
        /// peaks. A peak of the same sample already there, not selected, is moved out to a lineup
        /// of its own.
        /// </summary>
        public static void ManualLineup(Form owner, Batch batch)
        {
            var leads = SelectedLeads(batch);
            if (leads.Count == 0)
                return;
            var lineup = leads.Select(p => p.Lineup).Where(l => l != null).OrderByDescending(l => l.Peaks.Count).FirstOrDefault()
                         ?? batch.NewLineup(leads[0]);
            foreach (var lead in leads)
            {
                var sample = lead.Chromatogram.Sample;
                foreach (var other in lineup.Peaks.Where(p => p.Chromatogram.Sample == sample && Liner.Lead(p) != lead).Select(Liner.Lead).Distinct().ToList())
                    MoveCorrelate(other, batch.NewLineup(other));
                MoveCorrelate(lead, lineup);
            }
            lineup.IsManual = true;
            Done(batch);
        }

        /// <summary>
        /// Takes each selected peak out of its lineup into a manual lineup of its own, so that the
        /// Liner does not join it again.
        /// </summary>
        public static void BreakLineup(Form owner, Batch batch)
        {
            foreach (var lead in SelectedLeads(batch))
            {
                if (lead.Lineup != null && lead.Lineup.Peaks.All(p => Liner.Lead(p) == lead))
                {
                    lead.Lineup.IsManual = true;
                    continue;
                }
                var lineup = batch.NewLineup(lead);
                MoveCorrelate(lead, lineup);
                lineup.IsManual = true;
            }
            Done(batch);
        }

        /// <summary>
        /// Makes the lineups of the selected peaks automatic again and lines their peaks up anew.
        /// </summary>
        public static void ResetManualLineup(Form owner, Batch batch)
        {
            var lineups = SelectedLeads(batch).Select(p => p.Lineup).Where(l => l != null && l.IsManual).Distinct().ToList();
            if (lineups.Count == 0)
                return;
            foreach (var lineup in lineups)
            {
                lineup.IsManual = false;
                lineup.Peaks.ForEach(p => p.SetRequireLineup());
            }
            Liner.Execute(owner, batch);
            Done(batch);
        }

        private static List<Peak> SelectedLeads(Batch batch) => batch.PeakList.Selection.Where(p => p.IsValid()).Select(Liner.Lead).Distinct().ToList();

        private static void MoveCorrelate(Peak lead, Lineup lineup)
        {
            foreach (var peak in (lead.Correlate?.Peaks ?? new List<Peak> { lead }).Where(p => p.IsValid()).ToList())
                lineup.AddPeak(peak);
        }

        private static void Done(Batch batch)
        {
            Liner.SortLineups(batch);
            batch.CalculateNameCount();
            batch.RecalculateLineupColor();
            batch.LineupList.SetListModified();
        }
    }
}
