/*
 * Chooses the lineups that belong in a report for a sample and numbers their peaks. A lineup is
 * kept when one of its peaks comes from the sample or the batch's reference sample and is reported
 * (above Exclude). Lineups are ordered by retention time, with column phases in a fixed priority
 * and MS before FID within each phase. Unnamed lineups are dropped unless ShowUnidentified is set.
 */
using System.Linq;
using DataTypes;
using AppSettings = DataTypes.AppSettings;

namespace UnknownProcessor.Report
{
	internal static class ReportIndexService
	{
		internal static Lineup[] CalculateReportIndex(Sample sample)
		{
			var samples = sample.Batch.SampleList
				.Where(s => (s == sample) || (s == sample.Batch.ReferenceSample))
				.ToArray();
			
			var lineups = sample.Batch.LineupList
				.Where(l => l.Peaks.Any(p => samples.Contains(p.Chromatogram.Sample) && p.ReportCalculation > ReportCalculation.Exclude))
				.OrderBy(l => l.RetentionTime(ColumnPhaseType.Rtx1660, ChromatogramType.MassSpectrum))
				.ThenBy(l => l.RetentionTime(ColumnPhaseType.Rtx1660, ChromatogramType.Fid))
				.ThenBy(l => l.RetentionTime(ColumnPhaseType.Column2, ChromatogramType.MassSpectrum))
				.ThenBy(l => l.RetentionTime(ColumnPhaseType.Column2, ChromatogramType.Fid))
				.ThenBy(l => l.RetentionTime(ColumnPhaseType.Column1, ChromatogramType.MassSpectrum))
				.ThenBy(l => l.RetentionTime(ColumnPhaseType.Column1, ChromatogramType.Fid))
				.ThenBy(l => l.RetentionTime(ColumnPhaseType.None, ChromatogramType.MassSpectrum))
				.ThenBy(l => l.RetentionTime(ColumnPhaseType.None, ChromatogramType.Fid))
				.ToList();
			
			if (AppSettings.Instance.CurrentMethod.LineupParameters.ShowUnidentified == false)
			{
				lineups.RemoveAll(l => string.IsNullOrWhiteSpace(l.Name));
			}
			
			// Assign the report indexer
			for (var i = 0; i < lineups.Count; i++)
			{
				// Numbering comes after the removal, so indexes have no gaps. Every peak of the
				// lineup, including peaks of other samples, gets the 1-based position; the third
				// lineup gives ReportIndex 3.
				lineups[i].Peaks.ForEach((p) => p.ReportIndex = i + 1);
			}

			return lineups.ToArray();
		}
	}
}
