/*
 * Shows the library hits of one peak for review, with a grid of hits, a plot of the sample
 * spectrum stacked above the chosen hit's library spectrum, and controls that write review and
 * report status back to the peak. The batch's peak and hit lists drive the window: their change
 * events reach PeakCurrentChanged, which clears and refills the grid and radio buttons through
 * UpdateList, and a change of the grid's current cell replots through PlotSpectrum. _currentPeak
 * is shared by these paths and lets a repeated notification for the same peak skip the refill. The
 * status buttons first check a radio button, then call AcceptHitAndSave, which reads the radios,
 * and then move on with ChangePeak. Settings are loaded in OnLoad and written on each
 * deactivation, and the batch event handlers attached in the constructor are removed in OnClosing.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MoreLinq.Extensions;
using TenTec.Windows.iGridLib;
using ZedGraph;
using UnknownProcessor.Extensions;
using UnknownProcessor.Utils;


namespace UnknownProcessor
{
    public partial class FormHit : FormWithSettings
    {
        /// <summary>
        /// Peak last shown. PeakCurrentChanged compares against it to skip a refill, PlotSpectrum
        /// overwrites it with whatever it plots, and the NIST search reads it.
        /// </summary>
        private Peak _currentPeak;
        /// <summary>
        /// Single shared window that ShowInstance reuses until it is disposed.
        /// </summary>
        private static FormHit _instance;
        /// <summary>
        /// The plot's own first pane, which shows the sample spectrum in black.
        /// </summary>
        private readonly GraphPane _samplePane;
        /// <summary>
        /// Clone of the sample pane, added as a second pane; it shows the current hit's library
        /// spectrum in red.
        /// </summary>
        private readonly GraphPane _libraryPane;
        /// <summary>
        /// Stays false until LoadSettings ends. Setting cbFixedXScale.Checked inside LoadSettings
        /// raises CheckedChanged, which calls SaveSettings; this flag stops that call from storing
        /// controls that are not loaded yet, such as cbSkipExcluded.
        /// </summary>
        private bool _settingsLoaded;
        /// <summary>
        /// Created once, on first use in GridCellDynamicFormatting, and then reused for every Cas
        /// cell.
        /// </summary>
        private Font _underlineFont;
        private Batch _batch;

        /// <summary>
        /// InitializeComponent must run before any control is touched. KeyPreview lets the form see
        /// keys before the focused grid does.
        /// </summary>
        public FormHit( Batch batch )
        {
            _batch = batch;

            InitializeComponent();
            KeyPreview = true;
            KeyUp += FormHit_KeyUp;
            KeyDown += FormHit_KeyDown;

            var wb = WindowButtons.SetParent( panelButtons, batch );

            grid.SetupColumns<Hit>( initGridSize: true );
            wb.HideExport();

            grid.MergeContextMenu( contextMenu );

            grid.CellDynamicContents += GridCellDynamicContents;
            grid.CellDynamicFormatting += GridCellDynamicFormatting;

            // The library pane is cloned after the sample pane's title is set and then given its
            // own title, so the two panes start from the same settings.
            _samplePane = plot.GraphPane;
            _samplePane.YAxis.Title.Text = @"Sample";
            _libraryPane = plot.GraphPane.Clone();
            _libraryPane.YAxis.Title.Text = @"Library";

            plot.AddPane( _libraryPane );

            // The layout stacks both panes in one column. The Graphics object is only needed for
            // that call and is disposed right after.
            using ( var g = CreateGraphics() )
            {
                plot.MasterPane.SetLayout( g, PaneLayout.SingleColumn );
            }

            // Synchronised X axes keep the two spectra aligned, so the same mass position sits at
            // the same place in both panes.
            plot.IsSynchronizeXAxes = true;
            plot.InitPaneObjects();

            grid.CurCellChanged += GridOnCurCellChanged;
            grid.CellDoubleClick += GridOnCellDoubleClick;
            grid.CellClick += GridOnCellClick;
            // A list rebuild is handled like a change of the current peak. All four handlers are
            // removed in OnClosing; otherwise the batch's events would keep this closed form
            // referenced and keep calling it.
            _batch.PeakList.OnCurrentChanged += PeakCurrentChanged;
            _batch.PeakList.OnItemModified += PeakItemModified;
            _batch.PeakList.OnListModified += PeakCurrentChanged;
            _batch.HitList.OnCurrentChanged += OnCurrentHitChanged;

            SetupAddToLibraryMenu();
        }

        protected override void OnClosing( System.ComponentModel.CancelEventArgs e )
        {
            _batch.PeakList.OnCurrentChanged -= PeakCurrentChanged;
            _batch.PeakList.OnItemModified -= PeakItemModified;
            _batch.PeakList.OnListModified -= PeakCurrentChanged;
            _batch.HitList.OnCurrentChanged -= OnCurrentHitChanged;

            base.OnClosing( e );
        }

        /// <summary>
        /// A hit chosen elsewhere makes its own peak current first. PeakCurrentChanged then refills
        /// the grid if the peak really changed, and HitCurrentChanged moves the grid onto that hit.
        /// </summary>
        private void OnCurrentHitChanged()
        {
            if (_batch.HitList.Current?.Peak != null)
            {
                _batch.PeakList.Current = _batch.HitList.Current.Peak;
            }

            PeakCurrentChanged();
            HitCurrentChanged();
        }


        /// <summary>
        /// Marks every cell of the hit's row as selected, so the whole row shows as selected. It
        /// returns when the hit is not in the grid, because CurRow is then null.
        /// </summary>
        private void HitCurrentChanged()
        {
            grid.SetCurrentItem( _batch.HitList.Current );
            grid.PerformAction( iGActions.JumpToCurrentCell );

            if ( grid.CurRow == null )
            {
                return;
            }

            foreach ( var c in grid.CurRow.Cells )
            {
                c.Selected = true;
            }
        }

        protected override void OnShown( EventArgs e )
        {
            base.OnShown( e );
            // Runs the resize logic once, so the button column width fits the height the form
            // first opens with.
            FormHit_ResizeEnd( null, EventArgs.Empty );
        }

        private void FormHit_KeyDown( object sender, KeyEventArgs e )
        {
            // Repaints on every key change so the Cas underline, which GridCellDynamicFormatting
            // shows only while Ctrl is held, appears and disappears at once.
            Invalidate( true );

            if ( grid.IsEditing )
            {
                return;
            }

            if ( grid.CurCell == null )
            {
                return;
            }

            // Ctrl+Enter acts like the Accept for lineup button. SuppressKeyPress keeps the Enter
            // from also reaching the grid.
            if ( e.KeyData == (Keys.Enter | Keys.Control) )
            {
                btAcceptForLineup.PerformClick();
                e.SuppressKeyPress = true;
            }
        }

        private void FormHit_KeyUp( object sender, KeyEventArgs e )
        {
            Invalidate( true );
        }

        /// <summary>
        /// Ctrl+click on a non-empty Cas cell opens a link built from the configured template, with
        /// the hit's CAS number as argument {0}. Other columns leave url empty, so nothing opens.
        /// </summary>
        private void GridOnCellClick( object sender, iGCellClickEventArgs e )
        {
            if ( (ModifierKeys & Keys.Control) != Keys.Control )
            {
                return;
            }

            if ( string.IsNullOrWhiteSpace( grid.Cells[e.RowIndex, e.ColIndex].Text ) )
            {
                return;
            }

            var hit = grid.GetItem<Hit>( e.RowIndex );

            if ( hit == null )
            {
                return;
            }

            var col = grid.Cols[e.ColIndex];

            var url = string.Empty;

            if ( col.Key == "Cas" )
            {
                url = string.Format( AppSettings.Instance.Common.UrlTemplateSettings.Cas, hit.Cas );
            }


            if ( !string.IsNullOrWhiteSpace( url ) )
            {
                Explorer.Open( url );
            }

            Invalidate( true );
        }

        protected override void OnActivated( EventArgs e )
        {
            base.OnActivated( e );
            // PeakCurrentChanged returns at once when the peak is unchanged, so this refresh on
            // every activation costs little in that case.
            PeakCurrentChanged();
        }

        private void GridOnCellDoubleClick( object sender, iGCellDoubleClickEventArgs e )
        {
            // Accepts using whatever review and report radios are checked at that moment.
            AcceptHitAndSave( _batch.PeakList.Current );
        }

        private void GridOnCurCellChanged( object sender, EventArgs e )
        {
            // The current cell marks the current hit, so a move in the grid redraws the library
            // pane with that hit's spectrum.
            PlotSpectrum( _batch.PeakList.Current );
        }

        /// <summary>
        /// Lists only editable libraries, ordered by priority. The Add to library button stays
        /// disabled unless the loop adds at least one item. Each item's Tag keeps its
        /// LibraryDefinition for TsmiOnClick.
        /// </summary>
        private void SetupAddToLibraryMenu()
        {
            btAddToLibrary.Enabled = false;

            contextMenuAddToLibrary.Items.Clear();

            var items = LibraryDefinitionList.FromCache()
                .Where( ld => ld.AllowEdit )
                .OrderBy( ld => ld.Priority );

            foreach ( var item in items.ToList() )
            {
                btAddToLibrary.Enabled = true;

                var tsmi = new ToolStripMenuItem( Path.GetFileNameWithoutExtension( item.FileName ) )
                {
                    Tag = item
                };

                contextMenuAddToLibrary.Items.Add( tsmi );
                tsmi.Click += TsmiOnClick;
            }
        }

        private void TsmiOnClick( object sender, EventArgs e )
        {
            var tsmi = sender as ToolStripMenuItem;

            // Returns when the sender is not a menu item or its Tag holds no LibraryDefinition.
            if ( !( tsmi?.Tag is LibraryDefinition ld ) )
            {
                return;
            }

            // Only the current peak is appended. If it is null or has no spectrum, the error is
            // logged and nothing is appended.
            var peaks = new[] { _batch.PeakList.Current }
                .ToList();

            peaks = peaks.Where( p => p != null && p.HasSpectrum ).ToList();

            if ( peaks.Count == 0 )
            {
                Logging.Logging.Error( "No valid spectra found in the selected peaks", nameof( TsmiOnClick ) );
                return;
            }

            AppendLibrary.Append( ld.FileName, peaks );
        }

        private void PeakItemModified()
        {
            // Re-reads the current peak into the title, radios and grid after one of its fields
            // changed.
            UpdateList();
            grid.Invalidate( true );
        }

        /// <summary>
        /// In dialog mode the window is disposed after it closes, so the next call builds a new
        /// one. In modeless mode the same window is shown again and restored if it was minimized.
        /// </summary>
        public static void ShowInstance( Batch batch, bool dialog = false )
        {
            if ( _instance == null || _instance.IsDisposed )
            {
                _instance = new FormHit( batch );
            }

            if ( dialog )
            {
                _instance.ShowDialog();
                _instance.Dispose( true );
            }
            else
            {
                _instance.Show();
                _instance.RestoreIfMinimized();
            }
        }

        private void PeakCurrentChanged()
        {
            if ( _currentPeak == _batch.PeakList.Current )
            {
                return;
            }

            _currentPeak = _batch.PeakList.Current;

            // A current hit that belongs to another peak is dropped. For example, with a hit of
            // peak A current, switching to peak B sets HitList.Current to null.
            if ( _currentPeak != _batch.HitList.Current?.Peak )
            {
                _batch.HitList.Current = null;
            }

            _batch.HitList.Selection.Clear();

            // Grid and plot are emptied before the refill, so a peak with no hits leaves nothing
            // from the previous peak behind.
            grid.Clear();
            plot.Clear();
            UpdateList();
            HitCurrentChanged();
        }

        private void UpdateList()
        {
            var peak = _batch.PeakList.Current;

            if ( peak != null )
            {
                // Retention time is shown with three decimals; for example, 12.3456 shows as
                // 12.346.
                Text = $"Review peak - {peak.Chromatogram.Sample.FileNameWithoutExtension} - {peak.Chromatogram.Sample.SampleName} - {peak.Rt:F3}";
            }
            else
            {
                Text = $"Review peak - [No peak]";
            }

            if ( peak == null )
            {
                return;
            }

            // Values that no case matches leave the radio that was checked before unchanged.
            switch ( peak.ReviewStatus )
            {
                case ReviewStatus.Unknown:
                    rbUnknown.Checked = true;
                    break;
                case ReviewStatus.Tentative:
                    rbTentative.Checked = true;
                    break;
                case ReviewStatus.Approved:
                    rbApproved.Checked = true;
                    break;
                case ReviewStatus.FullyApproved:
                    rbFullyApproved.Checked = true;
                    break;
                case ReviewStatus.None:
                    rbNone.Checked = true;
                    break;
                default:
                    break;
            }

            switch ( peak.ReportCalculation )
            {
                case ReportCalculation.Exclude:
                    rbStatusExclude.Checked = true;
                    break;
                case ReportCalculation.Report:
                    rbStatusReport.Checked = true;
                    break;
                case ReportCalculation.Highlight:
                    rbStatusHighlight.Checked = true;
                    break;
            }

            // The accepted hit becomes both the selected row and the current row.
            grid.SetItems( peak.Hits );
            grid.SetSelectedItems( new[] { peak.AcceptedHit } );
            grid.SetCurrentItem( peak.AcceptedHit );

            // Without a current hit the sample spectrum is plotted here, with an empty library
            // pane.
            if ( grid.GetCurrentItem<Hit>() == null )
            {
                PlotSpectrum( peak );
            }
        }

        protected override void OnClosed( EventArgs e )
        {
            base.OnClosed( e );
        }

        protected override void OnLoad( EventArgs e )
        {
            base.OnLoad( e );
            // Settings are loaded before the splitter is restored from the user settings.
            LoadSettings();

            splitContainer.SplitterDistance = AppSettings.Instance.User.FormHitGridHeight;
        }

        protected override void OnDeactivate( EventArgs e )
        {
            // Splitter height and control values are saved each time the window loses activation.
            AppSettings.Instance.User.FormHitGridHeight = splitContainer.SplitterDistance;
            SaveSettings();
            base.OnDeactivate( e );
        }

        private void LoadSettings()
        {
            nupXMin.Value = AppSettings.Instance.User.SpectrumFixedScaleMin;
            nupXMax.Value = AppSettings.Instance.User.SpectrumFixedScaleMax;
            cbFixedXScale.Checked = AppSettings.Instance.User.SpectrumFixedScale;
            cbSkipExcluded.Checked = AppSettings.Instance.User.HitReviewSkipExcluded;

            _settingsLoaded = true;
        }

        private void SaveSettings()
        {
            if ( !_settingsLoaded )
            {
                return;
            }

            // The cast to int drops any fraction, but these controls show no decimal places, so
            // their values are whole numbers.
            AppSettings.Instance.User.SpectrumFixedScaleMin = (int) nupXMin.Value;
            AppSettings.Instance.User.SpectrumFixedScaleMax = (int) nupXMax.Value;
            AppSettings.Instance.User.SpectrumFixedScale = cbFixedXScale.Checked;
            AppSettings.Instance.User.HitReviewSkipExcluded = cbSkipExcluded.Checked;
        }

        private void PlotSpectrum( Peak peak )
        {
            // Also records the plotted peak as shown, so a later change notification for the same
            // peak is skipped.
            _currentPeak = peak;
            {
                var ri = peak?.Ri;
                // An RI below 1 counts as absent and prints blank. For example, Rt 5.1234 with RI
                // 0 gives "5.123 ".
                if ( ri < 1 ) ri = null;
                tbPeakColor.Text = $@"{peak?.Rt:F3} {ri:F0}";
            }
            {
                var label = plot.InfoObjs[_samplePane];
                label.Text = peak?.SpectrumTitle;
                label.FontSpec.Border.Color = Color.Black;
                label.FontSpec.FontColor = Color.Black;
                label.IsVisible = true;
                label.Location.X = 0.01;
            }
            // The background takes the peak's own colour blended with white, or the form colour
            // when there is no peak.
            tbPeakColor.BackColor = peak != null ? peak.Color.Blend( Color.White, 0.7 ) : BackColor;

            // Runs before the null check, so a null peak leaves an empty plot.
            plot.Clear();

            if ( peak == null )
            {
                return;
            }

            if ( peak.HasSpectrum )
            {
                // Both arrays come from the same NormPoints sequence, so x[i] and y[i] stay
                // paired.
                var x = peak.Spectrum.SpectrumPoints.NormPoints.Select( p => p.X ).ToArray();
                var y = peak.Spectrum.SpectrumPoints.NormPoints.Select( p => p.Y ).ToArray();

                _samplePane.AddStick(
                    string.Empty,
                    x,
                    y,
                    Color.Black );

                plot.AddCurvePointLabels( _samplePane, 0 );
            }

            // The library pane is emptied on its own before the current hit is drawn, so a missing
            // hit leaves it blank.
            plot.ClearCurvePointLabels( _libraryPane, 0 );
            _libraryPane.CurveList.Clear();

            // Null when the grid has no current hit or that hit has no spectrum points.
            var libraryPoints = grid.GetCurrentItem<Hit>()?.SpectrumPoints;

            if ( libraryPoints != null )
            {
                var x = libraryPoints.NormPoints.Select( p => p.X ).ToArray();
                var y = libraryPoints.NormPoints.Select( p => p.Y ).ToArray();

                _libraryPane.AddStick(
                    string.Empty,
                    x,
                    y,
                    Color.Red );

                plot.AddCurvePointLabels( _libraryPane, 0 );
            }

            // New limits are set on both panes first; ZoomOut then applies them as the visible X
            // range.
            SetScaleLimits( _libraryPane );
            SetScaleLimits( _samplePane );

            ZoomOut();

            // Make sure the Y axis is rescaled to accommodate the actual data
            plot.AxisChange();
            plot.Invalidate();
        }

        private void SetScaleLimits( GraphPane pane )
        {
            // Pads the data's X range by 5 on each side and fixes Y at 0 to 1200. For example,
            // data from 40 to 300 gives limits of 35 to 305. With Fixed X scale ticked, the two
            // numeric boxes replace the X range, for example 50 to 500.
            var minMax = plot.GetDataMinMax();

            minMax.X1 -= 5.0;
            minMax.Y1 = 0.0;
            minMax.X2 += 5.0;
            minMax.Y2 = 1200.0;

            if ( cbFixedXScale.Checked )
            {
                minMax.X1 = (double) nupXMin.Value;
                minMax.X2 = (double) nupXMax.Value;
            }

            plot.SetScaleLimits( pane, minMax );
        }

        private void SetScale( GraphPane pane, DataRect minMax )
        {
            // Only the X range is set here; AxisChange then rescales Y to the data.
            plot.SetScaleRect( pane, minMax, AxisSelection.X );
            plot.AxisChange();
            plot.Invalidate();
        }

        private void btZoomout_Click( object sender, EventArgs e )
        {
            ZoomOut();
        }

        private void ZoomOut()
        {
            // Sets each pane back to the limits stored by the last SetScaleLimits call.
            plot.MasterPane.PaneList.ForEach( p => SetScale( p, plot.ScaleLimits[p] ) );
        }

        private void cbFixedXScale_CheckedChanged( object sender, EventArgs e )
        {
            SaveSettings();

            // The limits are computed again from the shown spectra with or without the fixed
            // range, so ticking or unticking shows at once.
            SetScaleLimits( _libraryPane );
            SetScaleLimits( _samplePane );
            ZoomOut();
        }

        private void btSearch_Click( object sender, EventArgs e )
        {
            Search();
        }

        private void Search()
        {
            // Libraries are reloaded if needed before the search, so the search uses the current
            // library contents.
            SpectrumSearch.ReloadLibrariesIfNeeded();

            var peak = _batch.PeakList.Current;

            // The library pane and grid are emptied before the peak check, so a null peak leaves
            // both empty.
            _libraryPane.CurveList.Clear();
            grid.Clear();

            if ( peak == null )
            {
                return;
            }

            using ( new HourGlass() )
            {
                Analyzer.FindHits( peak );
                // After a fresh search the best match becomes the accepted hit. Duplicate library
                // entries are then reduced across the whole batch, not just this peak.
                peak.AcceptHit( peak.FindBestHit(), true );
                Analyzer.ReduceDuplicateLibEntries( _batch );
            }

            UpdateList();

            // just to be sure
            _batch.PeakList.Current = peak;
        }

        private void timerSearch_Tick( object sender, EventArgs e )
        {
            // Stopping first makes each start of the timer lead to exactly one search.
            timerSearch.Stop();
            Search();
        }

        private void btAcceptHitAndSave_Click( object sender, EventArgs e )
        {
            AcceptHitAndSave( _batch.PeakList.Current );
        }

        private void AcceptHitAndSave( Peak peak )
        {
            if ( peak == null )
            {
                return;
            }

            // The first checked radio in each group wins. If no radio in a group is checked, that
            // field of the peak keeps its value.
            if ( rbNone.Checked )
            {
                peak.ReviewStatus = ReviewStatus.None;
            }
            else if ( rbApproved.Checked )
            {
                peak.ReviewStatus = ReviewStatus.Approved;
            }
            else if ( rbFullyApproved.Checked )
            {
                peak.ReviewStatus = ReviewStatus.FullyApproved;
            }
            else if ( rbTentative.Checked )
            {
                peak.ReviewStatus = ReviewStatus.Tentative;
            }
            else if ( rbUnknown.Checked )
            {
                peak.ReviewStatus = ReviewStatus.Unknown;
            }

            if ( rbStatusHighlight.Checked )
            {
                peak.ReportCalculation = ReportCalculation.Highlight;
            }
            else if ( rbStatusReport.Checked )
            {
                peak.ReportCalculation = ReportCalculation.Report;
            }
            else if ( rbStatusExclude.Checked )
            {
                peak.ReportCalculation = ReportCalculation.Exclude;
            }

            // An Unknown status saves the statuses but leaves the accepted hit as it was. Any
            // other status accepts the grid's current hit.
            if ( peak.ReviewStatus != ReviewStatus.Unknown )
            {
                peak.AcceptHit( grid.GetCurrentItem<Hit>(), false );
            }

            grid.Invalidate( true );
        }

        /// <summary>
        /// Walks the peaks of all correlates of the current peak's sample in DisplayOrder and takes
        /// the next higher or next lower order. With Skip excluded ticked it keeps stepping past
        /// Exclude peaks; for example, with orders 1, 2 and 3 and peak 2 excluded, Next from 1
        /// lands on 3. At either end nothing changes.
        /// </summary>
        private void ChangePeak( bool goNext )
        {
            var peak = _batch.PeakList.Current;

            do
            {
                if ( peak == null )
                {
                    return;
                }

                var correlates = peak.Chromatogram.Sample.Correlates;

                peak = goNext
                    ? correlates
                        .SelectMany( c => c.Peaks )
                        .OrderBy( p => p.DisplayOrder )
                        .FirstOrDefault( p => p.DisplayOrder > ( peak?.DisplayOrder ?? -1 ) )
                    : correlates
                        .SelectMany( c => c.Peaks )
                        .OrderByDescending( p => p.DisplayOrder )
                        .FirstOrDefault( p => p.DisplayOrder < ( peak?.DisplayOrder ?? int.MaxValue ) );
            } while (peak != null && cbSkipExcluded.Checked && peak.ReportCalculation == ReportCalculation.Exclude);

            if ( peak == null )
            {
                return;
            }

            // The new peak also becomes the only selected peak, and its sample becomes the current
            // sample.
            _batch.PeakList.Current = peak;
            _batch.PeakList.SetSelection( new[] { _batch.PeakList.Current } );
            _batch.SampleList.Current = _batch.PeakList.Current?.Chromatogram.Sample;
        }

        private void PrevPeak()
        {
            ChangePeak( false );
        }

        private void NextPeak()
        {
            ChangePeak( true );
        }

        private void btPrevPeak_Click( object sender, EventArgs e )
        {
            PrevPeak();
        }

        private void btNextPeak_Click( object sender, EventArgs e )
        {
            NextPeak();
        }

        private void tsmiAcceptHit_Click( object sender, EventArgs e )
        {
            AcceptHitAndSave( _batch.PeakList.Current );
        }

        private void btDeletePeak_Click( object sender, EventArgs e )
        {
            var peak = _batch.PeakList.Current;

            if ( peak == null )
            {
                return;
            }

            // Moves off the peak before deleting it. At the last peak NextPeak changes nothing, so
            // the peak is deleted while still current.
            NextPeak();
            peak.Delete();
        }

        private void btAddToLibrary_Click( object sender, EventArgs e )
        {
            // Opens the library menu just below the button, in panelButtons coordinates.
            contextMenuAddToLibrary.Show( panelButtons, new Point( btAddToLibrary.Bounds.Left, btAddToLibrary.Bounds.Bottom ) );
        }

        private void tsmiDeleteFromLibrary_Click( object sender, EventArgs e )
        {
            // Acts on every selected hit, since the grid allows multi-row selection.
            AppendLibrary.Delete( grid.GetSelectedItems<Hit>() );
        }

        private void btAcceptForLineup_Click( object sender, EventArgs e )
        {
            // Saving first gives the peak its accepted hit before that hit is copied to the
            // lineup.
            AcceptHitAndSave( _batch.PeakList.Current );
            AcceptForLineup( _batch.PeakList.Current );
        }

        private void AcceptForLineup(Peak master)
        {
            if ( master == null )
            {
                return;
            }

            // Copies the master's hit info to every other peak in its lineup. The master is
            // skipped by reference.
            master.Lineup.Peaks
                .Where( p => p != master )
                .ForEach( p => p.CopyHitInfoFrom( master ) );
        }

        private void GridCellDynamicContents( object sender, iGCellDynamicContentsEventArgs e )
        {
            var col = grid.Cols[e.ColIndex];

            var hit = grid.GetItem<Hit>( e.RowIndex );

            if ( hit == null )
            {
                return;
            }

            var value = grid.GetValue( e.RowIndex, e.ColIndex );

            switch ( col.Key )
            {
                case "PeakRi":
                case "PeakRt":
                    // A retention time below 0.02 blanks both the Rt and RI columns.
                    if ( hit.PeakRt < 0.02 )
                    {
                        e.Text = null;
                    }

                    break;
                case "LibRi":
                case "RiDelta":
                case "RiMatch":
                case "RiDeltaAbs":
                    // A library RI outside 1.1 to 10000 blanks every library RI column; for
                    // example, a library RI of 0 shows blank.
                    if ( hit.LibRi < 1.1 || hit.LibRi > 10000 )
                    {
                        e.Text = null;
                    }

                    break;
                case "Bp":
                case "Mp":
                    // A value of Hit.Missing in these columns is shown blank. The comparison uses a
                    // tolerance because the value is a double.
                    if ( Math.Abs( (double) value - Hit.Missing ) < 0.000001 )
                    {
                        e.Text = null;
                    }

                    break;
            }
        }

        private void GridCellDynamicFormatting( object sender, iGCellDynamicFormattingEventArgs e )
        {
            var hit = grid.GetItem<Hit>( e.RowIndex );

            if ( hit == null )
            {
                return;
            }

            // Tints add up: first the column tint, then yellow for the accepted hit. The text
            // colour is chosen last from the result.
            var c = e.BackColor;

            var col = grid.Cols[e.ColIndex];

            switch ( col.Key )
            {
                case "RiMatch":
                case "RiDelta":
                case "RiDeltaAbs":
                    if ( hit.LibRi > 1.1 && hit.PeakRi > 1.1 )
                    {
                        // Tinted only when both RIs exist. The cast truncates the delta; for
                        // example, 12.7 gives 12.
                        c = c.Blend( Hit.GetRiDeltaColor( (int) hit.RiDelta ), 0.3 );
                    }

                    break;
                case "Match":
                    c = c.Blend( Hit.GetMatchColor( hit.Match ), 0.3 );
                    break;
            }

            if ( hit.Peak.AcceptedHit == hit )
            {
                c = c.Blend( Color.Yellow, 0.5 );
            }

            e.BackColor = c;
            e.ForeColor = c.ContrastColor();

            if ( col.Key == "CorrelationRelation" )
            {
                // CorrelationRelation text is always hidden by a transparent foreground.
                e.ForeColor = Color.Transparent;
            }

            // Styles Cas as a link only while Ctrl is down and the form has focus, matching the
            // Ctrl+click in GridOnCellClick.
            if ( col.Key == "Cas" && ( ModifierKeys & Keys.Control ) == Keys.Control && ContainsFocus )
            {
                if ( _underlineFont == null )
                {
                    _underlineFont = new Font( e.Font, FontStyle.Underline );
                }

                e.Font = _underlineFont;
                e.ForeColor = Color.Blue;
            }
        }

        private void btApproveAndNextPeak_Click( object sender, EventArgs e )
        {
            // The radio must be checked before AcceptHitAndSave, because that method reads the
            // radios rather than taking a status. The other status buttons below follow the same
            // order.
            rbApproved.Checked = true;
            AcceptHitAndSave( _batch.PeakList.Current );
            NextPeak();
        }

        private void btApproveAndAcceptForLineupAndNextPeak_Click( object sender, EventArgs e )
        {
            rbApproved.Checked = true;
            AcceptHitAndSave( _batch.PeakList.Current );
            // The lineup copy runs after the save, so the other peaks receive the hit just
            // accepted.
            AcceptForLineup( _batch.PeakList.Current );
            NextPeak();
        }

        private void btUnknownAndNextPeak_Click( object sender, EventArgs e )
        {
            // With Unknown the accepted hit stays unchanged; only the statuses are saved before
            // moving on.
            rbUnknown.Checked = true;
            AcceptHitAndSave( _batch.PeakList.Current );
            NextPeak();
        }

        private void btUnknownAndAcceptForLineupAndNextPeak_Click( object sender, EventArgs e )
        {
            rbUnknown.Checked = true;
            AcceptHitAndSave( _batch.PeakList.Current );
            AcceptForLineup( _batch.PeakList.Current );
            NextPeak();
        }

        private void btFullAndNextPeak_Click( object sender, EventArgs e )
        {
            rbFullyApproved.Checked = true;
            AcceptHitAndSave( _batch.PeakList.Current );
            NextPeak();
        }

        private void btFullAndAcceptForLineupAndNextPeak_Click( object sender, EventArgs e )
        {
            rbFullyApproved.Checked = true;
            AcceptHitAndSave( _batch.PeakList.Current );
            AcceptForLineup( _batch.PeakList.Current );
            NextPeak();
        }

        private void btTentativeAndNextPeak_Click( object sender, EventArgs e )
        {
            rbTentative.Checked = true;
            AcceptHitAndSave( _batch.PeakList.Current );
            NextPeak();
        }

        private void btTentativeAndAcceptForLineupAndNextPeak_Click( object sender, EventArgs e )
        {
            rbTentative.Checked = true;
            AcceptHitAndSave( _batch.PeakList.Current );
            AcceptForLineup( _batch.PeakList.Current );
            NextPeak();
        }

        private void FormHit_ResizeEnd( object sender, EventArgs e )
        {
            // When both button panels plus a 10-pixel margin no longer fit the height, the flow
            // panel widens to two columns. Otherwise it shrinks to one. The width checks skip
            // relayout when the width is already correct.
            // A column is a panel's width and margins (114 at 96 dpi), so the widths follow the
            // form's font scaling (under Mono the panels are scaled, fixed widths would cut them).
            var column = panelButtons.Width + panelButtons.Margin.Horizontal;

            if ( panelButtons.Height + panelAdditionalButtons.Height + 10 > flowPanel.ClientRectangle.Height )
            {
                if ( flowPanel.Width == 2 * column )
                {
                    return;
                }

                flowPanel.Width = 2 * column;
                // BringToFront puts the panel first in the flow order. With two columns the status
                // panel then sits on the left; with one column panelButtons sits on top.
                panelAdditionalButtons.BringToFront();
            }
            else
            {
                if ( flowPanel.Width == column )
                {
                    return;
                }

                flowPanel.Width = column;
                panelButtons.BringToFront();
            }
        }

        private void btNistSearch_Click( object sender, EventArgs e )
        {
            // Uses the last plotted peak, not PeakList.Current, and does nothing when that peak
            // has no spectrum or the search is not valid.
            if ( _currentPeak is null || !_currentPeak.HasSpectrum )
            {
                return;
            }

            var nistSearch = new NistSearch();

            if ( !nistSearch.IsValid )
            {
                return;
            }

            nistSearch.Search(_currentPeak);
        }
    }
}
