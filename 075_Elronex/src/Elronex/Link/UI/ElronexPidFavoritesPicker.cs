/*
 * Runs a WinForms dialog that downloads the PID response-factor catalogue from a gas detector over
 * an IR adapter and lets the user edit the detector's ordered favorites list. When the form is
 * shown, a BackgroundWorker reads the catalogue into the right-hand "list" grid. Its completion
 * handler then reconnects, reads the stored favorites and fills the left-hand "grid" from
 * FavoriteData. The user replaces favorites by double-clicking catalogue rows and reorders them
 * with the move buttons; row 0 is pinned. Update writes the favorites' tags back using the
 * model-specific call. Every device exchange opens its own IrAdapter at 9600 baud and disposes it
 * afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using MELVATIA.StellarSeries;
using MELVATIA.StellarSeries.StellarInteraction;
using Elronex.Detector;
using Elronex.Extensions;
using Elronex.Internationalization;
using Elronex.IrDA;
using Elronex.Link.Elronex.Link.Storage;
using Elronex.Link.Util;
using Elronex.Stellar;
using Elronex.Stellar.Data;
using Elronex.Trace;
using System.Drawing;
using Nevron.UI.WinForm.Controls;

namespace Elronex.Link.UI
{
    public class ElronexPidFavoritesPicker : ElronexUI
    {
        /// <summary>
        /// Tag of the pinned first favorite and length of the favorites list for models where
        /// IsSirius is false; IsSirius models use 0 and 5 instead.
        /// </summary>
        private const int DefaultFirstFavorite = 10;
        private const int DefaultFavoriteGasListSize = 10;
        /// <summary>
        /// Number of catalogue entries read from the end of the device's table in the IsSirius
        /// path; for a total of 40, indices 30 through 39 are fetched.
        /// </summary>
        private const int CustomGasCount = 10;

        /// <summary>
        /// Runs BwDoWork off the UI thread; supports cancellation so BtCancelClick can stop the
        /// download loop between records.
        /// </summary>
        private readonly BackgroundWorker downloaderWorker;
        /// <summary>
        /// Options record read by GetPidRfOptions in the IsSirius path; its PFAV array is
        /// overwritten and sent back by SetPidRfOptions.
        /// </summary>
        private ResponseFactorOptions pidRfOptionsData;
        /// <summary>
        /// Favorites record from RequestPidFavoritesList in the other path; SetPidFavoritesList
        /// rewrites its PFAV and sends it back.
        /// </summary>
        private PidFavoritesList pidFavoritesList;

        private DataGridView grid;
        private DataGridView list;
        private NButton btMoveDown;
        private NButton btMoveUp;
        private NButton btClose;
        private NButton btUpdate;
        private Label lblRecordTally;
        private Label GridLabel;
        private Label ListLabel;

        /// <summary>
        /// Ordered favorites bound to the left grid. Index 0 is the pinned entry, and GetFavorite
        /// reads tags from here by position when the list is written back.
        /// </summary>
        public List<FavoriteSourceData> FavoriteData = new List<FavoriteSourceData>();

        /// <summary>
        /// rfBulbIndex is handed to each FavoriteSourceData, and rfBulbCol is the only column
        /// besides column 0 that SizeForm and SizeGrid leave visible. GetPidRfOptions keeps
        /// rfBulbCol at rfBulbIndex + 1, so the defaults 1 and 2 apply until it runs.
        /// </summary>
        private int rfBulbIndex = 1;
        private int rfBulbCol = 2;
        /// <summary>
        /// Catalogue size reported by GetPidRfInfo; it bounds the download loops and the sanity
        /// checks in ReadFavorites.
        /// </summary>
        private byte total;
        /// <summary>
        /// Recomputed from the model in ReadFavorites before any favorites are validated or
        /// highlighted.
        /// </summary>
        private int firstFavorite = DefaultFirstFavorite;
        private int favoriteGasListSize = DefaultFavoriteGasListSize;

        private IContainer components;

        /// <summary>
        /// Only wires the worker here; no device traffic happens until the Shown event fires.
        /// </summary>
        public ElronexPidFavoritesPicker()
        {
            this.InitializeComponent();
            this.Text = string.Empty;

            this.downloaderWorker = new BackgroundWorker();
            this.downloaderWorker.DoWork += this.BwDoWork;
            this.downloaderWorker.RunWorkerCompleted += this.BwRunWorkerCompleted;
            this.downloaderWorker.WorkerSupportsCancellation = true;
        }

        /// <summary>
        /// IsSirius models hold 5 favorites; all others hold 10.
        /// </summary>
        private int GetFavoriteGasListSize(Model model)
        {
            return IsSirius(model) ? 5 : DefaultFavoriteGasListSize;
        }

        private int GetFirstFavorite(Model model)
        {
            return IsSirius(model) ? 0 : DefaultFirstFavorite;
        }

        /// <summary>
        /// Loads the model-specific favorites bytes into the grid. It fails when the catalogue has
        /// fewer entries than the first tag or the list length, or when the matching record was not
        /// downloaded. For example, a model where IsSirius is false with total 40 passes both
        /// checks and validates pidFavoritesList.PFAV.
        /// </summary>
        private bool ReadFavorites(Model model)
        {
            this.firstFavorite = this.GetFirstFavorite(model);
            this.favoriteGasListSize = this.GetFavoriteGasListSize(model);
            if (this.total < this.firstFavorite) return false;
            if (this.total < this.favoriteGasListSize) return false;
            if (this.IsSirius(model))
            {
                if (this.pidRfOptionsData == null) return false;
                return this.SetFavorites(this.pidRfOptionsData.PFAV);
            }
            if (this.pidFavoritesList == null) return false;
            return this.SetFavorites(this.pidFavoritesList.PFAV);
        }

        /// <summary>
        /// Accepts only an array of exactly favoriteGasListSize bytes whose first tag equals
        /// firstFavorite, e.g. 10 bytes starting with 10, or 5 bytes starting with 0.
        /// </summary>
        private bool CheckFavorites(byte[] pfav)
        {
            if (pfav == null) return false;
            if (pfav.Length != this.favoriteGasListSize) return false;
            return pfav[0] == this.firstFavorite;
        }

        /// <summary>
        /// Each byte is a catalogue tag. Adding is done in order with AddUnique, so a repeated tag
        /// or an already-favorite entry aborts the whole load and returns false.
        /// </summary>
        private bool SetFavorites(byte[] pfav)
        {
            if (!this.CheckFavorites(pfav)) return false;
            foreach (var a in pfav)
            {
                if (!this.SetFavorite(a, SetFavoriteMode.AddUnique)) return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true only when an api is supplied, the instrument info call succeeds and
        /// DeviceRuleHelper allows response-factor changes for this detector; only then are the
        /// button captions localized.
        /// </summary>
        public override bool CustomInitialize(GasDetector detector, IDeviceApi api)
        {
            var result = false;
            if (api != null)
            {
                using (IrAdapter communicator = IrAdapter.New())
                {
                    communicator.ChangeBaud(9600);
                    communicator.Open();
                    var getInstrumentInfo = api.CallEx<InstrumentInfo>(CallType.GetAsciiNameSiteSerial, new ParameterlessCall(), InstrumentInfo.Deserialize, communicator);
                    if (getInstrumentInfo.Item1)
                    {
                        InstrumentInfo instrumentInfo = getInstrumentInfo.Item2;
                        result = DeviceRuleHelper.CanChangeResponseFactors(detector, instrumentInfo);
                        if (result) InitData();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Replaces the designer's English button captions with localized resource strings.
        /// </summary>
        private void InitData()
        {
            this.btClose.Text = ResourceStrings.GetString("resClose");
            this.btUpdate.Text = ResourceStrings.GetString("resUpdate");
            this.btMoveUp.Text = ResourceStrings.GetString("resMoveUp");
            this.btMoveDown.Text = ResourceStrings.GetString("resMoveDown");
        }

        /// <summary>
        /// Buttons stay disabled until the download finishes and EnableButtons runs from
        /// SetFavorites, so the favorites cannot be edited or written before they are loaded.
        /// </summary>
        private void ElronexPidFavoritesPickerShown(object sender, EventArgs e)
        {
            this.DisableButtons();
            this.downloaderWorker.RunWorkerAsync();
        }

        private void DisableButtons()
        {
            this.btMoveUp.Enabled = false;
            this.btMoveDown.Enabled = false;
            this.btUpdate.Enabled = false;
        }

        /// <summary>
        /// Moving needs at least one favorite row, but Update is always re-enabled. SizeGrid is
        /// reapplied because rebinding the grid regenerates its columns.
        /// </summary>
        private void EnableButtons()
        {
            var enable = this.grid.Rows.Count > 0;
            this.btMoveUp.Enabled = enable;
            this.btMoveDown.Enabled = enable;
            this.btUpdate.Enabled = true;
            this.SizeGrid();
        }

        /// <summary>
        /// Opens a second connection after the download to read the model and the favorites record
        /// into the grid. The grid text is grayed during the exchange and restored in finally even
        /// if an exception is logged and false returned.
        /// </summary>
        private bool DeviceRefresh()
        {
            var result = false;
            var oldColor = this.grid.ForeColor;
            try
            {
                this.grid.ForeColor = Color.Gray;
                using (IrAdapter communicator = IrAdapter.New())
                {
                    communicator.ChangeBaud(9600);
                    communicator.Open();
                    var api = StellarDeviceBase.GetApi(communicator);
                    string instrumentName;
                    var getModel = api.CallEx<Model>(CallType.GetModelSoftwareVersion, new ParameterlessCall(), Model.Deserialize, communicator);
                    if (getModel.Item1)
                    {
                        Model model = getModel.Item2;
                        // On success the form caption becomes the instrument name reported by
                        // AllowRf.
                        if (this.AllowRf(model, api, communicator, out instrumentName))
                        {
                            this.Text = instrumentName;
                            result = this.ReadFavorites(model);
                        }
                    }
                }

                this.grid.Refresh();
            }
            catch (Exception ex)
            {
                Logger.WriteLine(string.Format("{0} \n {1}", ex.Message, ex.StackTrace));
                result = false;
            }
            finally
            {
                this.grid.ForeColor = oldColor;
            }

            return result;
        }

        /// <summary>
        /// Throws on a failed call so the surrounding BwDoWork try block aborts the download. On
        /// success it records the bulb index and the column that displays it.
        /// </summary>
        private void GetPidRfOptions(IDeviceApi api, ISerialCommunicator communicator)
        {
            var genericCall = api.CallEx<ResponseFactorOptions>(CallType.GetPidRfOptions, new ParameterlessCall(), ResponseFactorOptions.Deserialize, communicator);
            if (!genericCall.Item1) throw new Exception();
            this.pidRfOptionsData = genericCall.Item2;

            this.rfBulbIndex = this.pidRfOptionsData.PBLB;
            this.rfBulbCol = this.rfBulbIndex + 1;
        }

        /// <summary>
        /// Copies the first favoriteGasListSize tags from FavoriteData into PFAV, sends the whole
        /// options record, and reports the outcome in a dialog. FavoriteData must hold at least
        /// that many entries, or GetFavorite throws.
        /// </summary>
        private void SetPidRfOptions(IDeviceApi api, ISerialCommunicator communicator)
        {
            for (var i = 0; i < this.favoriteGasListSize; i++) this.pidRfOptionsData.PFAV[i] = this.GetFavorite(i);
            var setPidRfOptions = api.CallEx<ResponseFactorOptions>(CallType.SetPidRfOptions, this.pidRfOptionsData, ResponseFactorOptions.Deserialize, communicator);
            if (setPidRfOptions.Item1)
            {
                DialogHelper.ShowUpdateSuccessDialog(this).Show();
            }
            else
            {
                Logger.WriteLine(string.Format("Could not set PID RF options"));
                DialogHelper.ShowUpdateFailureDialog(this).Show(this);
            }
        }

        /// <summary>
        /// Throws when the call fails, which ends the download in BwDoWork's catch.
        /// </summary>
        private PidFavoritesList RequestPidFavoritesList(IDeviceApi api, ISerialCommunicator communicator)
        {
            var result = api.CallEx<PidFavoritesList>(CallType.RequestPidFavoritesList, new ParameterlessCall(), PidFavoritesList.Deserialize, communicator);
            if (!result.Item1) throw new Exception();
            return result.Item2;
        }

        /// <summary>
        /// Same write-back as SetPidRfOptions but for the favorites record used by models where
        /// IsSirius is false.
        /// </summary>
        private void SetPidFavoritesList(IDeviceApi api, ISerialCommunicator communicator)
        {
            for (var i = 0; i < this.favoriteGasListSize; i++) this.pidFavoritesList.PFAV[i] = this.GetFavorite(i);
            var setPidFavoritesList = api.CallEx<PidFavoritesList>(CallType.SetPidFavoritesList, this.pidFavoritesList, PidFavoritesList.Deserialize, communicator);
            if (setPidFavoritesList.Item1)
            {
                DialogHelper.ShowUpdateSuccessDialog(this).Show();
            }
            else
            {
                Logger.WriteLine(string.Format("Could not set PID RF options"));
                DialogHelper.ShowUpdateFailureDialog(this).Show(this);
            }
        }

        /// <summary>
        /// Runs on the worker thread. It reads the catalogue size, then the model-specific data:
        /// IsSirius models get a default gas list followed by the last CustomGasCount device
        /// entries, others get the favorites record and every entry from 0 to total - 1. The array
        /// becomes e.Result. It stays null if the gate fails or an exception occurs before it is
        /// built, and is not set at all on cancellation.
        /// </summary>
        private void BwDoWork(object sender, DoWorkEventArgs e)
        {
            FavoriteSourceData[] sourceData = null;
            try
            {
                this.UpdateRecordTally(string.Empty);

                using (IrAdapter communicator = IrAdapter.New())
                {
                    communicator.ChangeBaud(9600);
                    communicator.Open();
                    var api = StellarDeviceBase.GetApi(communicator);
                    var getModel = api.CallEx<Model>(CallType.GetModelSoftwareVersion, new ParameterlessCall(), Model.Deserialize, communicator);
                    string instrumentName;
                    Model model = getModel.Item2;
                    if (this.AllowRf(model, api, communicator, out instrumentName))
                    {
                        // fetch the RF info first
                        var getPidRfInfo = api.CallEx<ResponseFactorInfo>(CallType.GetPidRfInfo, new ParameterlessCall(), ResponseFactorInfo.Deserialize, communicator);
                        // Stored for ReadFavorites and DeviceRefresh, which run later on the UI
                        // thread.
                        this.total = getPidRfInfo.Item2.Count;
                        if (this.IsSirius(model))
                        {
                            this.GetPidRfOptions(api, communicator);

                            // get all the RF data (for list box)
                            var targets = new SiriusDefaultGases(this.rfBulbIndex).GetSiriusDefaultGases();
                            this.UpdateRecordTally(string.Format(ResourceStrings.GetString("resXOutOfYRecords"), targets.Count, this.total));
                            // The first tally shows the default-gas count; each later update shows
                            // the loop index against the total.
                            var startIndex = this.total - CustomGasCount;
                            for (var i = startIndex; i < this.total; i++)
                            {
                                // Cancellation is polled before every record request; returning
                                // here still runs the finally block that clears the tally.
                                if (this.downloaderWorker.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }

                                var getRf = api.CallEx<ResponseFactor>(CallType.GetPidRf, new ResponseFactorIndexParameter((byte)i), ResponseFactor.Deserialize, communicator);
                                targets.Add(new FavoriteSourceData(getRf.Item2, this.rfBulbIndex));
                                this.UpdateRecordTally(string.Format(ResourceStrings.GetString("resXOutOfYRecords"), i, this.total));
                            }

                            sourceData = targets.ToArray();
                        }
                        else
                        {
                            // get all the RF data (for list box)
                            this.pidFavoritesList = this.RequestPidFavoritesList(api, communicator);
                            sourceData = new FavoriteSourceData[this.total];
                            for (var i = 0; i < this.total; i++)
                            {
                                if (this.downloaderWorker.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }

                                var getRf = api.CallEx<ResponseFactor>(CallType.GetPidRf, new ResponseFactorIndexParameter((byte)i), ResponseFactor.Deserialize, communicator);
                                sourceData[i] = new FavoriteSourceData(getRf.Item2, this.rfBulbIndex);
                                this.UpdateRecordTally(string.Format(ResourceStrings.GetString("resXOutOfYRecords"), i, this.total));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLine(string.Format("{0} \n {1}", ex.Message, ex.StackTrace));
            }
            finally
            {
                // Clears the progress label whether the download finished, failed or was
                // cancelled.
                this.UpdateRecordTally(string.Empty);
            }

            e.Result = sourceData;
        }

        /// <summary>
        /// Runs on the UI thread. A cancelled run, or a form already disposed through Cancel, does
        /// nothing. Otherwise any failure to show the data reports failure and closes the dialog.
        /// </summary>
        private void BwRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled || this.IsDisposed) return;
            // The IEnumerable cast selects the overload that binds the catalogue, not the byte[]
            // overload that loads favorites.
            if (this.SetFavorites((IEnumerable)e.Result)) return;

            // failed
            Cursor.Current = Cursors.Arrow;
            DialogHelper.ShowUpdateFailureDialog(this).Show(this);
            this.Close();
        }

        /// <summary>
        /// The catalogue must be bound before DeviceRefresh, because SetFavorite and
        /// HighLightFavoriteSource index list.DataSource and list.Rows by tag.
        /// </summary>
        private bool SetFavorites(IEnumerable favoriteSourceData)
        {
            if (favoriteSourceData == null) return false;

            this.list.DataSource = favoriteSourceData;
            if (!this.DeviceRefresh()) return false;

            this.SizeForm();
            this.EnableButtons();
            return true;
        }

        private delegate void StringInvoker(string arg);

        /// <summary>
        /// Calls from the worker thread are marshalled to the UI thread through Invoke, which
        /// re-enters this method there.
        /// </summary>
        private void UpdateRecordTally(string update)
        {
            if (this.lblRecordTally.InvokeRequired)
            {
                // this is a worker thread so delegate making calls
                this.lblRecordTally.Invoke(new StringInvoker(this.UpdateRecordTally), new object[] { update });
            }
            else
            {
                this.lblRecordTally.Text = update;
            }
        }

        /// <summary>
        /// Gates every device operation. When the instrument info call fails, a failure notice is
        /// shown, the name is "unknown" and false is returned.
        /// </summary>
        private bool AllowRf(Model model, IDeviceApi api, ISerialCommunicator communicator, out string instrumentName)
        {
            // fetch the instrument name and verify allow RF changes mfg menu option
            var getInstrumentInfo = api.CallEx<InstrumentInfo>(CallType.GetAsciiNameSiteSerial, new ParameterlessCall(), InstrumentInfo.Deserialize, communicator);
            if (getInstrumentInfo.Item1)
            {
                instrumentName = getInstrumentInfo.Item2.Name;
                return DeviceRuleHelper.CanChangeResponseFactors(model, getInstrumentInfo.Item2);
            }

            DialogHelper.ShowFailureNoticeDialog(this).Show(this);

            instrumentName = "unknown";
            return false;
        }

        /// <summary>
        /// Sets the catalogue grid to 180 pixels wide, or 176 when growing by more than 16, and
        /// widens the form by the full difference. Only the name column and the bulb column stay
        /// visible. SizeGrid then realigns the rest.
        /// </summary>
        private void SizeForm()
        {
            var targetWidth = 180;
            var delta = targetWidth - this.list.Width;
            // Leaves room for the vertical scrollbar when the list grows noticeably.
            if (delta > 16) targetWidth -= 4; // vertical scrollbar fix

            // adjust form and list size to fit
            this.Width += delta;
            this.list.Width = targetWidth;
            this.list.Columns[0].Width = 88;
            for (var i = 1; i < this.list.Columns.Count; i++)
            {
                if (i == this.rfBulbCol)
                {
                    this.list.Columns[i].Width = 68;
                    this.list.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                }
                else this.list.Columns[i].Visible = false;
            }

            this.SizeGrid();
        }

        /// <summary>
        /// Sets the favorites grid to 159 pixels and moves the list, the move buttons and the list
        /// label by the same delta so the layout stays aligned. Row 0 is painted red on silver to
        /// mark it as pinned, so the grid needs at least one row here.
        /// </summary>
        private void SizeGrid()
        {
            var delta = 159 - this.grid.Width;
            this.Width += delta;
            this.list.Left += delta;
            this.btMoveUp.Left += delta;
            this.btMoveDown.Left += delta;
            this.ListLabel.Left += delta;

            this.grid.Width = 159;
            this.grid.Rows[0].DefaultCellStyle.ForeColor = Color.Red;
            this.grid.Rows[0].DefaultCellStyle.BackColor = Color.Silver;
            this.grid.Columns[0].Width = 88;
            for (var i = 1; i < this.grid.Columns.Count; i++)
            {
                if (i == this.rfBulbCol)
                {
                    this.grid.Columns[i].Width = 68;
                    this.grid.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                }
                else this.grid.Columns[i].Visible = false;
            }
        }

        /// <summary>
        /// Selects the first non-favorite catalogue row after rowIndex, wrapping to the top and
        /// stopping before rowIndex; if none exists the selection is left unchanged.
        /// </summary>
        private void SetNextSourceRow(int rowIndex)
        {
            var favoriteSourceData = (FavoriteSourceData[])this.list.DataSource;
            var i = rowIndex + 1;
            for (; i < favoriteSourceData.Length; i++)
            {
                if (!favoriteSourceData[i].IsFavorite)
                {
                    this.list.Rows[i].Selected = true;
                    return;
                }
            }

            i = 0;
            for (; i < rowIndex; i++)
            {
                if (!favoriteSourceData[i].IsFavorite)
                {
                    this.list.Rows[i].Selected = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Returns the catalogue tag of the favorite at this position; this is what gets written to
        /// PFAV.
        /// </summary>
        private byte GetFavorite(int targetIndex)
        {
            return this.FavoriteData[targetIndex].GetResponseFactorTag();
        }

        private bool SetFavoriteMessage(string msg)
        {
            MessageBox.Show(msg);
            return false;
        }

        /// <summary>
        /// Places catalogue entry rfIndex into the favorites, whose position in list.DataSource
        /// must equal its tag. Replace and AddUnique require the entry not to be a favorite yet;
        /// AddExisting requires it to be one. Replace overwrites the grid's current row and refuses
        /// row 0. The grid is unbound while FavoriteData changes and rebound afterwards.
        /// </summary>
        private bool SetFavorite(int rfIndex, SetFavoriteMode addToEnd)
        {
            var favoriteSourceData = (FavoriteSourceData[])this.list.DataSource;
            var sourceData = favoriteSourceData[rfIndex];
            if (sourceData.IsFavorite == (addToEnd != SetFavoriteMode.AddExisting)) return false;
            // A mismatch means the catalogue order does not follow tags, so indexing rows by tag
            // would be wrong; the user is told and nothing changes.
            if (sourceData.GetResponseFactorTag() != rfIndex) return this.SetFavoriteMessage("RF index mismatch..");

            var position = 0;
            if (addToEnd == SetFavoriteMode.Replace)
            {
                if (this.grid.CurrentRow == null) return false;
                position = this.grid.CurrentRow.Index;
                if (position == 0) return false;
            }

            // change data source to blank and restore after changes
            this.grid.DataSource = null;

            // Replace un-highlights the displaced entry before overwriting it so its catalogue row
            // becomes selectable again.
            switch (addToEnd)
            {
                case SetFavoriteMode.Replace:
                    this.HighLightFavoriteSource(this.FavoriteData[position], false);
                    this.FavoriteData[position] = sourceData;
                    break;
                case SetFavoriteMode.AddExisting:
                    if (!this.FavoriteData.Contains(sourceData)) return this.SetFavoriteMessage("missing entry:" + sourceData.Name);
                    break;
                case SetFavoriteMode.AddUnique:
                    if (this.FavoriteData.Contains(sourceData)) return this.SetFavoriteMessage("duplicate entry:" + sourceData.Name);
                    this.FavoriteData.Add(sourceData);
                    break;
            }

            // change data source back to list
            this.grid.DataSource = this.FavoriteData;
            // Marks the entry as a favorite, which greys its catalogue row and makes
            // ListSelectionChanged refuse it.
            this.HighLightFavoriteSource(sourceData, true);

            // Appending moves the cursor to the last favorite; Replace keeps it on the edited row.
            if (addToEnd != SetFavoriteMode.Replace) this.grid.CurrentCell = this.grid.Rows[this.grid.Rows.Count - 1].Cells[0];

            this.EnableButtons();
            return true;
        }

        private enum SetFavoriteMode
        {
            Replace,
            AddUnique,
            AddExisting
        }

        /// <summary>
        /// Colors the catalogue row at the entry's tag. Favorites are silver, and the entry whose
        /// tag equals firstFavorite gets red text. It also sets IsFavorite, the flag every
        /// selection and replace check reads.
        /// </summary>
        private void HighLightFavoriteSource(FavoriteSourceData sourceData, bool isFavorite)
        {
            var tag = sourceData.GetResponseFactorTag();
            this.list.Rows[tag].DefaultCellStyle.BackColor = isFavorite ? Color.Silver : this.list.DefaultCellStyle.BackColor;
            this.list.Rows[tag].DefaultCellStyle.ForeColor = isFavorite ? Color.Gray : this.list.DefaultCellStyle.ForeColor;

            if (isFavorite)
                this.list.Rows[tag].DefaultCellStyle.ForeColor = tag == this.firstFavorite ? Color.Red : Color.Gray;
            else
                this.list.Rows[tag].DefaultCellStyle.ForeColor = this.list.DefaultCellStyle.ForeColor;

            sourceData.IsFavorite = isFavorite;
        }

        /// <summary>
        /// Swaps the current favorite with the one below and keeps the cursor on it. Row 0 and the
        /// last row are ignored, so the pinned entry never moves.
        /// </summary>
        private void BtMoveDownClick(object sender, EventArgs e)
        {
            if (this.grid.CurrentRow == null) return;
            var column = this.grid.CurrentCell.ColumnIndex;
            var row = this.grid.CurrentRow.Index;

            // ignore at the extremes
            if (row == 0) return;
            if (row >= this.grid.Rows.Count - 1) return;

            this.SwitchRows(row);

            this.grid.CurrentCell = this.grid.Rows[row + 1].Cells[column];
            this.EnableButtons();
        }

        /// <summary>
        /// Swaps the current favorite with the one above. Rows 0 and 1 are ignored, so nothing can
        /// be moved into the pinned slot.
        /// </summary>
        private void BtMoveUpClick(object sender, EventArgs e)
        {
            if (this.grid.CurrentRow == null) return;
            var column = this.grid.CurrentCell.ColumnIndex;
            var row = this.grid.CurrentRow.Index;

            // ignore at the extremes
            if (row <= 1) return;

            this.SwitchRows(row - 1);

            this.grid.CurrentCell = this.grid.Rows[row - 1].Cells[column];
            this.EnableButtons();
        }

        /// <summary>
        /// Swaps adjacent entries whichRow and whichRow + 1: for [A,B,C,D], SwitchRows(1) removes B
        /// to give [A,C,D], then inserts it at 2, giving [A,C,B,D].
        /// </summary>
        private void SwitchRows(int whichRow)
        {
            this.grid.DataSource = null;
            var sfd = this.FavoriteData[whichRow];
            this.FavoriteData.RemoveAt(whichRow);
            this.FavoriteData.Insert(whichRow + 1, sfd);
            this.grid.DataSource = this.FavoriteData;
        }

        /// <summary>
        /// Reconnects and writes the current favorites through the model-specific call, after the
        /// same AllowRf check used during loading.
        /// </summary>
        private void BtUpdateClick(object sender, EventArgs e)
        {
            using (IrAdapter communicator = IrAdapter.New())
            {
                communicator.ChangeBaud(9600);
                communicator.Open();
                IDeviceApi api = StellarDeviceBase.GetApi(communicator);
                var getModel = api.CallEx<Model>(CallType.GetModelSoftwareVersion, new ParameterlessCall(), Model.Deserialize, communicator);
                string instrumentName;
                Model model = getModel.Item2;
                if (this.AllowRf(model, api, communicator, out instrumentName))
                {
                    if (this.IsSirius(model))
                    {
                        this.SetPidRfOptions(api, communicator);
                    }
                    else
                    {
                        this.SetPidFavoritesList(api, communicator);
                    }
                }
            }
        }

        /// <summary>
        /// Requests cancellation of a running download before closing; the completion handler then
        /// sees e.Cancelled or IsDisposed and skips its work.
        /// </summary>
        private void BtCancelClick(object sender, EventArgs e)
        {
            if (this.downloaderWorker.IsBusy) this.downloaderWorker.CancelAsync();
            this.Close();
        }

        /// <summary>
        /// Clears any selection that lands on row 0 so the pinned favorite cannot become the target
        /// of a move or replace.
        /// </summary>
        private void GridSelectionChanged(object sender, EventArgs e)
        {
            var cells = new List<DataGridViewCell>();
            foreach (DataGridViewCell cell in this.grid.SelectedCells)
            {
                if (cell.RowIndex == 0) cells.Add(cell);
            }

            foreach (var cell in cells)
            {
                cell.Selected = false;
            }
        }

        /// <summary>
        /// Deselects catalogue rows that are already favorites or not valid, so only eligible gases
        /// can be chosen.
        /// </summary>
        private void ListSelectionChanged(object sender, EventArgs e)
        {
            var favoriteSourceData = (FavoriteSourceData[])this.list.DataSource;

            var cells = new List<DataGridViewCell>();
            foreach (DataGridViewCell cell in this.list.SelectedCells)
            {
                var sourceData = favoriteSourceData[cell.RowIndex];
                if (sourceData.IsFavorite) cells.Add(cell);
                if (!sourceData.IsValid) cells.Add(cell);
            }

            foreach (var cell in cells)
            {
                cell.Selected = false;
            }
        }

        /// <summary>
        /// Row index -1 is the header. A valid, non-favorite gas replaces the favorite at the
        /// grid's current row, then the selection advances to the next free catalogue row.
        /// </summary>
        private void ListCellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            var favoriteSourceData = (FavoriteSourceData[])this.list.DataSource;
            if (e.RowIndex < 0) return;
            var sourceData = favoriteSourceData[e.RowIndex];
            if (!sourceData.IsFavorite && sourceData.IsValid)
            {
                this.SetFavorite(sourceData.GetResponseFactorTag(), SetFavoriteMode.Replace);
                this.SetNextSourceRow(e.RowIndex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: favorites grid on the left, read-only single-select catalogue grid on
        /// the right, move buttons between them, and Update and Cancel along the bottom. The Shown
        /// handler starts the download.
        /// </summary>
        private void InitializeComponent()
        {
            this.grid = new DataGridView();
            this.list = new DataGridView();
            this.btMoveDown = new NButton();
            this.btMoveUp = new NButton();
            this.btClose = new NButton();
            this.btUpdate = new NButton();
            this.lblRecordTally = new Label();
            this.GridLabel = new Label();
            this.ListLabel = new Label();
            ((ISupportInitialize)this.grid).BeginInit();
            ((ISupportInitialize)this.list).BeginInit();
            this.SuspendLayout();

            // grid
            this.grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid.Location = new Point(13, 44);
            this.grid.Margin = new Padding(4);
            this.grid.MultiSelect = false;
            this.grid.Name = "grid";
            this.grid.RowHeadersVisible = false;
            this.grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.grid.ShowEditingIcon = false;
            this.grid.Size = new Size(159, 360);
            this.grid.TabIndex = 4;
            this.grid.SelectionChanged += this.GridSelectionChanged;

            // list
            this.list.AllowUserToAddRows = false;
            this.list.AllowUserToDeleteRows = false;
            this.list.AllowUserToResizeColumns = false;
            this.list.AllowUserToResizeRows = false;
            this.list.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.list.Location = new Point(377, 49);
            this.list.Margin = new Padding(4);
            this.list.MultiSelect = false;
            this.list.Name = "list";
            this.list.ReadOnly = true;
            this.list.RowHeadersVisible = false;
            this.list.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.list.ShowEditingIcon = false;
            this.list.Size = new Size(180, 442);
            this.list.TabIndex = 5;
            this.list.CellContentDoubleClick += this.ListCellContentDoubleClick;
            this.list.SelectionChanged += this.ListSelectionChanged;

            // btMoveDown
            this.btMoveDown.Location = new Point(192, 94);
            this.btMoveDown.Margin = new Padding(4);
            this.btMoveDown.Name = "btMoveDown";
            this.btMoveDown.Size = new Size(160, 33);
            this.btMoveDown.TabIndex = 6;
            this.btMoveDown.Text = "MoveDown";
            this.btMoveDown.UseVisualStyleBackColor = false;
            this.btMoveDown.Click += this.BtMoveDownClick;

            // btMoveUp
            this.btMoveUp.Location = new Point(192, 44);
            this.btMoveUp.Margin = new Padding(4);
            this.btMoveUp.Name = "btMoveUp";
            this.btMoveUp.Size = new Size(160, 33);
            this.btMoveUp.TabIndex = 7;
            this.btMoveUp.Text = "MoveUp";
            this.btMoveUp.UseVisualStyleBackColor = false;
            this.btMoveUp.Click += this.BtMoveUpClick;

            // btClose
            this.btClose.Location = new Point(192, 458);
            this.btClose.Margin = new Padding(4);
            this.btClose.Name = "btClose";
            this.btClose.Size = new Size(160, 33);
            this.btClose.TabIndex = 8;
            this.btClose.Text = "Cancel";
            this.btClose.UseVisualStyleBackColor = false;
            this.btClose.Click += this.BtCancelClick;

            // btUpdate
            this.btUpdate.Location = new Point(12, 458);
            this.btUpdate.Margin = new Padding(4);
            this.btUpdate.Name = "btUpdate";
            this.btUpdate.Size = new Size(160, 33);
            this.btUpdate.TabIndex = 9;
            this.btUpdate.Text = "Update";
            this.btUpdate.UseVisualStyleBackColor = false;
            this.btUpdate.Click += this.BtUpdateClick;

            // lblRecordTally
            this.lblRecordTally.AutoSize = true;
            this.lblRecordTally.Location = new Point(13, 424);
            this.lblRecordTally.Margin = new Padding(4, 0, 4, 0);
            this.lblRecordTally.Name = "lblRecordTally";
            this.lblRecordTally.Size = new Size(0, 17);
            this.lblRecordTally.TabIndex = 10;

            // GridLabel
            this.GridLabel.AutoSize = true;
            this.GridLabel.Location = new Point(10, 20);
            this.GridLabel.Margin = new Padding(4, 0, 4, 0);
            this.GridLabel.Name = "GridLabel";
            this.GridLabel.Size = new Size(66, 17);
            this.GridLabel.TabIndex = 12;
            this.GridLabel.Text = "Favorites";

            // ListLabel
            this.ListLabel.AutoSize = true;
            this.ListLabel.Location = new Point(374, 20);
            this.ListLabel.Margin = new Padding(4, 0, 4, 0);
            this.ListLabel.Name = "ListLabel";
            this.ListLabel.Size = new Size(68, 17);
            this.ListLabel.TabIndex = 13;
            this.ListLabel.Text = "All Gases";

            // ElronexPidFavoritesPicker
            this.AutoScaleDimensions = new SizeF(8f, 17f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(570, 503);
            this.Controls.Add(this.ListLabel);
            this.Controls.Add(this.GridLabel);
            this.Controls.Add(this.lblRecordTally);
            this.Controls.Add(this.btUpdate);
            this.Controls.Add(this.btClose);
            this.Controls.Add(this.btMoveUp);
            this.Controls.Add(this.btMoveDown);
            this.Controls.Add(this.list);
            this.Controls.Add(this.grid);
            this.Name = "ElronexPidFavoritesPicker";
            this.Text = "ElronexPidFavoritesPicker";
            this.Shown += this.ElronexPidFavoritesPickerShown;
            ((ISupportInitialize)this.grid).EndInit();
            ((ISupportInitialize)this.list).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
